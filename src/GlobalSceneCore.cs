/*
 * Entry point of the first scene: sets the design content scale, keeps the global data object
 * alive across scene loads, then moves on to the start scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 这是全局场景总入口 所有场景的起源 所有场景之上
/// </summary>
public class GlobalSceneCore : MonoBehaviour {
    // Prefabs.
    public GameObject   _globalData;

    void Awake()
    {
        GameSceneManager.setDesignContentScale();
    }

    void Start()
    {
        if( _globalData != null )
            DontDestroyOnLoad( _globalData );

        StartCoroutine( Wait() );
    }

    IEnumerator Wait()
    {
        // Waits about one frame, so other objects' Start calls run before the scene changes.
        yield return new WaitForSeconds( Time.deltaTime );
        GameSceneManager.share.GotoStartScene();
    }
}
