/*
 * Empty component; its OnEnable hook does nothing.
 */
using UnityEngine;

public class MainMenuCore : MonoBehaviour {

    void OnEnable()
    {
    }
	
	
}
