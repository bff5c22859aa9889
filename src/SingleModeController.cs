using UnityEngine;

/// <summary>
/// The rules of one single-player mode, set per mode in the single controller prefab: a time mode
/// (_gameModel TIME) counts _gameTime seconds, a ball mode _ballCount balls. A round that runs out
/// (or misses, where a miss ends it) opens the extra offer; its relive adds time or balls and
/// counts down again; game over keeps the record, credits the reward and opens the game over panel.
/// A journey level opens its mission display first and ends at its success or failure instead.
/// </summary>
public class SingleModeController : SingleModelController
{
    // The first miss ends the round (NOT_MISS).
    public bool _endOnMiss;
    // Every shot from this distance (0: the shooter's own range), straight on when _fixedSpot (a
    // free throw), else from any angle (three-point range).
    public float _shootDistance;
    public bool _fixedSpot;

    protected new void Start()
    {
        base.Start();
        ShootBase shootor = _player.shootor;
        if (_shootDistance > 0)
        {
            shootor._distanceMinZ = shootor._distanceMaxZ = _shootDistance;
            if (_fixedSpot)
                shootor.fixedPoint = new ShootPoint { z = _shootDistance };
        }
        StartGame();
    }

    public override void StartGame()
    {
        base.StartGame();
        _rewardCond.ResetCond();
        LeftTime = _gameTime;
        LeftBall = _ballCount;
        // A level shows its goal first: the mission display holds the game until its Play.
        if (_isLevelMode)
            _menuManager.OpenSubPanel(_missionDisplay);
        else
            Play();
    }

    public override void BallShoot()
    {
        if (_gameModel != GameModel.TIME)
            LeftBall--;
    }

    public override void OnGoal(GoalType type)
    {
        base.OnGoal(type);
        CheckOver(false);
    }

    public override void OnFail()
    {
        CheckOver(_endOnMiss);
    }

    /// <summary>
    /// Ends the round once the shot has landed: the time ran out while it flew, or the last ball
    /// was shot.
    /// </summary>
    void CheckOver(bool over)
    {
        if (over || _isTimeOut || _gameModel != GameModel.TIME && LeftBall <= 0)
            TimeOut();
    }

    /// <summary>
    /// A level that runs out fails, except a "failed shots" one, which it finishes.
    /// </summary>
    public override void TimeOutDoSomething()
    {
        if (!_isLevelMode)
            _menuManager.OpenSubPanel(_extraMenu);
        else if (curLevel.targetType == LevelTargetType.FailedShots)
            LevelFinished();
        else
            LevelFailed();
    }

    public override void Relive(int extra, bool isVideo = false)
    {
        base.Relive(extra, isVideo);
        if (_gameModel == GameModel.TIME)
            LeftTime += extra;
        else
            LeftBall += extra;
        Play();
    }

    public override void GameOver()
    {
        base.GameOver();
        GlobalData.share.AddUserMoney(MoneyType.Coin, GetReward());
        _menuManager.OpenSubPanel(_gameOverMenu);
    }
}
