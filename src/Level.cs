/*
 * Turns each Level object in the scene into an entry of the static all dictionary, keyed by its
 * position among its siblings starting at 1, then destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡管理
/// </summary>
public class Level : MonoBehaviour {
    public static Dictionary<int, LevelProfile> all = new Dictionary<int, LevelProfile>();

    public LevelProfile profile;

    void Awake()
    {
        profile.id = transform.GetSiblingIndex() + 1;

        // The dictionary is static and survives scene loads, so an id already present keeps its
        // first profile.
        if( !all.ContainsKey( profile.id ) )
            all.Add( profile.id, profile );

        Destroy( gameObject );
    }
}
