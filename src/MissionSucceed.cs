/*
 * Success panel for a single-player level. It shows the bonus the controller computed and the
 * objective text. On every fifth level id, if the player has not rated, it shows a rate dialog.
 * Otherwise it plays an interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MissionSucceed : MonoBehaviour {

    MyAdsManager myAdsManager;
    public GameObject adsObject ;
    public Text _descText;
    public Text _rewardText;
    public Image _rewardImage;
    public Sprite[] _rewardSprite;
    public GameObject rateDialog;
    LevelProfile _level;
    // Use this for initialization
    public void Start () {
        myAdsManager = adsObject.GetComponent<MyAdsManager>();

    }
    void OnEnable()
    {
        // OnEnable can run before Start, so the ads component is fetched here too.
        myAdsManager = adsObject.GetComponent<MyAdsManager>(); //avoid null-reference
        var controller = GameController.share as SingleModelController;
        _level = controller.GetCurrentLevel();
        if (_level == null)
            return;
        int bonus = controller.levelBonus;
        _rewardText.text = "+" + bonus;
        _rewardImage.sprite = _level.bonusType != LevelBonusType.Coin ? _rewardSprite[1] : _rewardSprite[0];
        _rewardImage.SetNativeSize();
        _descText.text = _level.Describe();
        if (!GlobalData.share.IsRate && _level.id % 5 == 0)
        {
            // The dialog appears after a 0.8 s delay.
            StartCoroutine(ShowRate());
        }
        else
        {
			myAdsManager.playAdBetweenInterfaces();
        }
    }
    public void GoMenu()
    {
        GameSoundController.share.PlayButton();
        GameSceneManager.share.GotoLevelScene(-1,-1);
    }

    public void Next()
    {
        GameSoundController.share.PlayButton();
        if (_level == null)
            return;
        // Passes the current level id; GameSceneManager decides what follows it.
        GameSceneManager.share.GotoLevelScene(_level.id,-1);
    }

    IEnumerator ShowRate()
    {
        yield return new WaitForSeconds(0.8f);
        rateDialog.SetActive(true);
    }
}
