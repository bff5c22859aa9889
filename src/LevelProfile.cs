/*
 * Holds one level's settings (target type and amount, time and ball limits, game mode, reward type
 * and amount) and turns them into player-facing text. The completion and reward-claimed flags are
 * not fields. They are read from and written to PlayerPrefs on each access, keyed by `id`.
 * Describe builds a full sentence from the target type plus a mode suffix, while Desc gives only a
 * short label without the number.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelProfile
{
    /// <summary>
    /// Static slot for a current profile; nothing in this class assigns it.
    /// </summary>
    public static LevelProfile main;
    public int levelId;
    public int id; //关卡id
    public int limitTime; //限制使用的时间
    public int limitBall; //限制使用的球数目
    public LevelTargetType targetType; //任务目标类型
    public int target; //任务目标
    public SingleType singleType = SingleType.NONE;//游戏模式
    public int bonusCount; //奖励数量
    /// <summary>
    /// Default weight for each of five reward kinds, 20 apiece, summing to 100.
    /// </summary>
    public int[] bonusProb = { 20, 20, 20, 20, 20 };//各个奖励的概率
    public LevelBonusType bonusType = LevelBonusType.None;                  //奖励类型
    public LevelProfile()
    {

    }
    /// <summary>
    /// MemberwiseClone is shallow, so the clone shares the same `bonusProb` array as the source.
    /// Setting `levelId` to -1 marks the copy as detached from any level index. Both copies still
    /// have the same `id`, so they read and write the same saved flags.
    /// </summary>
    public LevelProfile GetClone()      //克隆
    {
        var pro = (LevelProfile)MemberwiseClone();
        pro.levelId = -1;
        return pro;
    }
    /// <summary>
    /// Stored as the text "True" or "False" under "Level_" + id, defaulting to "false" when the key
    /// is absent. The key uses `id`, not `levelId`.
    /// </summary>
    public bool Finished
    {
        get
        {
            var get = PlayerPrefs.GetString("Level_" + id, "false");
            return Boolean.Parse(get);
        }
        set
        {
            PlayerPrefs.SetString("Level_" + id, value.ToString());
        }
    }
    /// <summary>
    /// Same scheme as Finished but under a separate "Level_GetBonus_" + id key, so completion and
    /// reward claiming are tracked independently.
    /// </summary>
    public bool GetBonus
    {
        get
        {
            var get = PlayerPrefs.GetString("Level_GetBonus_" + id, "false");
            return Boolean.Parse(get);
        }
        set
        {
            PlayerPrefs.SetString("Level_GetBonus_" + id, value.ToString());
        }
    }
    /// <summary>
    /// The target number is wrapped in a colour rich-text tag padded with spaces. For example,
    /// ScoreAtLeast with target 50 in ARCADE yields "Reach score above
    /// &lt;color=#c3ff55&gt;50&lt;/color&gt; points in arcade mode". Target types with no case add
    /// nothing, and SingleType.NONE adds no mode suffix.
    /// </summary>
    public string Describe()
    {
        string des = string.Empty;
        string str = " <color=#c3ff55>" + target + "</color> ";
        switch (targetType)
        {
            case LevelTargetType.ScoreAtLeast:
                des += "Reach score above" + str + "points";
                break;
            case LevelTargetType.ScoreExactly:
                des += "Reach exact score of" + str + "points";
                break;
            case LevelTargetType.GoalsAtLeast:
                des += "Score goals at least" + str + "times";
                break;
            case LevelTargetType.ClearGoalsAtLeast:
                des += "Perfect shot at least" + str + "times";
                break;
            case LevelTargetType.HoopGoals:
                des += "Hit backboard & goals" + str + "times";
                break;
            case LevelTargetType.MaxCombos:
                des += "Score goals" + str + "combos";
                break;
            case LevelTargetType.ClearCombos:
                des += "Perfect shot" + str + "combos";
                break;
            case LevelTargetType.Bonus:
                des += "Score with any bonus effects" + str + "times";
                break;
            case LevelTargetType.Bonus_2P:
                des += "Score a goal with 2 points bonus" + str + "times";
                break;
            case LevelTargetType.Bonus_4P:
                des += "Score a goal with 4 points bonus" + str + "times";
                break;
            case LevelTargetType.Bonus_6P:
                des += "Score a goal with 6 points bonus" + str + "times";
                break;
            case LevelTargetType.Bonus_Ball:
                des += "Score a goal with extra ball bonus" + str + "times";
                break;
            case LevelTargetType.Bonus_Time:
                des += "Score a goal with extra time bonus" + str + "times";
                break;
            case LevelTargetType.FailedShots:
                des += "Failed shoot not more than" + str + "times";
                break;
        }
        switch (singleType)
        {
            case SingleType.CHALLENGE:
                des += " in challenge mode";
                break;
            case SingleType.ARCADE:
                des += " in arcade mode";
                break;
            case SingleType.TIME_ATTACK:
                des += " in time attack mode";
                break;
            case SingleType.NOT_MISS:
                des += " in not miss mode";
                break;
            case SingleType.FREE_THROW:
                des += " in free throw mode";
                break;
            case SingleType.THREE_POINT:
                des += " in 3 point mode";
                break;
        }
        return des;
    }
    /// <summary>
    /// The short label carries no number; LevelTargetPanel shows the count separately. FailedShots
    /// has no case here, so it returns an empty string.
    /// </summary>
    public string Desc()
    {
        string des = string.Empty;
        switch (targetType)
        {
            case LevelTargetType.ScoreAtLeast:
                des += "Score at least";
                break;
            case LevelTargetType.ScoreExactly:
                des += "Exactly score";
                break;
            case LevelTargetType.GoalsAtLeast:
                des += "Score goals at least";
                break;
            case LevelTargetType.ClearGoalsAtLeast:
                des += "Perfect shot at least";
                break;
            case LevelTargetType.HoopGoals:
                des += "Hit backboard & goals";
                break;
            case LevelTargetType.MaxCombos:
                des += "Score goals combos";
                break;
            case LevelTargetType.ClearCombos:
                des += "Perfect shot combos";
                break;
            case LevelTargetType.Bonus:
                des += "Collect any bonus";
                break;
            case LevelTargetType.Bonus_2P:
                des += "Collect +2P bonus";
                break;
            case LevelTargetType.Bonus_4P:
                des += "Collect +4P bonus";
                break;
            case LevelTargetType.Bonus_6P:
                des += "Collect +6P bonus";
                break;
            case LevelTargetType.Bonus_Ball:
                des += "Collect ball bonus";
                break;
            case LevelTargetType.Bonus_Time:
                des += "Collect time bonus";
                break;
        }
        return des;
    }
}
