/*
 * On entering the level scene fresh (both level markers -1), opens the reward centre while today's
 * rewards remain unclaimed.
 */
using UnityEngine;

public class LevelScene : MonoBehaviour {
    public PanelManager panelMgr;
    public Animator rewardCenter;
    void Start()
    {
        //没有从游戏返回并且是今天第一次进入时，打开奖励中心
        if (GameManager.share.fromLevel == -1 
            && GameManager.share.toLevel == -1
            && !RewardCore.share.isGetAllTodayReward())
        {
            panelMgr.OpenSubPanel(rewardCenter);
        }
    }
}
