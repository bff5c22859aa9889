/*
 * Hide deactivates the GameObject carrying this component.
 */
using UnityEngine;

public class AnimateComplete : MonoBehaviour
{
    public void Hide()
    {
        // Its children and components also stop running.
        this.gameObject.SetActive(false);
    }
}
