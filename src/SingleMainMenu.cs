/*
 * At start, shows the panels for the chosen single mode and the player's name.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SingleMainMenu : MonoBehaviour {

    public GameObject _timePanel;
    public GameObject _ballPanel;
    public GameObject _targetPanel;
    public Text _playerName;

	void Start () {
        SingleType single = GameManager.share.singleModeType;
        if (single == SingleType.BEST_TEN)
        {
            _targetPanel.SetActive(true);
        }

        // BEST_TEN shows both the target and time panels; the other timed modes show the time
        // panel, and any remaining mode shows the ball panel.
        if (single == SingleType.BEST_TEN || single == SingleType.TIME_ATTACK || single == SingleType.THREE_POINT)
        {
            _timePanel.SetActive(true);
        }
        else
        {
            _ballPanel.SetActive(true);
        }
        _playerName.text = GlobalData.share.Player.name;
    }
}
