/*
 * Fills the game-over screen from the single-mode player's stats each time it is enabled. It also
 * records whether this run matched or beat the stored record, so MoveEnd can reveal the high-score
 * tag later. Home and Replay go to the main menu or restart the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleGameOverUIManager : MonoBehaviour {

    public Text[] _infoTexts;
    public Image _highScoreTag;
    public Text _rewardText;

    private SingleModelController _controller;
    private bool _isHighScore;

    void OnEnable()
    {
        _controller = (SingleModelController)GameController.share;
        _highScoreTag.gameObject.SetActive(false);

        int high = GlobalData.share.GetSingleRecord(_controller._singleType);
        int score = _controller._player.Score;
        // A score equal to the stored record counts as a high score, but a zero score never does.
        if(high <= score && score != 0)
        {
            _isHighScore = true;
        }
        else
        {
            _isHighScore = false;
        }

        // Accuracy in percent stays 0 when there are no shots, so nothing divides by zero; 7 goals
        // from 9 shots gives 77.7, shown as 77%.
        float shotRatio = 0;
        if(_controller._player.Shots != 0)
        {
            shotRatio = _controller._player.Goals * 100f / _controller._player.Shots;
        }
        int i = 0;
        // Texts are filled in array order, so _infoTexts needs at least eight entries arranged to
        // match.
        _infoTexts[i++].text = _controller._player.Score.ToString();
        _infoTexts[i++].text = high.ToString();
        _infoTexts[i++].text = _controller._player.Shots.ToString();
        _infoTexts[i++].text = _controller._player.Goals.ToString();
        _infoTexts[i++].text = _controller._player.ClearGoals.ToString();
        _infoTexts[i++].text = ((int)shotRatio).ToString() + "%";
        _infoTexts[i++].text = _controller._player.Score.ToString();
        _infoTexts[i++].text = _controller._player.MaxCombs.ToString();
        _rewardText.text = _controller.GetReward().ToString("N0");//得到奖励
    }

    public void MoveEnd()
    {
        if(_isHighScore)
        {
            _highScoreTag.gameObject.SetActive(true);
        }
    }
    
	public void Home()
    {
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }

    public void Replay()
    {
        _controller.StartGame();
    }
}
