/*
 * Activates the game-mode controller object that matches the chosen single-player mode. It never
 * deactivates the others, so any object left active in the scene stays on. SingleType.NONE, or any
 * value without a case, activates nothing.
 */
using UnityEngine;

public class ModelSelectController : MonoBehaviour {
    public GameObject _challengeController;
    public GameObject _arcadeController;
    public GameObject _timeattackController;
    public GameObject _notmissController;
    public GameObject _freethrowController;
    public GameObject _3PointController;

    void OnEnable()
    {
        switch (GameManager.share.singleModeType)
        {
            case SingleType.CHALLENGE:
                _challengeController.SetActive(true);
                break;
            case SingleType.ARCADE:
                _arcadeController.SetActive(true);
                break;
            case SingleType.TIME_ATTACK:
                _timeattackController.SetActive(true);
                break;
            case SingleType.NOT_MISS:
                _notmissController.SetActive(true);
                break;
            case SingleType.FREE_THROW:
                _freethrowController.SetActive(true);
                break;
            case SingleType.THREE_POINT:
                _3PointController.SetActive(true);
                break;
        }
    }
}
