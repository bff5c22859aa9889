using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each Ball object registers its profile and then destroys itself; the profile lives on in the
/// static table.
/// </summary>
public class Ball : MonoBehaviour {
    public static Dictionary<int, BallProfile> all = new Dictionary<int, BallProfile>();

    public BallProfile profile;

    void Awake()
    {
        // Ids run 1..N by sibling order; when an id is already present the first profile is kept.
        profile.id = transform.GetSiblingIndex() + 1;
        if( !all.ContainsKey( profile.id ) )
            all.Add( profile.id, profile );
        Destroy( gameObject );
    }

    /// <summary>
    /// The profile of ball id, or null when there is none.
    /// </summary>
    public static BallProfile GetProfile( int id )
    {
        BallProfile profile;
        all.TryGetValue( id, out profile );
        return profile;
    }
}
