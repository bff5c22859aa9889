/*
 * Activates every object in the Objects array at startup, in array order, inside a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SceneLoadingCore : MonoBehaviour
{
    public GameObject[] Objects;
    private int load_index = 0;

    void Start()
    {
        StartCoroutine(loadObject());
    }

    IEnumerator loadObject()
    {

        // All objects are activated within one frame, before the coroutine's only yield.
        foreach (var item in Objects)
        {
            item.SetActive(true);
            // Counts the objects activated so far; it is not read anywhere else here.
            load_index++;
        }
        yield return 0;
    }


}
