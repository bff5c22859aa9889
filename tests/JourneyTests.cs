/*
 * Covers the journey map, level play and missions. Helpers either walk a returning player through
 * the menu (ToJourney, PlayFromJourney) or set GameManager's mode, single type and level and load
 * S1 directly (StartLevel), past the mission display that holds time at 0. PerfectShotMeets brings
 * the player's counter for the level's goal kind near or onto its target and fires one clean goal,
 * so a single event decides each level. Assertions track coins, the current journey level and
 * energy together, and follow the success, failure, retry, rating, bonus and skip flows.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Journey, level play and result, missions, through the example's scenes; then the
// level and mission rules they rest on.
public class JourneyTests : GameTest
{
    /// <summary>
    /// Level buttons are named Button plus their number; Detail ends in a slash so child names
    /// append to it.
    /// </summary>
    const string Button = "Canvas/Journey/ScrollView/Content/Page1(Clone)/Button", Detail = "Canvas/Journey/LevelDetail(Clone)/";
    const string Row = "Canvas/Panel_Missions/Content/TaskItem(Clone)/";
    static SingleModeController C { get { return (SingleModeController)GameController.share; } }
    static GamePlayer P { get { return C._player; } }
    static int Energy { get { return EnergyAssistant.share.EnergyCount; } }
    static int Journey { get { return GlobalData.share.GetCurrentJourneyLevel(); } }
    static bool Shown(string panel) { return Host.Find("Canvas/" + panel) != null; }

    /// <summary>A returning player's way to the journey, through the menu; the reward center closed.</summary>
    static void ToJourney()
    {
        ToMenu();
        Tap("Canvas/Panel_Main/Journey");
        // The reward center opens on entering the journey and is closed so taps reach the map.
        Tap("Canvas/RewardCenter/Close");
    }

    /// <summary>Level n's Play on the journey, to its court's mission display.</summary>
    static void PlayFromJourney(int n)
    {
        Tap(Button + n);
        Tap(Detail + "Play");
        // Only waits for the display; tapping its Play is left to the caller.
        Assert.True(Host.RunUntil(() => Shown("MissionDisplay"), 10));
    }

    /// <summary>Level n started in a court as the level detail starts it, past its mission display.</summary>
    static void StartLevel(int n)
    {
        GameManager.share.playMode = ControllerMode.Single;
        // The same GameManager fields the level detail sets; S1 serves every level here.
        GameManager.share.singleModeType = Level.all[n].singleType;
        GameManager.share.currentLevel = Level.all[n];
        Load("S1");
        Assert.True(Host.RunUntil(() => Shown("MissionDisplay"), 1));
        Tap("Canvas/MissionDisplay/Play");
    }

    /// <summary>The counter level n's goal reads brought within a perfect shot of its target, then the shot.</summary>
    static void PerfectShotMeets(int n)
    {
        var level = Level.all[n];
        int kind = (int)level.targetType;
        // A clean goal adds 3 here, so target - 3 is reached exactly; level 2's 6 is met from 3,
        // while from 4 it overshoots to 7 and fails.
        if (kind < 2) P.Score = level.target - 3;
        else if (kind == 4) P.HoopGoals = level.target;
        else if (kind >= 7) P.hoopBonus[kind == 7 ? 3 : kind - 8] = level.target; // any bonus, then the five slots
        ShootBase.EventOnGoal(GoalType.CLEAR, P.shootor);
        // Gives the game time to handle the goal and show its result panel.
        Host.Run(0.6f);
    }

    static void Shoot(float y)
    {
        Program.Swipe(540, 300, 540, y);
        // Each swipe gets 2.2 seconds so the ball lands before the next check.
        Host.Run(2.2f);
    }

    [Fact]
    public void JourneyShowsTheLevelsAndOpensAnOpenLevelsDetailWhosePlayLoadsItsCourt()
    {
        ToJourney();
        // The journey screen shows the banner ad.
        Assert.True(Object.FindObjectOfType<MyAdsManager>().bannerShown);
        Assert.Equal("level_open", Get<Image>(Button + 1).sprite.name);
        Assert.Equal("level_locked", Get<Image>(Button + 2).sprite.name);
        // Page 2 holds a single button, level 30.
        Assert.Equal(30, Get<LevelButton>("Canvas/Journey/ScrollView/Content/Page2(Clone)/Button1").level);
        Assert.Null(Host.Find("Canvas/Journey/ScrollView/Content/Page2(Clone)/Button2"));
        var marker = Host.Find("Canvas/Journey/ScrollView/Content/CurrentTag").transform.localPosition;
        Assert.Equal(300, marker.x); // over level 1 (300, 0), bobbing up from 190
        Assert.InRange(marker.y, 190, 200);
        // A locked level's button opens no detail.
        Tap(Button + 2);
        Assert.Null(Host.Find(Detail));
        Tap("Canvas/Journey/Shop");
        Assert.True(Shown("Shop/Panel_Main"));
        Tap("Canvas/Shop/Return");

        Tap(Button + 1);
        Assert.Equal("Stage 1", Text(Detail + "Stage"));
        Assert.Equal(Level.all[1].Describe(), Text(Detail + "Intro"));
        Assert.Equal("title_time_attack", Get<Image>(Detail + "Title").sprite.name);
        Tap(Detail + "Close");
        Assert.Null(Host.Find(Detail));
        // Without energy Play opens the shop's energy tab; with one it spends it and loads the court.
        EnergyAssistant.share.AddEnergy(-5);
        Tap(Button + 1);
        Tap(Detail + "Play");
        Assert.True(Shown("Shop/Panel_Energy"));
        Tap("Canvas/Shop/Return");
        EnergyAssistant.share.AddEnergy(1);
        // With one point, Play spends it, disables Close and shows the energy tag while the court
        // loads.
        Tap(Detail + "Play");
        Assert.Equal(0, Energy);
        Assert.False(Get<Button>(Detail + "Close").interactable);
        Assert.True(Shown("Journey/LevelDetail(Clone)/EnergyTag"));
        // Level 1 played from the journey loads scene S2.
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "S2", 10));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LevelHeldByItsMissionDisplayIsWonWithGoalsAndTheMarkerMovesOn()
    {
        ToJourney();
        PlayFromJourney(1);
        // The mission display stops time until its Play is tapped.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("100", Text("Canvas/MissionDisplay/Reward"));
        Tap("Canvas/MissionDisplay/Play");
        Assert.True(Host.RunUntil(() => !C.IsTimeOut(), 5));
        // Level 1's target of 6, with the count so far in colour.
        Assert.Equal("<color=#fadd07>0</color>/6", Text("Canvas/HUD/LevelTargetPanel/Target"));
        Shoot(780);
        // Two goals reach 6 on level 1.
        Shoot(780);
        Assert.Equal("+100", Text("Canvas/MissionSucceed/Reward"));
        // A win pays 100, moves the journey to 2 and gives back the spent point: 4 + 1 = 5.
        Assert.Equal(new[] { 100, 2, 5 }, new[] { Coins, Journey, Energy });
        Assert.Equal(1, Object.FindObjectOfType<MyAdsManager>().interstitialsPlayed);
        Tap("Canvas/MissionSucceed/Next");
        Assert.False(Shown("RewardCenter"));
        Assert.True(Shown("Journey/Mask"));
        // The mask blocks the map for about two seconds while the marker moves to level 2.
        Host.Run(2.1f);
        Assert.False(Shown("Journey/Mask"));
        var marker = Host.Find("Canvas/Journey/ScrollView/Content/CurrentTag").transform.localPosition;
        Assert.Equal(Host.Find(Button + 2).transform.localPosition.x, marker.x);
        Assert.Equal("level_passed", Get<Image>(Button + 1).sprite.name);
        Tap("Canvas/Journey/Return");
        // Return leaves the journey for Start.
        Assert.Equal("Start", Host.ActiveScene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LevelRunningOutOfTimeFailsAndRetryStartsItAgainFromItsDetail()
    {
        ToJourney();
        PlayFromJourney(1);
        Tap("Canvas/MissionDisplay/Play");
        // Level 1's 60-second clock runs out with no shot; the 70-second limit leaves room for
        // start-up.
        Assert.True(Host.RunUntil(() => Shown("MissionFailed"), 70));
        Assert.Equal("100", Text("Canvas/MissionFailed/Reward"));
        // A failure keeps the point spent: 5 - 1 = 4, no coins, journey still at 1.
        Assert.Equal(new[] { 0, 1, 4 }, new[] { Coins, Journey, Energy });
        Tap("Canvas/MissionFailed/Retry");
        Assert.False(Shown("MissionFailed"));
        // Retry goes through the level detail again, and its Play spends another point.
        Tap("Canvas/LevelDetail(Clone)/Play");
        Host.Run(1.1f);
        Assert.Equal(3, Energy);
        Assert.True(Shown("MissionDisplay"));
        Assert.Equal("60", Text("Canvas/HUD/TimePanel/Time"));
        Tap("Canvas/MissionDisplay/Play");
        Assert.True(Host.RunUntil(() => !C.IsTimeOut(), 5));
        // The pause panel's Replay, with time stopped, opens the detail too.
        Tap("Canvas/HUD/Pause");
        // Replay from the pause panel also goes through the detail and costs one more, 3 to 2.
        Tap("Canvas/Pause/Replay");
        Tap("Canvas/LevelDetail(Clone)/Play");
        Host.Run(1.1f);
        Assert.Equal(2, Energy);
        Assert.True(Shown("MissionDisplay"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EveryGoalKindFinishesItsLevelAndPassingTheExactScoreOrMissingFailsIt()
    {
        Boot();
        for (int n = 1; n <= 13; n++) // levels 1-14 hold the goal kinds in turn
        {
            StartLevel(n);
            PerfectShotMeets(n);
            Assert.True(Shown("MissionSucceed"), "level " + n);
        }
        StartLevel(14); // at most 3 misses
        P.Shots = 2;
        ShootBase.EventOnFail(P.shootor);
        P.Shots = 3;
        ShootBase.EventOnFail(P.shootor);
        Host.Run(0.6f);
        Assert.True(Shown("MissionFailed"));
        StartLevel(2); // exactly 6
        P.Score = 4;
        ShootBase.EventOnGoal(GoalType.CLEAR, P.shootor);
        Host.Run(0.6f);
        Assert.True(Shown("MissionFailed"));
        // A round that runs out fails a level, but finishes a "failed shots" one.
        StartLevel(1);
        // TimeOut ends the round at once; 1.6 seconds lets the result show.
        C.TimeOut();
        Host.Run(1.6f);
        Assert.True(Shown("MissionFailed"));
        StartLevel(14);
        C.TimeOut();
        Host.Run(1.6f);
        Assert.True(Shown("MissionSucceed"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FirstClearPaysTheFullBonusAndOnlyTheCurrentLevelMovesTheJourneyAndEnergy()
    {
        Boot();
        // One below full, so the first clear of the current level can be seen adding a point back.
        EnergyAssistant.share.AddEnergy(-1);
        StartLevel(1);
        PerfectShotMeets(1);
        Assert.Equal(new[] { 100, 2, 5 }, new[] { Coins, Journey, Energy });
        StartLevel(1);
        PerfectShotMeets(1);
        // A repeat clear pays 10, not 100, and leaves journey and energy unchanged.
        Assert.Equal(new[] { 110, 2, 5 }, new[] { Coins, Journey, Energy });
        StartLevel(1);
        C.TimeOut();
        Host.Run(1.6f);
        // The failure panel shows the repeat reward of 10.
        Assert.Equal("10", Text("Canvas/MissionFailed/Reward"));
        Tap("Canvas/MissionFailed/Home");
        Assert.Equal("Menu", Host.ActiveScene);
        // Home clears the current level.
        Assert.Null(GameManager.share.currentLevel);
    }

    [Fact]
    public void EveryFifthStageAsksForARatingUntilRated()
    {
        Boot();
        // Level 4 never asks; level 5 asks only while unrated, and an ask takes the interstitial's
        // place.
        foreach (var (n, rated, asks) in new[] { (4, false, false), (5, false, true), (5, true, false) })
        {
            GlobalData.share.IsRate = rated;
            StartLevel(n);
            PerfectShotMeets(n);
            // One second for the dialog or the ad to appear.
            Host.Run(1);
            Assert.Equal(asks, Shown("RateDialog"));
            Assert.Equal(asks ? 0 : 1, Object.FindObjectOfType<MyAdsManager>().interstitialsPlayed);
        }
    }

    [Fact]
    public void MissionsMenuListsTheMissionsAndGoPlaysOneToItsSuccess()
    {
        ToMenu();
        Tap("Canvas/Panel_Main/Missions");
        var rows = Host.Find("Canvas/Panel_Missions/Content").transform;
        // Three mission rows; the second is Mission 2 with a cash bonus.
        Assert.Equal(3, rows.childCount);
        Assert.Equal("Mission 2", rows.GetChild(1).Find("Title").GetComponent<Text>().text);
        Assert.Equal(Task.all[2].Describe(), rows.GetChild(1).Find("Desc").GetComponent<Text>().text);
        Assert.Equal("cash", rows.GetChild(1).Find("Bonus").GetComponent<Image>().sprite.name);
        Tap(Row + "Unfinished/Go");
        Assert.True(Host.RunUntil(() => GameController.share != null, 10));
        Host.Run(0.1f);
        Assert.True(Host.RunUntil(() => !C.IsTimeOut(), 5)); // no mission display
        // Mission 1 is a time attack.
        Assert.Equal(SingleType.TIME_ATTACK, C._singleType);
        Shoot(780);
        Assert.True(Shown("MissionSucceed"));
        // One goal finishes mission 1, but it pays nothing until its bonus is taken.
        Assert.True(Task.all[1].Finished);
        Assert.Equal(0, Coins);
        // Its Menu leads to the journey, whose levels are no longer played as the mission.
        Tap("Canvas/MissionSucceed/Menu");
        Tap("Canvas/RewardCenter/Close");
        PlayFromJourney(1);
        // The mission is cleared once play returns through the journey.
        Assert.Null(GameManager.share.currentTask);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MissionBonusIsTakenOnceAndSkipNeedsItsCost()
    {
        // Marked finished before boot, so its row shows Get.
        Task.all[1].Finished = true;
        ToMenu();
        Tap("Canvas/Panel_Main/Missions");
        Tap(Row + "Finished/Get");
        // The second Get pays nothing more: the 100 bonus comes once.
        Tap(Row + "Finished/Get");
        Assert.Equal(100, Coins);
        Tap(Row + "Unfinished/Skip"); // mission 2 costs 200
        Assert.Equal(100, Coins);
        GlobalData.share.AddUserMoney(MoneyType.Coin, 100);
        Tap(Row + "Unfinished/Skip");
        Assert.Equal(0, Coins);
        // Skipping pays mission 2's 5-cash bonus and marks it finished.
        Assert.Equal(5, GlobalData.share.GetUserMoney(MoneyType.Cash));
        Assert.True(Task.all[2].Finished);
        // Mission 3 fails at its second miss; MissionFailed's Skip too needs its 150 coins.
        Tap(Row + "Unfinished/Go");
        Assert.True(Host.RunUntil(() => GameController.share != null, 10));
        Host.Frame();
        P.Shots = 2;
        ShootBase.EventOnFail(P.shootor);
        // Retry plays the mission again from its count-down, and it fails again.
        Tap("Canvas/MissionFailed/Retry");
        Assert.False(Shown("MissionFailed"));
        Assert.True(Shown("CountDown"));
        // Retry resets the miss count and restarts the count-down with the same mission.
        Assert.Equal(0, P.Shots);
        Assert.True(Host.RunUntil(() => !C.IsTimeOut(), 4));
        Assert.Same(Task.all[3], GameManager.share.currentTask);
        P.Shots = 2;
        ShootBase.EventOnFail(P.shootor);
        // Skip with 0 coins stays in the court.
        Tap("Canvas/MissionFailed/Skip");
        Assert.Equal("S1", Host.ActiveScene);
        GlobalData.share.AddUserMoney(MoneyType.Coin, 150);
        Tap("Canvas/MissionFailed/Skip");
        Assert.True(Shown("Panel_Missions"));
        // 150 - 150 skip cost + 300 bonus = 300, and the bonus is marked taken.
        Assert.Equal(300, Coins);
        Assert.True(Task.all[3].GetBonus);
        Assert.Empty(Host.Errors);
    }
}
