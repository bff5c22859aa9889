/*
 * Exercises classic matches. ToCards boots a returning player with a chosen coin count onto the
 * classic card pages, and InCourt waits for the classic controller and for its clock to start. The
 * tests play a swiped match to its prize and Replay, check that a card's fee needs enough coins
 * and is taken once, check win, loss and draw payouts with scores set directly, and turn the card
 * pages by drags.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Classic match, played through the menu's cards and the court with swipes; then its rules.
public class ClassicTests : GameTest
{
    const string View = "Canvas/Panel_Classic/PageView", Card = View + "/ScenePage(Clone)";

    static ClassicModelController C { get { return (ClassicModelController)GameController.share; } }

    /// <summary>A returning player with these coins on the classic cards.</summary>
    static void ToCards(int coins)
    {
        Boot();
        PlayerPrefs.SetInt("New_Guide", 0);
        Random.InitState(1);
        GlobalData.share.AddUserMoney(MoneyType.Coin, coins);
        Tap("Canvas/Play");
        Tap("Canvas/Panel_Main/Classic");
    }

    static void InCourt()
    {
        // The scene load is detected by the classic controller appearing; the short run then lets
        // it start.
        Assert.True(Host.RunUntil(() => GameController.share as ClassicModelController != null, 10));
        Host.Run(0.1f);
        Assert.True(Host.RunUntil(() => !C.IsTimeOut(), 5));
    }

    [Fact]
    public void ClassicMatchFromTheCardsToThePrizeAndReplay()
    {
        ToCards(50);
        // With 50 coins the first card opens the match search.
        Tap(Card);
        Assert.NotNull(Host.Find("Canvas/Classic_Match"));
        InCourt();
        Assert.Equal("S1", Host.ActiveScene);
        // The first card's round lasts 30 seconds.
        Assert.Equal("30", Text("Canvas/ClassicHUD/Time"));
        while (!C.IsTimeOut())
        {
            Program.Swipe(540, 300, 540, 780);
            // 2.2 seconds lets each shot finish before the next swipe.
            Host.Run(2.2f);
        }
        Assert.True(C._player.Score > 20 && C._competitor.Score > 0);
        Assert.Equal(C._competitor.Score.ToString(), Text("Canvas/ClassicHUD/CompetitorScore"));
        Assert.True(Host.RunUntil(() => Host.Find("Canvas/ClassicOver") != null, 3));
        Assert.Equal("victory", Host.Find("Canvas/ClassicOver/Title").GetComponent<Image>().sprite.name);
        // The Prize object goes away once the count is done; only then are the fee text and coins
        // checked: 50 coins - 50 fee + 100 prize = 100.
        Assert.True(Host.RunUntil(() => Host.Find("Canvas/ClassicOver/Prize") == null, 5));
        Assert.Equal("100", Text("Canvas/ClassicOver/Player/Fee"));
        Assert.Equal(100, Coins);
        Tap("Canvas/ClassicOver/Replay");
        Host.Frame();
        Assert.NotNull(Host.Find(Card));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TooFewCoinsOpenTheShopAndTheFeeIsTakenOnce()
    {
        // 40 is short of the first card's 50-coin fee, so the shop's gold tab opens instead of the
        // match.
        ToCards(40);
        Tap(Card);
        Assert.NotNull(Host.Find("Canvas/Shop/Panel_Gold"));
        Assert.Null(Host.Find("Canvas/Classic_Match"));
        Tap("Canvas/Shop/Return");
        Tap(Card); // again in the same visit
        Assert.NotNull(Host.Find("Canvas/Shop/Panel_Gold"));
        Tap("Canvas/Shop/Return");
        // 70 coins cover the fee; it is not taken on the tap (still 70 two seconds later) but on
        // entering the court, leaving 20.
        GlobalData.share.AddUserMoney(MoneyType.Coin, 30);
        Tap(Card);
        Assert.Null(Host.Find("Canvas/Shop"));
        Host.Run(2);
        Assert.Equal(70, Coins);
        // A 2-second round ends the match quickly; Replay must not take the fee again.
        GlobalData.share._classicGameTime[0] = 2;
        InCourt();
        Assert.Equal(20, Coins);
        Assert.True(Host.RunUntil(() => Host.Find("Canvas/ClassicOver") != null, 4));
        Tap("Canvas/ClassicOver/Replay");
        Host.Frame();
        Assert.Equal(20, Coins);
    }

    [Fact]
    public void TheHigherScoreWinsAndOnlyAWinnerIsPaidThePrizeCountedExactly()
    {
        Boot();
        GameManager.share.playMode = ControllerMode.Classic;
        GameManager.share.sceneID = 3; // prize 400: steps of 9 overshoot it
        // Two-second rounds keep each of the three matches short.
        GlobalData.share._classicGameTime[2] = 2;
        // Draw, loss, win: only the third pays, and a level score counts as a loss.
        foreach (var (player, competitor) in new[] { (5, 5), (4, 6), (6, 4) })
        {
            Load("S3");
            InCourt();
            // The competitor is silenced before the scores are forced, so each match ends on
            // exactly these numbers.
            C._competitorRate = 0;
            C._player.Score = player;
            C._competitor.Score = competitor;
            int coins = Coins;
            // Waits for the result title and for the prize count to finish, so Coins reads the
            // final sum.
            Assert.True(Host.RunUntil(() => Host.Find("Canvas/ClassicOver/Title") != null && Host.Find("Canvas/ClassicOver/Prize") == null, 8));
            bool win = player > competitor;
            Assert.Equal(win, C.IsPlayerWin);
            Assert.Equal(coins + (win ? 400 : 0), Coins);
            Assert.Equal(win ? "victory" : "defeat", Host.Find("Canvas/ClassicOver/Title").GetComponent<Image>().sprite.name);
            Assert.Equal(win ? "400" : "0", Text("Canvas/ClassicOver/Player/Fee"));
            Assert.Equal(win ? "0" : "400", Text("Canvas/ClassicOver/Competitor/Fee"));
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PagesTurnBySwipeAndTurningShowsTheOtherCardsFronts()
    {
        ToCards(0);
        var view = Host.Find(View);
        var pages = view.GetComponent<PageView>().GetPageList();
        // Info flips the card to its Back side.
        Tap(Card + "/Front/Info");
        Host.Run(0.5f);
        Assert.NotNull(Host.Find(Card + "/Back"));
        // A long leftward drag turns to the next page, whose card front shows a 100 fee.
        Host.Drag(view, new Vector2(900, 960), new Vector2(200, 960));
        Assert.Equal("100", Text(Card + "/Front/Fee"));
        Host.Run(0.5f);
        // The page left behind is back on its front side.
        Assert.True(pages[0].GetComponent<ScenePage>()._frontSide.activeSelf);
        Host.Drag(view, new Vector2(900, 960), new Vector2(850, 960)); // too short
        Host.Drag(view, new Vector2(900, 300), new Vector2(600, 1500)); // up the screen
        // Neither drag turned the page: the 100 card is still on show.
        Assert.Equal("100", Text(Card + "/Front/Fee"));
        Host.Drag(view, new Vector2(200, 960), new Vector2(900, 960));
        Host.Drag(view, new Vector2(200, 960), new Vector2(900, 960));
        // Two rightward drags from the second page end on the first card, fee 50, with a single
        // page active.
        Assert.Equal("50", Text(Card + "/Front/Fee"));
        Assert.Single(pages, p => p.activeSelf);
    }
}
