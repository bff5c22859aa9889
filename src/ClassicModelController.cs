using UnityEngine;
using System.Collections;

/// <summary>
/// Controller of a classic match: a timed match against one opponent. The player shoots as in the
/// single-player game (countdown, clock, scoring); the opponent is simulated and scores now and
/// then, at random. When the time is out the higher score wins; a winning player is credited the
/// prize and the result panel opens.
/// </summary>
public class ClassicModelController : SingleModeController
{
    public GamePlayer _competitor;
    // Result panel (ClassicOverPanel).
    public Animator _overPanel;
    // Chance in percent that the opponent scores (2 or 3 points) in a second of play.
    public int _competitorRate = 20;

    public bool IsPlayerWin { get; protected set; }

    protected new void Start()
    {
        _gameModel = GameModel.TIME;
        _gameTime = GetGameTime();
        base.Start();
    }

    /// <summary>
    /// Seconds the match lasts: the court's classic time.
    /// </summary>
    protected virtual int GetGameTime()
    {
        return GlobalData.share.GetCurrentClassicGameTime();
    }

    public override void StartGame()
    {
        _competitor.Reset();
        base.StartGame();
        StartCoroutine(Competitor());
    }

    /// <summary>
    /// The simulated opponent, from the end of the countdown until the time is out.
    /// </summary>
    IEnumerator Competitor()
    {
        yield return new WaitUntil(() => !_isTimeOut);
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (_isTimeOut)
                yield break;
            if (Random.Range(0, 100) < _competitorRate)
                _competitor.Score += Random.Range(2, 4);
        }
    }

    public override void TimeOutDoSomething()
    {
        GameOver();
    }

    public override void GameOver()
    {
        IsPlayerWin = _player.Score > _competitor.Score;
        if (IsPlayerWin)
            GlobalData.share.AddUserMoney(MoneyType.Coin, GlobalData.share.GetClassicPrize(GameManager.share.sceneID - 1));
        _menuManager.OpenSubPanel(_overPanel);
    }
}
