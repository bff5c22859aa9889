// Every enum of the game. Where the code casts a value to int the order matters (noted below).

/// <summary>
/// Which game controller ControllerCreator spawns. None spawns none.
/// </summary>
public enum ControllerMode
{
    None,
    NewGuide,
    Classic,
    Tourament,
    Single
}

/// <summary>
/// Single-player modes. SinglePlayerPage casts 0..5 to the six playable modes, and the scene of a
/// mode is S(value + 1), so the order must stay.
/// </summary>
public enum SingleType
{
    CHALLENGE,
    ARCADE,
    TIME_ATTACK,
    NOT_MISS,
    FREE_THROW,
    THREE_POINT,
    BEST_TEN,
    NONE
}

/// <summary>
/// What a single-player game is played for.
/// </summary>
public enum SingleTargetType
{
    Level
}

/// <summary>
/// Whether a controller plays against the clock (TIME) or counts balls (any other value).
/// </summary>
public enum GameModel
{
    None,
    TIME
}

/// <summary>
/// Kind of goal; the value indexes the goal effects and the plus-score colours. HOOP is off the
/// backboard and in.
/// </summary>
public enum GoalType
{
    NORMAL,
    CLEAR,
    HOOP
}

/// <summary>
/// Bonus shown on the hoop.
/// </summary>
public enum HoopBonusType
{
    NONE,
    SCORE,
    BALL,
    TIME
}

/// <summary>
/// Goal of a journey level, in the order LevelProfile.Describe lists them.
/// </summary>
public enum LevelTargetType
{
    ScoreAtLeast,
    ScoreExactly,
    GoalsAtLeast,
    ClearGoalsAtLeast,
    HoopGoals,
    MaxCombos,
    ClearCombos,
    Bonus,
    Bonus_2P,
    Bonus_4P,
    Bonus_6P,
    Bonus_Ball,
    Bonus_Time,
    FailedShots
}

/// <summary>
/// Goal of a mission, in the same order as LevelTargetType.
/// </summary>
public enum TaskTargetType
{
    ScoreAtLeast,
    ScoreExactly,
    GoalsAtLeast,
    ClearGoalsAtLeast,
    HoopGoals,
    MaxCombos,
    ClearCombos,
    Bonus,
    Bonus_2P,
    Bonus_4P,
    Bonus_6P,
    Bonus_Ball,
    Bonus_Time,
    FailedShots
}

public enum LevelBonusType
{
    None,
    Coin
}

/// <summary>
/// Reward of a mission; the value indexes TaskItem._bonusSprites.
/// </summary>
public enum TaskBonusType
{
    Coin,
    Cash
}

public enum LevelStatus
{
    LOCK,
    UNLOCK,
    PASSED
}

/// <summary>
/// Panel the menu scene opens.
/// </summary>
public enum MenuType
{
    Main,
    Missions,
    CSMath,
    ClassicSelect
}

public enum MoneyType
{
    Coin,
    Cash
}

/// <summary>
/// Stage of a championship.
/// </summary>
public enum CSStatus
{
    NONE,
    QUARTERFINAL,
    SEMIFINAL,
    FINAL,
    END
}

public enum PositionDirection
{
    CENTER
}

public enum ShootorType
{
    PLAYER
}
