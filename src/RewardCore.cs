using SimpleJSON;
using UnityEngine;

/// <summary>
/// 奖励中心内核
/// </summary>
public class RewardCore : MonoBehaviour
{

    public static RewardCore share;

    public CDManager coinCD;

    public CDManager cashCD;

    public GameObject rewardEntry;
    /// <summary>
    /// 每日免费金币视频最大次数
    /// </summary>
    public int coinVideoMaxTimes;
    /// <summary>
    /// 每日免费点券视频最大次数
    /// </summary>
    public int cashVideoMaxTimes;

    /// <summary>
    /// 已看金币视频次数
    /// </summary>
    private int _coinVideoTimes;
    /// <summary>
    /// 已看点券视频次数
    /// </summary>
    private int _cashVideoTimes;

    /// <summary>
    /// 今日已看金币视频次数
    /// </summary>
    public int CoinVideoTimes
    {
        // Every write is saved to PlayerPrefs at once, so the count survives a restart.
        set {
            _coinVideoTimes = value;
            PlayerPrefs.SetInt("CoinVideoTimes",value);
        }
        get {
            return _coinVideoTimes;
        }
    }

    public int CashVideoTimes
    {
        set {
            _cashVideoTimes = value;
            PlayerPrefs.SetInt("CashVideoTimes", value);
        }
        get {
            return _cashVideoTimes;
        }
    }

    void Awake()
    {
        share = this;
        // Loads from the backing fields; counts saved on another day (每日) start again at 0.
        _coinVideoTimes = PlayerPrefs.GetInt("CoinVideoTimes",0);
        _cashVideoTimes = PlayerPrefs.GetInt("CashVideoTimes",0);
        string today = System.DateTime.Today.ToString("yyyyMMdd");
        if (PlayerPrefs.GetString("VideoTimesDay", today) != today) CoinVideoTimes = CashVideoTimes = 0;
        PlayerPrefs.SetString("VideoTimesDay", today);
    }

    // Use this for initialization
    void Start()
    {
        
    }

    public bool isGetAllTodayReward()
    {
        // True only when both the cash and the coin caps are reached.
        return CashVideoTimes>= cashVideoMaxTimes&&CoinVideoTimes>=coinVideoMaxTimes;
    }

    // Update is called once per frame
    void Update()
    {
        // Shown until all of today's video rewards are taken.
        rewardEntry.SetActive(!isGetAllTodayReward());
    }


   


}
