/*
 * Turns each child of this object into an entry in a static PurchaseProfile table, keyed by its
 * position, and then destroys the child.
 */
using UnityEngine;
using System.Collections.Generic;

public class Purchase : MonoBehaviour {
	public PurchaseProfile profile;

    /// <summary>
    /// Static, so the entries outlive the destroyed objects and stay shared by every PurchaseItem.
    /// </summary>
    public static Dictionary<int, PurchaseProfile> all = new Dictionary<int, PurchaseProfile>();

    private void Awake()
    {
        // A 1-based id from the sibling index: the first child gets 1 and the third gets 3.
        profile.id = transform.GetSiblingIndex() + 1;
        // An id that is already present keeps its first profile, and later duplicates are skipped.
        if (!all.ContainsKey(profile.id))
            all.Add(profile.id, profile);
        Destroy(gameObject);
    }
}
