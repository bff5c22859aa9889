/*
 * At scene start, instantiates the controller prefab that matches GameManager's play mode and
 * places it at the world origin. Nothing is created when there is no GameManager or the mode is
 * None.
 */
using UnityEngine;

public class ControllerCreator : MonoBehaviour
{
    public GameObject _classicController;
    public GameObject _touramentController;
    public GameObject _singleController;
    public GameObject _newGuideController;
    // Use this for initialization
    void Start()
    {
        // Returning here also skips the position assignment below.
        if (GameManager.share == null || GameManager.share.playMode == ControllerMode.None)
            return;

        GameObject controller = null;
        switch (GameManager.share.playMode)
        {
            case ControllerMode.NewGuide:
                controller = Instantiate(_newGuideController);
                break;
            case ControllerMode.Classic:
                controller = Instantiate(_classicController);
                break;
            case ControllerMode.Tourament:
                controller = Instantiate(_touramentController);
                break;
            case ControllerMode.Single:
                controller = Instantiate(_singleController);
                break;
        }
        controller.transform.position = Vector3.zero;
    }
}
