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
        // The two goal enums list their kinds in the same order.
        return new LevelProfile { targetType = (LevelTargetType)targetType, target = target, singleType = mode }.Describe();
    }
}
