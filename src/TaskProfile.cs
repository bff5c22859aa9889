using System;
using UnityEngine;

/// <summary>
/// Mission settings that are serialized for editing; completion and bonus state are not fields but
/// live in PlayerPrefs, keyed by id.
/// </summary>
[Serializable]
public class TaskProfile
{
    public int id;
    public SingleType mode;              //游戏模式
    public TaskTargetType targetType;    //任务目标类型
    public int target;                   //任务目标
    public TaskBonusType bonusType;      //奖励类型
    public int bonusCount;               //奖励数量
    public int skipCost;                 //跳过任务的金币

    /// <summary>
    /// Stored as "True"/"False" under "Task_" + id; an absent key reads as unfinished.
    /// </summary>
    public bool Finished
    {
        get
        {
            return Boolean.Parse(PlayerPrefs.GetString("Task_" + id, "false"));
        }
        set
        {
            PlayerPrefs.SetString("Task_" + id, value.ToString());
        }
    }

    /// <summary>
    /// Marks that the mission reward was taken, under "Task_GetBonus_" + id.
    /// </summary>
    public bool GetBonus
    {
        get
        {
            return Boolean.Parse(PlayerPrefs.GetString("Task_GetBonus_" + id, "false"));
        }
        set
        {
            PlayerPrefs.SetString("Task_GetBonus_" + id, value.ToString());
        }
    }

    /// <summary>
    /// Full sentence for the mission list, as LevelProfile.Describe: the goal with the target
    /// highlighted, then the mode suffix.
    /// </summary>
    public string Describe()
    {
        string des = string.Empty;
        string str = " <color=#c3ff55>" + target + "</color> ";
        switch (targetType)
        {
            case TaskTargetType.ScoreAtLeast:
                des += "Reach score above" + str + "points";
                break;
            case TaskTargetType.ScoreExactly:
                des += "Reach exact score of" + str + "points";
                break;
            case TaskTargetType.GoalsAtLeast:
                des += "Score goals at least" + str + "times";
                break;
            case TaskTargetType.ClearGoalsAtLeast:
                des += "Perfect shot at least" + str + "times";
                break;
            case TaskTargetType.HoopGoals:
                des += "Hit backboard & goals" + str + "times";
                break;
            case TaskTargetType.MaxCombos:
                des += "Score goals" + str + "combos";
                break;
            case TaskTargetType.ClearCombos:
                des += "Perfect shot" + str + "combos";
                break;
            case TaskTargetType.Bonus:
                des += "Score with any bonus effects" + str + "times";
                break;
            case TaskTargetType.Bonus_2P:
                des += "Score a goal with 2 points bonus" + str + "times";
                break;
            case TaskTargetType.Bonus_4P:
                des += "Score a goal with 4 points bonus" + str + "times";
                break;
            case TaskTargetType.Bonus_6P:
                des += "Score a goal with 6 points bonus" + str + "times";
                break;
            case TaskTargetType.Bonus_Ball:
                des += "Score a goal with extra ball bonus" + str + "times";
                break;
            case TaskTargetType.Bonus_Time:
                des += "Score a goal with extra time bonus" + str + "times";
                break;
            case TaskTargetType.FailedShots:
                des += "Failed shoot not more than" + str + "times";
                break;
        }
        switch (mode)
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
}
