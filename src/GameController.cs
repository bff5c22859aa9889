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

    public GameModel _gameModel;
    // Tips shown when the hoop bonus appears and when one is collected.
    public GameObject _bonusActiveTip;
    public GameObject _bonusGetTip;
    // Relives a game may get for a video.
    public int _videoReliveMax = 1;

    protected bool _isGameStart;
    protected bool _isTimeOut;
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

    public virtual void StartGame()
    {
    }

    public virtual void GameOver()
    {
    }

    public virtual void ResetHoopBonusCondition()
    {
    }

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
