using System;
using UnityEngine;

/// <summary>
/// Base of the game controllers: the one controller of a court scene (single player, classic
/// match, championship, tutorial).
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController share;

    /// <summary>
    /// Invoked with true when shooting may start and with false when it must stop. The no-op
    /// default lets it be invoked with no subscribers.
    /// </summary>
    public static Action<bool> EventGameStart = (isStart) => { };

    // TIME: the round counts seconds; otherwise it counts balls.
    public GameModel _gameModel;
    // Tips shown when the hoop bonus appears and when one is collected.
    public GameObject _bonusActiveTip;
    public GameObject _bonusGetTip;
    // Relives a game may get for a video.
    public int _videoReliveMax = 1;

    protected bool _isGameStart;
    // True while shooting is not allowed by the clock: before the countdown ends and after the end.
    protected bool _isTimeOut;
    // Goals in a row.
    protected int _combs;
    protected int _videoReliveTimes;
    // Seconds after the hoop bonus hid before it shows again.
    protected int _hoopBonusCond;

    public bool IsPause { get; protected set; }

    protected void Awake()
    {
        share = this;
    }

    protected void Start()
    {
    }

    /// <summary>
    /// Starts (or restarts) a round; the subclasses reset their own state on top.
    /// </summary>
    public virtual void StartGame()
    {
        _combs = 0;
    }

    public virtual void GameOver()
    {
    }

    /// <summary>
    /// Draws how long the hoop bonus stays hidden.
    /// </summary>
    public virtual void ResetHoopBonusCondition()
    {
    }

    /// <summary>
    /// The hoop bonus was hidden.
    /// </summary>
    public virtual void HoopHide()
    {
    }

    /// <summary>
    /// Goes on after time or balls ran out, with extra seconds or balls.
    /// </summary>
    public virtual void Relive(int extra, bool isVideo)
    {
    }

    public void Pause()
    {
        IsPause = true;
        Time.timeScale = 0;
    }

    public void Resume()
    {
        IsPause = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// A match against an opponent does not stop time.
    /// </summary>
    public void OnlinePause()
    {
        IsPause = true;
    }

    public void OnlineResume()
    {
        IsPause = false;
    }

    public bool IsTimeOut()
    {
        return _isTimeOut;
    }

    public bool IsVideoReliveMax()
    {
        return _videoReliveTimes >= _videoReliveMax;
    }
}
