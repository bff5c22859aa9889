/*
 * Plays championships end to end. EnterFirstTournament boots a returning player with 100 coins,
 * picks the first tournament card and waits through the search to the bracket. Match then taps the
 * bracket's Play, silences the competitor and runs three timed rounds, calling the caller's action
 * as each round opens. CSMatchCore.share holds the draw, the groups, the stage and the player's
 * promotion, and lives as a component on the global object. The tests check the first stage's draw
 * and a swiped win, round wins landing in the player's slot, a drawn group and elimination, and
 * that only a won final pays 400 coins, once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Championships, played from the menu's tournament cards through the bracket and the court with
// swipes; then the bracket's rules.
public class ChampionshipTests : GameTest
{
    const string Bracket = "Canvas/CS_Bracket", Over = "TouramentController(Clone)/CSGameOver";

    static ChampionshipsController C { get { return GameController.share as ChampionshipsController; } }
    static CSMatchCore Core { get { return CSMatchCore.share; } }
    /// <summary>
    /// True once the core component is gone from the global object, which both quitting and the
    /// bracket's Return bring about.
    /// </summary>
    static bool Removed { get { return GlobalData.share.GetComponent<CSMatchCore>() == null; } }

    /// <summary>Play on the bracket: three rounds of these seconds (a quiet opponent), play(round) as each starts.</summary>
    static void Match(int seconds, System.Action<int> play)
    {
        // Set before Play, so each round of the match about to start runs this many seconds.
        GlobalData.share._touramentGameTime[0] = seconds;
        Tap(Bracket + "/Play");
        Assert.True(Host.RunUntil(() => C != null, 10));
        // A short run lets the new controller finish starting before _competitorRate is
        // overwritten.
        Host.Run(0.1f);
        // A rate of 0 keeps the competitor's score where play or the caller sets it.
        C._competitorRate = 0;
        for (int i = 0; i < 3; i++)
        {
            // Waits for the round's clock to start before acting, then up to seconds + 3 for it to
            // run out; three passes make the three rounds.
            Assert.True(Host.RunUntil(() => !C.IsTimeOut(), 6));
            play(i);
            Assert.True(Host.RunUntil(() => C.IsTimeOut(), seconds + 3));
        }
        Assert.True(Host.RunUntil(() => Host.Find(Over) != null, 3));
    }

    /// <summary>A match of 1-second rounds whose scores are set as each starts.</summary>
    static void Match(params (int player, int competitor)[] rounds)
    {
        // Round i's tuple sets both scores as that round opens; (3, 0) leaves 3 against 0 when the
        // 1-second round ends.
        Match(1, i => { C._player.Score = rounds[i].player; C._competitor.Score = rounds[i].competitor; });
    }

    /// <summary>A returning player with 100 coins picks the first card (fee 100): the search, then the bracket.</summary>
    static void EnterFirstTournament()
    {
        Boot();
        // New_Guide 0 marks a returning player, so Play opens the menu rather than the tutorial
        // court.
        PlayerPrefs.SetInt("New_Guide", 0);
        // Seeding fixes the draw, so the groups and the competitor repeat from run to run.
        Random.InitState(1);
        GlobalData.share.AddUserMoney(MoneyType.Coin, 100);
        Tap("Canvas/Play");
        Tap("Canvas/Panel_Main/Championships");
        Tap("Canvas/Panel_Championships/Tournament1");
        Assert.NotNull(Host.Find("Canvas/CS_Search"));
        ToBracket();
    }

    static void ToBracket()
    {
        Assert.True(Host.RunUntil(() => Host.Find(Bracket) != null, 10));
        Host.Frame();
    }

    [Fact]
    public void TournamentFromTheCardsThroughTheQuarterfinalToQuitting()
    {
        EnterFirstTournament();
        // The first card's 100-coin fee leaves nothing.
        Assert.Equal(0, Coins);
        // The draw: all eight players once, in four groups; the other groups played best of three.
        var groups = Core.QuarterfinalGroups;
        Assert.Equal(4, groups.Count);
        Assert.Equal(8, groups.SelectMany(g => new[] { g.player1, g.player2 }).Distinct().Count(p => p != null));
        foreach (var g in groups)
            Assert.True(g == Core.MyselfGroup() ? g.score1 + g.score2 == 0 : System.Math.Max(g.score1, g.score2) == 2 && System.Math.Min(g.score1, g.score2) < 2);
        Assert.Equal("QUARTERFINAL", Text(Bracket + "/Stage"));
        var mine = Core.MyselfGroup();
        // Group labels on the bracket are numbered from 1, so the list index is shifted by one.
        Assert.Contains(Core.Competitor.name, Text(Bracket + "/Group" + (groups.IndexOf(mine) + 1)));

        // Three swiped rounds give the wins3 icon, a victory and a cup for round 2.
        Match(3, i => Program.Swipe(540, 300, 540, 780));
        Assert.Equal("S1", Host.ActiveScene);
        Assert.Equal("victory", Host.Find(Over + "/Result").GetComponent<Image>().sprite.name);
        Assert.Equal("wins3", Host.Find(Over + "/PlayerWins").GetComponent<Image>().sprite.name);
        Assert.Equal("3", Text(Over + "/Round3/Player"));
        Assert.Equal("cup", Host.Find(Over + "/Player/Cup2").GetComponent<Image>().sprite.name);
        ToBracket();
        Assert.Equal(0, Coins); // a match pays nothing
        // The 3-0 result is written into whichever slot holds the player.
        Assert.Equal(mine.player1 == Core.Player ? (3, 0) : (0, 3), (mine.score1, mine.score2));
        Assert.Equal("SEMIFINAL", Text(Bracket + "/Stage"));
        Assert.True(Core.Promoted);

        Tap(Bracket + "/Play");
        Assert.True(Host.RunUntil(() => C != null, 10));
        Host.Run(0.1f);
        // Quitting mid-match from the pause panel goes back to the menu and removes the core.
        Tap("Canvas/ClassicHUD/Pause");
        Tap("Canvas/PausePanel/QuitChampionShips");
        Host.Frame();
        Assert.Equal("Menu", Host.ActiveScene);
        Assert.NotNull(Host.Find("Canvas/Panel_Main"));
        Assert.True(Removed);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RoundWinsGoInThePlayersSlotAndADrawnGroupSendsPlayer2Through()
    {
        EnterFirstTournament();
        // Quarterfinal, the player in slot 2: won 2-0 with a drawn round, which gives no cup.
        var g = Core.MyselfGroup();
        // Swaps the player into slot 2, so the test shows round wins counted there.
        if (g.player1 == Core.Player) { g.player1 = g.player2; g.player2 = Core.Player; }
        // Rounds 3-0 and 4-1 are won and 2-2 is drawn, so the group ends 0-2 for the player in
        // slot 2; the drawn second round shows no cup.
        Match((3, 0), (2, 2), (4, 1));
        Assert.True(C.IsPlayerWin);
        Assert.Equal("no_cup", Host.Find(Over + "/Player/Cup2").GetComponent<Image>().sprite.name);
        Assert.Equal((0, 2), (g.score1, g.score2));
        ToBracket();
        Assert.True(Core.Promoted);
        // Semifinal, the player in slot 1: one round each, a draw, so player2 goes through.
        g = Core.MyselfGroup();
        if (g.player2 == Core.Player) { g.player2 = g.player1; g.player1 = Core.Player; }
        var other = g.player2;
        // One round won, one lost and one drawn give 1-1; a level group sends player2 through, so
        // the player in slot 1 is out.
        Match((3, 0), (2, 2), (0, 3));
        Assert.False(C.IsPlayerWin);
        Assert.Equal("defeat", Host.Find(Over + "/Result").GetComponent<Image>().sprite.name);
        ToBracket();
        Assert.Equal(CSStatus.FINAL, Core.Status);
        Assert.False(Core.Promoted);
        // Once eliminated the player has no competitor and no Play button; Return is the way out.
        Assert.Null(Core.Competitor);
        Assert.Contains(other, new[] { Core.FinalGroups[0].player1, Core.FinalGroups[0].player2 });
        Assert.Equal("Eliminated", Text(Bracket + "/Result"));
        Assert.Null(Host.Find(Bracket + "/Play"));
        Tap(Bracket + "/Return");
        Assert.True(Removed);
        Assert.NotNull(Host.Find("Canvas/Panel_Main"));
        Assert.Equal(0, Coins);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OnlyAWonFinalPaysThePrizeOnceAndADrawnFinalIsNoWin()
    {
        Boot();
        // (1, 1) is a drawn final, (1, 2) a lost one and (2, 1) the only won one.
        foreach (var (p, c) in new[] { (1, 1), (1, 2), (2, 1) })
        {
            // Each pass starts a fresh championship on the global object.
            GlobalData.share.AddCSMatchCore();
            Host.Frame();
            for (int stage = 0; stage < 3; stage++)
            {
                var g = Core.MyselfGroup();
                // Quarterfinal and semifinal are set to 2-0 wins and the final to (p, c), each
                // written in the player's own slot before DoGroup settles that stage.
                var (mine, theirs) = stage < 2 ? (2, 0) : (p, c);
                if (g.player1 == Core.Player) { g.score1 = mine; g.score2 = theirs; } else { g.score1 = theirs; g.score2 = mine; }
                Core.DoGroup();
            }
            // Coins are taken after the final is settled: the prize lands when the bracket is
            // shown again, and Return must not pay it a second time.
            int coins = Coins, prize = p > c ? 400 : 0;
            Assert.Equal(p > c, Core.ChallengeSuccess);
            GameSceneManager.share.GotoMainMenuScene(MenuType.CSMath);
            ToBracket();
            Assert.Equal(coins + prize, Coins);
            Assert.Equal(p > c ? "Champion! +400" : "Eliminated", Text(Bracket + "/Result"));
            Tap(Bracket + "/Return");
            Assert.True(Removed);
            Assert.Equal(coins + prize, Coins);
        }
        Assert.Empty(Host.Errors);
    }
}
