/*
 * Offers a second chance when a single-player run ends: extra seconds in time mode or extra balls
 * otherwise. The offer is paid by a rewarded video when one is available and the video relive
 * limit is not reached, or else by cash. OnEnable fills the texts and starts a countdown that
 * drains the progress bar and calls GameOver when it runs out. Use either starts the video and
 * sets waitingForReward, which Update polls until the ads manager flags the reward, or spends
 * cash, opening the cash shop when the player is short.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SingleExtraUIManager : MonoBehaviour {
    //to use video advertising service
    private MyAdsManager myAdsManager = null;
    public GameObject adsObject = null;

    public Text _titleText;
    public Text _extraText;
    public Text _costText;
    public Image _extraImage;
    public Image _progressImage;
    public Image _videoImage;
    public Text _useText;
    public Image _costBg;
    public Sprite[] _sprites;

    public int _extraTime;
    public int _extraBall;
    public float _stayTime;
    public int _extraCost;
    private float _updateTime;
    private GameObject _shop;
    /// <summary>
    /// These carry a video relive from Use to the Update frame that sees the reward.
    /// </summary>
    private bool waitingForReward = false;
    private int numReward = 0;
    public static SingleExtraUIManager share;

    void Awake()
    {
        share = this;
        // The shop is looked up once, under the object tagged Canvas, so Use can open it.
        _shop = GameObject.FindGameObjectWithTag("Canvas").transform.Find("Shop").gameObject;
    }

    public void Update()
    {
        if (waitingForReward && myAdsManager.alreadyRewarded == 1)
        {
          if(GameController.share != null) {
            GameController.share.Relive(numReward, true);
            SingleModelController single = (SingleModelController)GameController.share;
            if (single != null)
            {
                // Logs a video relive with the current level id, or an empty string when there is
                // no level.
                GameSDKManager.share.UmengOnEventValue("video", "Relive", "" + single.GetCurrentLevel()?.id, 1);
            }
          }
          waitingForReward = false;
          // Resetting both flags makes one reward grant exactly one relive.
          myAdsManager.alreadyRewarded = 0;
        }
    }

    void OnEnable()
    {	
        myAdsManager = adsObject.GetComponent<MyAdsManager>();
        GameModel mode = GameController.share._gameModel;
        if(mode == GameModel.TIME) {
            _titleText.text = "Extra Time";
            _extraText.text = "+" + _extraTime + " Sec";
            _extraImage.sprite = _sprites[0];
            _extraImage.SetNativeSize();
        }
        else {
            _titleText.text = "Extra Ball";
            _extraText.text = "+" + _extraBall + " Ball";
            _extraImage.sprite = _sprites[1];
            _extraImage.SetNativeSize();
        }
        _costText.text = _extraCost.ToString();
        _updateTime = _stayTime;
        // The countdown ticks every 0.1 s.
        StartCoroutine(Timer(0.1f));

		// Uses the same test as Use to pick the button face: the video icon, or the use label with
		// its cost.
		if (myAdsManager.isRewardedVideoAvailable() && !GameController.share.IsVideoReliveMax())
		{
            _videoImage.gameObject.SetActive(true);
            _useText.gameObject.SetActive(false);
            _costBg.gameObject.SetActive(false);
        }
		else
		{
			_videoImage.gameObject.SetActive(false);
			_useText.gameObject.SetActive(true);
			_costBg.gameObject.SetActive(true);
		}
    }

    IEnumerator Timer(float dt)
    {

        do
        {
            yield return new WaitForSeconds(dt);
            _updateTime -= dt;
            // fillAmount falls from 1 toward 0: with _stayTime 5, after 2 s it is 3 / 5 = 0.6.
            _progressImage.fillAmount = _updateTime / _stayTime;
        } while (_updateTime > 0);
        // When time runs out, the run ends as if the offer had been declined.
        NoUse();
    }

    public void NoUse()
    {
        GameController.share.GameOver();
        
    }

    public void Use()
    {
        GameController controller = GameController.share;
        int num = (controller._gameModel != GameModel.TIME) ? _extraBall : _extraTime;
        numReward = num;
        
        if (myAdsManager.isRewardedVideoAvailable() && !GameController.share.IsVideoReliveMax())
        {
            waitingForReward = true;
            myAdsManager.playRewardedVdeo2();
        }
        else
        {
            int money = GlobalData.share.GetUserMoney(MoneyType.Cash);
            // Without enough cash the shop opens on its cash panel, and nothing is spent.
            if (money < _extraCost)
            {
                _shop.SetActive(true);
                ShopPanel.share.OpenPanel(2);
                return;
            }

            // Cash is taken before the relive is granted.
            GlobalData.share.AddUserMoney(MoneyType.Cash, -_extraCost);
            GameController.share.Relive(num, false);
            
            GameSDKManager.share.UmengOnEventValue("cashrevive", GameManager.share.singleModeType.ToString(), _extraCost.ToString(), 1);
        }
            
    }
}
