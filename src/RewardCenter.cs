/*
 * Runs a reward panel with two rewarded-video buttons: the time-reward button grants coins and the
 * video button grants cash. Each frame, Update sets each button's sprite and mask from
 * RewardCore's count of videos watched against its maximum and from whether the ad manager has a
 * video ready. A button press stores which reward was chosen and plays the ad. Update then waits
 * for the ad manager's reward flag before calling VideoCallback, which grants the money, starts a
 * cooldown, raises the counter and plays a falling-icon effect.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RewardCenter: MonoBehaviour
{
    private MyAdsManager myAdsManager;//广告管理器（广告显示）
    public GameObject adsObject;//广告管理器对象

    private bool waitingForReward;
    /// <summary>
    /// Which button started the pending video (0 for coin, 1 for cash); VideoCallback reads it
    /// later from Update.
    /// </summary>
    private int coin_cash;//0--coin 1--cash


    /// <summary>
    /// Set in Awake, so the last instance to wake up is the one stored.
    /// </summary>
    public static RewardCenter share;

    public CDManager _freeCoinCD;

    public CDManager _videoCD;

    public int _timeReward;
    public Text _timeRewardText;
    public Button _timeRewardButton;

    public int _videoReward;

    public Text _videoRewardText;

    public Button _videoButton;
    public Sprite[] _hasVideoSprite;
    public GameObject[] _masks;
    public Sprite _noVideoSprite;

    public GameObject _coinPrefab;
    public GameObject _cashPrefab;

    private void Awake()
    {
        share = this;
    }
    // Use this for initialization
    void Start()
    {
        // Fetched in Start, so Update depends on a MyAdsManager being present in the scene by
        // then.
        myAdsManager = MyAdsManager.FindObjectOfType<MyAdsManager>();
    }

    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update()
    {
        _timeRewardText.text = _timeReward.ToString();
        // Once the daily coin limit is reached, the button shows the no-video sprite even if an ad
        // is ready.
        if (RewardCore.share.CoinVideoTimes >= RewardCore.share.coinVideoMaxTimes)
        {
            _timeRewardButton.image.sprite = _noVideoSprite;
            // Mask 0 belongs to the coin button and is shown only while a video can be watched.
            _masks[0].SetActive(false);
        }
        else
        {
            if (myAdsManager.isRewardedVideoAvailable2())
            {
                _timeRewardButton.image.sprite = _hasVideoSprite[0];
                _timeRewardText.text = _timeReward.ToString();
                _masks[0].SetActive(true);
            }
            else
            {
                _timeRewardButton.image.sprite = _noVideoSprite;
                _masks[0].SetActive(false);
            }
        }

        if (RewardCore.share.CashVideoTimes >= RewardCore.share.cashVideoMaxTimes)
        {
            _videoButton.image.sprite = _noVideoSprite;
            // Mask 1 belongs to the cash button and follows the same rule.
            _masks[1].SetActive(false);
        }
        else
        {
            if(myAdsManager.isRewardedVideoAvailable2())
            {
                _videoButton.image.sprite = _hasVideoSprite[1];
                _videoRewardText.text = _videoReward.ToString();
                _masks[1].SetActive(true);
            }
            else
            {
                _videoButton.image.sprite = _noVideoSprite;
                _masks[1].SetActive(false);
            }

        }


        // Polled every frame, because the ad manager reports its result through the
        // alreadyRewarded field and not through a callback.
        if (waitingForReward)
        {
            if (myAdsManager.alreadyRewarded == 1)
            {
                VideoCallback(coin_cash);

                // Reset here so the same reward is not granted again on the next frame.
                myAdsManager.alreadyRewarded = 0;
                waitingForReward = false;
            }

        }
    }

    public void CloseDialog()
    {

        GameSoundController.share.PlayButton();
        gameObject.SetActive(false);
    }


    /// <summary>
    /// 金币按钮响应
    /// </summary>
    public void TimeRewardButtonCallback()
    {
        // The press does nothing at the limit, or while no ad is available.
        if (RewardCore.share.CoinVideoTimes >= RewardCore.share.coinVideoMaxTimes)
        {
            return;
        }

        if (myAdsManager.isRewardedVideoAvailable2())
        {
            // Recorded before the ad starts, so Update knows which reward to grant.
            coin_cash = 0;
            waitingForReward = true;
            myAdsManager.playRewardedVdeo2();
        }
    }

    /// <summary>
    /// 钻石按钮响应
    /// </summary>
    public void VideoRewardButtonCallback()
    {
        if (RewardCore.share.CashVideoTimes >= RewardCore.share.cashVideoMaxTimes)
        {
            return;
        }

        if (myAdsManager.isRewardedVideoAvailable2())
        {
            coin_cash = 1;
            waitingForReward = true;
            myAdsManager.playRewardedVdeo2();
        }
    }

    /// <summary>
    /// 观看视频回调事件
    /// </summary>
    public void VideoCallback(int type)
    {
        GameSoundController.share.PlayGetCoins();
        // Any type other than 0 is treated as cash.
        if (type == 0)
        {
            GameSDKManager.share.UmengOnEventValue("freecoin", "Reward", _timeReward.ToString(), 1);
            GlobalData.share.AddUserMoney(MoneyType.Coin, _timeReward);
            _freeCoinCD.StartCD();
            RechargeEvent(MoneyType.Coin);
            // The counter goes up after the money is added; RewardCore saves it through
            // PlayerPrefs.
            RewardCore.share.CoinVideoTimes++;
            // The equality check reports the analytics event on the exact video that reaches the
            // limit, not on later ones.
            if (RewardCore.share.CoinVideoTimes == RewardCore.share.coinVideoMaxTimes)
            {
                GameSDKManager.share.UmengOnEventValue("Catch_All_Video", "Coin", "1", 1);
            }
        }
        else
        {
            GlobalData.share.AddUserMoney(MoneyType.Cash, _videoReward);
            _videoCD.StartCD();
            RechargeEvent(MoneyType.Cash);
            RewardCore.share.CashVideoTimes++;
            if (RewardCore.share.CashVideoTimes == RewardCore.share.cashVideoMaxTimes)
            {
                GameSDKManager.share.UmengOnEventValue("Catch_All_Video", "Cash", "1", 1);
            }
        }
    }
    public void RechargeEvent(MoneyType type)
    {
        if (type == MoneyType.Cash)
        {
            StartCoroutine(RechargeSuccess(_cashPrefab));
        }
        else
        {
            StartCoroutine(RechargeSuccess(_coinPrefab));
        }
    }

    /// <summary>
    /// Spawns 50 copies of the prefab, one per frame, as a shower of falling icons.
    /// </summary>
    private IEnumerator RechargeSuccess(GameObject prefab)
    {

        int awardImgCount = 50;


        // Integer division happens before the conversion to float: width 1081 gives a range of
        // ±540.
        float posXRange = Screen.width / 2;//初始化水平随机位置范围
        float posY = Screen.height / 2;//初始化垂直位置

        for (int i = 0; i < awardImgCount; i++)
        {


            GameObject imgAward = GameObject.Instantiate(prefab);
            // Passing false keeps the prefab's local layout when it is parented under this panel.
            imgAward.transform.SetParent(this.transform, false);

            //初始化随机位置
            float initPosX = Random.Range(-posXRange, posXRange);
            // Starts at a local offset of half the screen height above this panel's pivot, at a
            // random horizontal offset.
            imgAward.transform.localPosition = new Vector3(initPosX, posY, 0);//初始化位置

            //图片动画
            float time = Random.Range(0.3f, 0.8f);//动画播放时长        

            // DOMoveY targets world Y −10, below the bottom of the screen, over a random 0.3 to
            // 0.8 seconds, accelerating with InQuad.
            Tween t = imgAward.GetComponent<Image>().rectTransform.DOMoveY(-10, time);
            t.SetEase(Ease.InQuad);
            t.OnComplete(() =>
            {
                // Each icon destroys itself when its own tween completes, so nothing else has to
                // track it.
                GameObject.Destroy(imgAward);
            });

            // Yields once per icon, so the 50 icons appear over 50 frames.
            yield return null;
        }
    }

}
