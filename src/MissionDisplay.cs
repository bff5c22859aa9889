/*
 * When shown, displays the current level's objective and reward and pauses the game. Play hides
 * the panel, then resumes and starts play.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionDisplay : MonoBehaviour {

    public Text _descText;
    public Text _rewardText;
    public Image _rewardImage;
    public Sprite[] _rewardSprite;
    void OnEnable()
    {
        LevelProfile _level=GameManager.share.currentLevel;
        if (_level == null)
            return;
        GameSoundController.share.PlayJump(0);
        _descText.text = _level.Describe();
        _rewardText.text = _level.bonusCount.ToString();
        // Sprite 0 is used for coin rewards and sprite 1 for every other type, so the array needs
        // at least two entries.
        _rewardImage.sprite = _level.bonusType != LevelBonusType.Coin ? _rewardSprite[1] : _rewardSprite[0];

        GameController.share.Pause();
    }

    public void Play()
    {
        gameObject.SetActive(false);
        // Assumes the active controller is a SingleModelController.
        var controller=GameController.share as SingleModelController; 
        controller.Resume();
        controller.PlayImmediate();
    }
}
