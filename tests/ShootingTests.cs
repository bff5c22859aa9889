/*
 * Drives the game with simulated taps and swipes and checks the single-player flow: tutorial, mode
 * page, scoring, camera, board bonuses, extra offers, pause and ball choice. Each test starts
 * through the GameTest helpers (Boot, Tap, Load, Text, Host), advances simulated time with
 * Host.Run or Host.RunUntil, and then reads state from the shared singletons GameController.share,
 * GlobalData.share, HoopCore.share and GameManager.share. Most tests follow the same order: Enter
 * reaches a court after its countdown, then each Shoot swipes and waits for the next ball before
 * anything is asserted.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Tutorial, single-player menu, single-player game, shooting and camera, and the ball in use,
// played with swipes in the example's courts; then the rules they rest on.
public class ShootingTests : GameTest
{
    // Swipe ends (from y 300, up the middle) at the free-throw spot: perfect, normal, off the board, past the board.
    const float Perfect = 780, Normal = 950, OffBoard = 1080, TooLong = 1300;

    /// <summary>
    /// Casts the current controller on every access, so it throws if the scene runs another
    /// controller, such as the tutorial's NewGuideController; use it only once a single-player
    /// court is loaded.
    /// </summary>
    static SingleModeController C { get { return (SingleModeController)GameController.share; } }
    /// <summary>
    /// Read through C each time, so after Load("S5") it follows the new scene's player.
    /// </summary>
    static GamePlayer P { get { return C._player; } }
    /// <summary>
    /// Looked up by path on each use, so it still finds the ball after the scene is reloaded.
    /// </summary>
    static Transform Ball { get { return Host.Find("Player(Clone)/Ball").transform; } }

    /// <summary>A returning player picks the mode on the single-player page; runs to the end of the countdown.</summary>
    static void Enter(string mode)
    {
        Boot();
        // With the flag at 0, Play opens the menu instead of the tutorial, as the tutorial test
        // shows.
        PlayerPrefs.SetInt("New_Guide", 0);
        // Seeds Unity's random generator so every run sees the same sequence.
        Random.InitState(1);
        Tap("Canvas/Play");
        Tap("Canvas/Panel_Main/SinglePlayer");
        Tap("Canvas/Panel_Single/" + mode);
        // First waits for the court's controller, then for IsTimeOut to turn false, which marks
        // the end of the countdown; swipes are sent only after that.
        Assert.True(Host.RunUntil(() => GameController.share != null, 10));
        Host.Run(0.1f);
        Assert.True(Host.RunUntil(() => !C.IsTimeOut(), 5));
    }

    /// <summary>A swipe from (540, 300) to (x, y), then the time for the shot to land and the next ball to come.</summary>
    static void Shoot(float y, float x = 540)
    {
        Program.Swipe(540, 300, x, y);
        // The 2.2 seconds cover the flight and the next ball; the counters asserted after a Shoot
        // rely on this wait.
        Host.Run(2.2f);
    }

    /// <summary>
    /// Distance on the ground plane from the world origin; the three-point check treats that origin
    /// as the spot under the hoop.
    /// </summary>
    static float Flat(Vector3 v) { return new Vector2(v.x, v.z).magnitude; }
    /// <summary>
    /// The free-throw spot, matched to within 0.01.
    /// </summary>
    static void AtFreeThrowSpot() { Assert.True(Vector3.Distance(new Vector3(0, 2, -4.2f), Ball.position) < 0.01f); }

    [Fact]
    public void TutorialGoesOnAfterAMissAndEndsForGoodAtAGoal()
    {
        Boot();
        Random.InitState(1);
        Tap("Canvas/Play");
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "S2" && GameController.share is NewGuideController, 10));
        Host.Run(1);
        // A miss leaves the tutorial running, and the flag read with a default of 1 still comes
        // back 1.
        Shoot(TooLong);
        Assert.Equal("S2", Host.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("New_Guide", 1));
        // The first goal ends the tutorial: the menu opens and the flag is written as 0.
        Shoot(Perfect);
        Assert.Equal("Menu", Host.ActiveScene);
        Assert.Equal(0, PlayerPrefs.GetInt("New_Guide", 1));
        // After a restart, Play now goes straight to the menu.
        Load("Start");
        Tap("Canvas/Play");
        Assert.Equal("Menu", Host.ActiveScene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SinglePlayerPageShowsTheRecordsAndOpensTheModesCourt()
    {
        Boot();
        PlayerPrefs.SetInt("New_Guide", 0);
        // A record stored before the page opens is shown on it; a mode with no record shows 0.
        GlobalData.share.SingleRecordFlush(SingleType.THREE_POINT, 42);
        Tap("Canvas/Play");
        Tap("Canvas/Panel_Main/SinglePlayer");
        Assert.Equal("42", Text("Canvas/Panel_Single/ThreePoint/Record"));
        Assert.Equal("0", Text("Canvas/Panel_Single/Challenge/Record"));
        Tap("Canvas/Panel_Single/ThreePoint");
        // The mode is passed through GameManager into a Loading scene before the court S5 opens.
        Assert.Equal("Loading", Host.ActiveScene);
        Assert.Equal(ControllerMode.Single, GameManager.share.playMode);
        Assert.Equal(SingleType.THREE_POINT, GameManager.share.singleModeType);
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "S5" && GameController.share != null, 10));
        Host.Run(1);
        // Three-point mode runs on the clock, so the time panel is shown.
        Assert.Equal(GameModel.TIME, C._gameModel);
        Assert.NotNull(Host.Find("Canvas/HUD/TimePanel"));
        // Three-point range: every spot 6.75 from the hoop.
        Assert.Equal(6.75f, Flat(Ball.position), 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TimeAttackCountsSecondsToTheExtraOfferAndGameOver()
    {
        Enter("TimeAttack");
        Assert.Equal("60", Text("Canvas/HUD/TimePanel/Time"));
        Program.Swipe(540, 300, 540, Perfect);
        Assert.True(Host.RunUntil(() => P.Score == 3, 2));
        Assert.Equal("+3 pts!", Text("Canvas/PlusScore/Score"));
        Assert.Equal("PERFECT SHOT!", Text("Canvas/PlusScore/Desc"));
        Host.Run(1);
        Assert.Null(Host.Find("Canvas/PlusScore"));
        // Waits up to 62 seconds: the full 60-second clock plus some slack.
        Assert.True(Host.RunUntil(() => Host.Find("Canvas/ExtraOffer") != null, 62));
        Assert.Equal("0", Text("Canvas/HUD/TimePanel/Time"));
        Assert.Equal("+10 Sec", Text("Canvas/ExtraOffer/Extra"));
        var sounds = GameSoundController.share._audioSource.played;
        // Exactly five time alerts sound before the clock reaches 0.
        Assert.Equal(5, sounds.Count(s => s == "time_alert"));
        Tap("Canvas/ExtraOffer/No");
        Host.Run(1);
        Assert.Equal("3", Text("Canvas/GameOver/Score"));
        Assert.Equal("100%", Text("Canvas/GameOver/Accuracy"));
        Assert.NotNull(Host.Find("Canvas/GameOver/HighScore"));
        Assert.Equal(3, GlobalData.share.GetSingleRecord(SingleType.TIME_ATTACK));
        // Coins are Score / 2 with integer division plus 2 per clear goal: 3 / 2 = 1, plus 2 for
        // the one perfect shot, gives 3.
        Assert.Equal(3 / 2 + 2, GlobalData.share.GetUserMoney(MoneyType.Coin));
        Tap("Canvas/GameOver/Home");
        Assert.Equal("Menu", Host.ActiveScene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FreeThrowCountsBallsFromTheFreeThrowSpotToGameOver()
    {
        Enter("FreeThrow");
        Assert.Equal("10", Text("Canvas/HUD/BallPanel/Ball"));
        // Every Normal swipe from the free-throw spot scores, so ten balls give ten goals and
        // leave 0.
        for (int i = 0; i < 10; i++)
        {
            AtFreeThrowSpot();
            Shoot(Normal);
        }
        Assert.Equal("0", Text("Canvas/HUD/BallPanel/Ball"));
        Assert.Equal(10, P.Goals);
        Assert.Equal("+3 Ball", Text("Canvas/ExtraOffer/Extra"));
        Tap("Canvas/ExtraOffer/No");
        Host.Run(1);
        Assert.Equal("10", Text("Canvas/GameOver/Goals"));
        Assert.True(GlobalData.share.GetUserMoney(MoneyType.Coin) > 0);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ShotFliesTheCameraToTheRimAndTheNextSpotResetsIt()
    {
        Enter("TimeAttack");
        var cam = Camera.main.transform;
        var ring = HoopCore.share.transform.Find("Ring");
        float before = Vector3.Distance(cam.position, ring.position);
        Program.Swipe(540, 300, 540, Perfect);
        Host.Run(0.5f);
        // Half a second after the swipe the camera is more than 1 unit nearer the ring.
        Assert.True(Vector3.Distance(cam.position, ring.position) < before - 1);
        Assert.True(Host.RunUntil(() => P.ClearGoals == 1, 1));
        float y = cam.position.y;
        Host.Run(0.15f);
        // Within 0.15 seconds the camera drops by more than 0.1.
        Assert.True(cam.position.y < y - 0.1f); // the perfect shot shakes it
        Host.Run(2);
        // Once the next ball is placed, the camera sits 2.5 further out than the ball on the
        // ground plane.
        Assert.Equal(Flat(Ball.position) + 2.5f, Flat(cam.position), 2);
        // A drag across the screen turns the view, at most _horizantalDeg.
        var view = cam.rotation;
        Program.Swipe(0, 300, 1080, 300);
        Assert.InRange(Quaternion.Angle(view, cam.rotation), 5, 45);
        // A sideways drag turns the view but is not counted as a shot.
        Assert.Equal(1, P.Shots);
    }

    [Fact]
    public void ShortSwipeOrLeavingTheScreenSpringsTheBallBack()
    {
        Enter("FreeThrow");
        // A 180-pixel swipe is too short, and a swipe to y 2100 ends off the screen; neither
        // counts as a shot, and the ball goes back to its spot with all 10 balls left.
        Shoot(480);
        Shoot(2100);
        Assert.Equal(0, P.Shots);
        AtFreeThrowSpot();
        Assert.Equal("10", Text("Canvas/HUD/BallPanel/Ball"));
    }

    [Fact]
    public void EachShotIsJudgedFromItsSwipeAndOffTheBoardCollectsTheBonus()
    {
        Enter("FreeThrow");
        HoopCore.share.SetPercent(new[] { 0, 100, 0, 0, 0 });
        Shoot(Perfect);
        // A perfect shot gives a goal, a clear goal and 3 points; a normal goal gives 2 points and
        // no clear goal, so the score goes 3 to 5.
        Assert.Equal(new[] { 1, 1, 3 }, new[] { P.Goals, P.ClearGoals, P.Score });
        Shoot(Normal);
        Assert.Equal(new[] { 2, 1, 5 }, new[] { P.Goals, P.ClearGoals, P.Score });
        Shoot(TooLong);
        Shoot(Perfect, 900);
        // The long swipe and the perfect swipe ended at x 900 both miss: 4 shots, still 2 goals
        // and 5 points.
        Assert.Equal(new[] { 4, 2, 5 }, new[] { P.Shots, P.Goals, P.Score });
        var hit = HoopCore.share._hitEffect;
        int[] bonuses = { 1, 3, 4 }; // +4 points, a ball, five seconds
        foreach (int slot in bonuses)
        {
            var probs = new int[5];
            probs[slot] = 100;
            // A 100 in one of the five slots makes that bonus certain; each pass waits until the
            // bonus is showing before it shoots.
            HoopCore.share.SetPercent(probs);
            Assert.True(Host.RunUntil(() => HoopCore.share.IsBonusShow, 8));
            int score = P.Score, factor = P.ScoreFactor, balls = int.Parse(C._ballText.text), seconds = int.Parse(C._timeText.text);
            Shoot(OffBoard);
            // An off-board goal gives 2 times ScoreFactor, or 6 times it with the +4 bonus; each
            // shot uses a ball, and the ball and time bonuses add 1 ball or 5 seconds.
            Assert.Equal(score + (slot == 1 ? 6 : 2) * factor, P.Score);
            Assert.Equal(balls - 1 + (slot == 3 ? 1 : 0), int.Parse(C._ballText.text));
            Assert.Equal(seconds + (slot == 4 ? 5 : 0), int.Parse(C._timeText.text));
            Assert.False(HoopCore.share.IsBonusShow);
        }
        // Three board goals, one for each bonus kind, and the hit effect played once per board
        // goal.
        Assert.Equal(new[] { 3, 1, 1, 1 }, new[] { P.HoopGoals, P.hoopBonus[1], P.hoopBonus[3], P.hoopBonus[4] });
        Assert.Equal(3, hit.playCount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EnergyComboDoublesThePointsUntilItRunsDown()
    {
        Enter("FreeThrow");
        // The factor stays 1 while perfect shots fill the energy bar.
        while (!P.EnergyBonus)
        {
            Assert.Equal(1, P.ScoreFactor);
            Shoot(Perfect);
        }
        Assert.Equal("x2", Text("Canvas/HUD/EnergyBar/Factor"));
        Assert.Equal("energy_bar_full", Host.Find("Canvas/HUD/EnergyBar/Bar").GetComponent<Image>().sprite.name);
        int score = P.Score;
        Shoot(Perfect);
        // With the bar full a perfect shot scores 3 × 2 = 6, and the bonus runs out within 12
        // seconds.
        Assert.Equal(score + 6, P.Score);
        Assert.True(Host.RunUntil(() => !P.EnergyBonus, 12));
        Assert.Equal(1, P.ScoreFactor);
        Assert.Equal("x1", Text("Canvas/HUD/EnergyBar/Factor"));
    }

    [Fact]
    public void ExtraOfferByVideoThenByCashShortOfCashOpensTheShopAndRunningOutEndsTheGame()
    {
        Enter("NotMiss");
        // In NotMiss the first miss offers extra balls by video: 30 balls less the missed one is
        // 29, and using the offer adds 3 for 32.
        Shoot(TooLong);
        Assert.NotNull(Host.Find("Canvas/ExtraOffer/Use/Video"));
        Tap("Canvas/ExtraOffer/Use");
        Assert.Null(Host.Find("Canvas/ExtraOffer"));
        Assert.Equal("32", Text("Canvas/HUD/BallPanel/Ball"));
        Assert.True(Host.RunUntil(() => !C.IsTimeOut(), 4));

        // The second offer has no video and costs 5 cash; with too little cash the tap opens the
        // cash shop and the ball count stays 31.
        Shoot(TooLong);
        Assert.Null(Host.Find("Canvas/ExtraOffer/Use/Video"));
        Assert.Equal("5", Text("Canvas/ExtraOffer/Use/CostBg/Cost"));
        Tap("Canvas/ExtraOffer/Use");
        Assert.NotNull(Host.Find("Canvas/Shop/Panel_Cash"));
        Assert.Equal("31", Text("Canvas/HUD/BallPanel/Ball"));
        GlobalData.share.AddUserMoney(MoneyType.Cash, 7);
        Tap("Canvas/ExtraOffer/Use");
        // With 7 cash added, the offer is paid: 7 − 5 leaves 2 cash, and 31 + 3 gives 34 balls.
        Assert.Equal(2, GlobalData.share.GetUserMoney(MoneyType.Cash));
        Assert.Equal("34", Text("Canvas/HUD/BallPanel/Ball"));
        Assert.True(Host.RunUntil(() => !C.IsTimeOut(), 4));

        // When nothing is tapped, the third offer closes by itself and the game-over panel opens
        // within 6 seconds.
        Shoot(TooLong);
        Assert.NotNull(Host.Find("Canvas/ExtraOffer"));
        Assert.True(Host.RunUntil(() => Host.Find("Canvas/GameOver") != null, 6));
        Assert.Null(Host.Find("Canvas/ExtraOffer"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NotMissEndsAtAMissAndTheRecordIsKeptOnlyWhenBeaten()
    {
        Enter("NotMiss");
        Shoot(Perfect);
        Shoot(Perfect);
        int first = P.Score;
        Shoot(TooLong);
        // Three shots from 30 balls leave 27.
        Assert.Equal("27", Text("Canvas/HUD/BallPanel/Ball"));
        Assert.NotNull(Host.Find("Canvas/ExtraOffer"));
        Tap("Canvas/ExtraOffer/No");
        Host.Run(1);
        Assert.NotNull(Host.Find("Canvas/GameOver/HighScore"));
        Assert.Equal(first, GlobalData.share.GetSingleRecord(SingleType.NOT_MISS));
        int coins = GlobalData.share.GetUserMoney(MoneyType.Coin);

        // Replay restarts NotMiss with 30 balls; one perfect shot and a miss score less than the
        // first game, so the record stays and no high-score mark shows.
        Tap("Canvas/GameOver/Replay");
        Host.Run(0.1f);
        Assert.Null(Host.Find("Canvas/GameOver"));
        Assert.Equal("30", Text("Canvas/HUD/BallPanel/Ball"));
        Assert.True(Host.RunUntil(() => !C.IsTimeOut(), 4));
        Shoot(Perfect);
        Shoot(TooLong);
        Tap("Canvas/ExtraOffer/No");
        Host.Run(1);
        Assert.Null(Host.Find("Canvas/GameOver/HighScore"));
        Assert.Equal(first.ToString(), Text("Canvas/GameOver/Record"));
        Assert.Equal(first, GlobalData.share.GetSingleRecord(SingleType.NOT_MISS));
        // The coin rule is again Score / 2 plus 2 per clear goal.
        Assert.Equal(coins + P.Score / 2 + 2 * P.ClearGoals, GlobalData.share.GetUserMoney(MoneyType.Coin));
    }

    [Fact]
    public void PauseStopsTheClockUntilContinueAndReplayStartsTheRoundAgain()
    {
        Enter("TimeAttack");
        Tap("Canvas/HUD/Pause");
        // Pausing sets timeScale to 0 and plays one interstitial ad.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Object.FindObjectOfType<MyAdsManager>().interstitialsPlayed);
        string left = Text("Canvas/HUD/TimePanel/Time");
        // While paused, three seconds and a swipe change neither the clock nor the shot count.
        Host.Run(3);
        Shoot(Perfect);
        Assert.Equal(left, Text("Canvas/HUD/TimePanel/Time"));
        Assert.Equal(0, P.Shots);
        Tap("Canvas/Pause/Continue");
        Assert.Null(Host.Find("Canvas/Pause"));
        Host.Run(2);
        // After Continue, two seconds take 2 off the clock.
        Assert.Equal(int.Parse(left) - 2, int.Parse(Text("Canvas/HUD/TimePanel/Time")));
        Shoot(Perfect);
        // With no level, Replay restarts the round: the count-down, the clock full and running.
        Tap("Canvas/HUD/Pause");
        Tap("Canvas/Pause/Replay");
        Assert.Null(Host.Find("Canvas/LevelDetail(Clone)"));
        Assert.NotNull(Host.Find("Canvas/CountDown"));
        Assert.Equal("60", Text("Canvas/HUD/TimePanel/Time"));
        Assert.Equal(0, P.Score);
        Assert.True(Host.RunUntil(() => !C.IsTimeOut(), 4));
        // After the countdown, 2.1 seconds bring the clock from 60 down to 58.
        Host.Run(2.1f);
        Assert.Equal("58", Text("Canvas/HUD/TimePanel/Time"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFasterBallCarriesTheSameSwipeFurther()
    {
        Enter("FreeThrow");
        Program.Swipe(540, 300, 540, Normal);
        // The velocity is read straight after the swipe, before physics has changed it.
        float slow = Ball.GetComponent<Rigidbody>().velocity.z;
        // Choosing ball 2 and reloading the court gives the ball_fast material and a greater
        // forward velocity for the same swipe.
        GlobalData.share.UsingBall = 2;
        Load("S5");
        Assert.True(Host.RunUntil(() => GameController.share != null && C._player.shootor != null, 2));
        Host.Run(0.1f);
        Assert.True(Host.RunUntil(() => !C.IsTimeOut(), 5));
        Assert.Equal("ball_fast", Ball.GetComponent<Renderer>().material.name);
        Program.Swipe(540, 300, 540, Normal);
        Assert.True(Ball.GetComponent<Rigidbody>().velocity.z > slow + 0.02f);
    }
}
