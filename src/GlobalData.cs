/*
 * Keeps the player's settings and progress in Unity PlayerPrefs and gives other scripts one place
 * to reach them through the static share reference. The stored data covers the player profile,
 * challenge progress, per-mode records, the chosen ball, two currencies, the music and sound
 * switches, and the journey level. Entry fees and game times come from inspector arrays instead.
 * Awake publishes the instance. Start builds the player and challenge objects, so Player and
 * GetChallengeProgress rely on Start having run. Most other accessors read or write PlayerPrefs on
 * every call and keep no copy in memory.
 */
using UnityEngine;

public class GlobalData : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so if several instances exist, the last one to wake is the one reachable
    /// here.
    /// </summary>
    public static GlobalData share;

    private ChallengeProgress _challengeProgress;

    private PlayerInfo _userInfo;

    /// <summary>
    /// Returns null until Start has created the object. Each read reloads the name from
    /// "User_Name", so a rename saved elsewhere shows up, falling back to "New Player" when the key
    /// is absent.
    /// </summary>
    public PlayerInfo Player {
        get {
            if( _userInfo != null )
                _userInfo.name = PlayerPrefs.GetString( "User_Name", "New Player" );
            return _userInfo;
        }
    }

    /// <summary>
    /// Stored as an int because PlayerPrefs has no bool. The getter counts any positive value as
    /// true.
    /// </summary>
    public bool IsRate {
        get { 
            int isRate = PlayerPrefs.GetInt( "isRate", 0 );
            return isRate > 0;
        }

        set { 
            int isRate = value ? 1 : 0;
            PlayerPrefs.SetInt( "isRate", isRate );
        }
    }

    void Awake()
    {
        share = this;
    }

    void Start()
    {
        _userInfo = new PlayerInfo();
        _userInfo.id = "1111";
        _userInfo.name = PlayerPrefs.GetString( "User_Name", "???" );
        _userInfo.force = 100;

        _challengeProgress = new ChallengeProgress();
    }

    /// <summary>
    /// 添加顶层比赛核心
    /// </summary>
    public void AddCSMatchCore()
    {
        gameObject.AddComponent<CSMatchCore>();
    }

    /// <summary>
    /// 移除顶层比赛核心
    /// </summary>
    public void RemoveCSMatchCore()
    {
        Destroy( gameObject.GetComponent<CSMatchCore>() );
    }

    #region 挑战数据

    /// <summary>
    /// The absence of "CD_Level" marks a first run: the fresh object from Start is saved and
    /// returned as is. Otherwise the saved level and score are copied into the cached object, which
    /// is then returned.
    /// </summary>
    public ChallengeProgress GetChallengeProgress()
    {
        if( !PlayerPrefs.HasKey( "CD_Level" ) )
        {
            SaveChallengeProgress( _challengeProgress );
            return _challengeProgress;
        }

        _challengeProgress.level = PlayerPrefs.GetInt( "CD_Level" );
        _challengeProgress.score = PlayerPrefs.GetInt( "CD_Score" );
        return _challengeProgress;
    }

    public void SaveChallengeProgress( ChallengeProgress data )
    {
        // The caller's object becomes the cached one, so later GetChallengeProgress calls update
        // and return that same instance.
        _challengeProgress = data;
        PlayerPrefs.SetInt( "CD_Level", _challengeProgress.level );
        PlayerPrefs.SetInt( "CD_Score", _challengeProgress.score );
    }

    #endregion

    #region 记录数据

    /// <summary>
    /// Each mode reads its own key and gets 0 when no record was ever saved.
    /// </summary>
    public int GetSingleRecord( SingleType type )
    {
        string key = string.Empty;
        switch( type )
        {
            case SingleType.CHALLENGE:
                key = "SR_Challenge";
                break;

            case SingleType.ARCADE:
                key = "SR_Arcade";
                break;

            case SingleType.TIME_ATTACK:
                key = "SR_Attack";
                break;

            case SingleType.NOT_MISS:
                key = "SR_NotMiss";
                break;

            case SingleType.FREE_THROW:
                key = "SR_FreeThrow";
                break;

            case SingleType.THREE_POINT:
                key = "SR_ThreePoint";
                break;
        }

        return PlayerPrefs.GetInt( key, 0 );
    }

    /// <summary>
    /// Overwrites the stored value without comparing it to the old one, so the caller decides
    /// whether the record is a new best.
    /// </summary>
    public void SingleRecordFlush( SingleType type, int record )
    {
        switch( type )
        {
            case SingleType.CHALLENGE:
                PlayerPrefs.SetInt( "SR_Challenge", record );
                break;

            case SingleType.ARCADE:
                PlayerPrefs.SetInt( "SR_Arcade", record );
                break;

            case SingleType.TIME_ATTACK:
                PlayerPrefs.SetInt( "SR_Attack", record );
                break;

            case SingleType.NOT_MISS:
                PlayerPrefs.SetInt( "SR_NotMiss", record );
                break;

            case SingleType.FREE_THROW:
                PlayerPrefs.SetInt( "SR_FreeThrow", record );
                break;

            case SingleType.THREE_POINT:
                PlayerPrefs.SetInt( "SR_ThreePoint", record );
                break;
        }
    }

    #endregion

    #region 玩家球类型

    /// <summary>
    /// 玩家拥有和在使用的球类型
    /// </summary>
    public int UsingBall {
        get {
            // Ball id 1 is used until a ball has been chosen.
            return PlayerPrefs.GetInt( "Using_Ball_ID", 1 );
        }

        set {
            PlayerPrefs.SetInt( "Using_Ball_ID", value );
        }
    }

    #endregion

    #region 比赛的费用和时间

    /// <summary>
    /// Filled in the inspector and read by index. An index outside an array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public int[] _classicEntryFee;
    public int[] _classicGameTime;
    public int[] _touramentEntryFee;
    public int[] _touramentGameTime;

    public int GetClassicEntryFee( int index )
    {
        return _classicEntryFee[index];
    }

    public int GetClassicPrize( int index )
    {
        // The classic prize is twice the fee, e.g. a fee of 50 at this index pays 100.
        return 2 * _classicEntryFee[index];
    }

    public int GetTouramentEntryFee( int index )
    {
        return _touramentEntryFee[index];
    }

    public int GetTouramentPrize( int index )
    {
        // The tournament prize is four times the fee, e.g. a fee of 50 pays 200.
        return 4 * _touramentEntryFee[index];
    }

    public int GetClassicGameTime( int index )
    {
        return _classicGameTime[index];
    }

    public int GetTouramentGameTime( int index )
    {
        return _touramentGameTime[index];
    }

    public int GetCurrentClassicGameTime()
    {
        // sceneID is 1-based, so scene 3 reads element 2.
        return _classicGameTime[( GameManager.share.sceneID - 1 )];
    }

    public int GetCurrentTouramentGameTime()
    {
        return _touramentGameTime[( GameManager.share.sceneID - 1 )];
    }

    #endregion

    #region BGM与音效开关

    /// <summary>
    /// 获取背景音乐开关
    /// </summary>
    /// <returns>如果关闭背景音乐返回<c>false</c>,否则返回<c>true</c>.</returns>
    public bool IsBMGOn()
    {
        // The first call stores 1, so music starts on.
        if( !PlayerPrefs.HasKey( "Music" ) )
            PlayerPrefs.SetInt( "Music", 1 );

        // Only exactly 1 reads as on, so callers of SaveBMGPrefs should pass 1 for on and 0 for
        // off.
        return PlayerPrefs.GetInt( "Music" ) == 1;
    }

    /// <summary>
    /// 获取音效开关
    /// </summary>
    /// <returns>如果关闭音效返回<c>false</c>,否则返回<c>true</c>.</returns>
    public bool IsAudioOn()
    {
        // Works the same way as the music switch, using the "Audio" key.
        if( !PlayerPrefs.HasKey( "Audio" ) )
            PlayerPrefs.SetInt( "Audio", 1 );

        return PlayerPrefs.GetInt( "Audio" ) == 1;
    }

    /// <summary>
    /// 保存背景音乐开关.
    /// </summary>
    /// <param name="val">值</param>
    public void SaveBMGPrefs( int val )
    {
        PlayerPrefs.SetInt( "Music", val );
    }

    /// <summary>
    /// 保存音效开关.
    /// </summary>
    /// <param name="val">值</param>
    public void SaveAudioPrefs( int val )
    {
        PlayerPrefs.SetInt( "Audio", val );
    }

    #endregion

    #region 玩家货币

    /// <summary>
    /// 获取玩家货币数量
    /// </summary>
    /// <returns>返回类型为<c>int</c>.</returns>
    public int GetUserMoney( MoneyType type )
    {
        // Types other than Cash and Coin give 0.
        int count = 0;

        switch( type )
        {
            case MoneyType.Cash:
                count = PlayerPrefs.GetInt( "Cash_Count", 0 );
                break;

            case MoneyType.Coin:
                count = PlayerPrefs.GetInt( "Coin_Count", 0 );
                break;
        }

        return count;
    }

    /// <summary>
    /// 修改玩家货币
    /// </summary>
    /// <param name="val">值.</param>
    public void AddUserMoney( MoneyType type, int val )
    {
        // Read-modify-write: with 50 coins, val -20 stores 30. Negative values spend, no bounds
        // are applied, and other types store nothing.
        int count = GetUserMoney( type );

        switch( type )
        {
            case MoneyType.Cash:
                PlayerPrefs.SetInt( "Cash_Count", count + val );
                break;

            case MoneyType.Coin:
                PlayerPrefs.SetInt( "Coin_Count", count + val );
                break;
        }
    }

    #endregion

    #region 探险模式数据

    public int GetCurrentJourneyLevel()
    {
        // Defaults to 1. LevelButton treats levels below this value as passed and this value as
        // the open level.
        return PlayerPrefs.GetInt( "Journey_level", 1 );
    }

    public void SetCurrentJourneyLevel( int lv )
    {
        PlayerPrefs.SetInt( "Journey_level", lv );
    }

    #endregion

}
