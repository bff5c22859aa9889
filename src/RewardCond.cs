using UnityEngine;

using System.Xml.Serialization;

public class RewardCond
{
    /// <summary>
    /// 得分
    /// </summary>
    public int score;
    /// <summary>
    ///  清除球门数
    /// </summary>
    public int clearGoals;

    /// <summary>
    /// 套圈数
    /// </summary>
    public int hoopGoals;

    public RewardCond()
    {
    }

    /// <summary>
    /// 重置进度
    /// </summary>
    public void ResetCond()
    {
        score = 0;
        clearGoals = 0;
        hoopGoals = 0;
    }

    /// <summary>
    /// 奖励计算
    /// </summary>
    public int GetReward()
    {
        // Integer division truncates the score: score 9, 2 clear goals, 1 hoop goal gives 4 + 4 +
        // 5 = 13.
        return score/2 + 2*clearGoals + 5*hoopGoals;
    }
}
