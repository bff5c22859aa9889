// The host's part: the classic cards of the menu and the classic match in the courts.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>"Panel_Classic" (the five cards in a page view), opened from the main panel, and "Classic_Match".</summary>
    static void ClassicPanels(Transform canvas, PanelManager menu, MenuSceneCore core, Transform main)
    {
        var panel = Panel(canvas, "Panel_Classic");
        // The page manager gets a PageView child and a page prefab (defPage). It is given no page
        // objects in the scene.
        var pages = panel.gameObject.AddComponent<ClassicScenePageManager>();
        pages.pageView = Go("PageView", panel.transform).AddComponent<PageView>();
        pages.defPage = Host.Prefab("ScenePage", p =>
        {
            var page = p.AddComponent<ScenePage>();
            // The parenthesised assignment stores the child GameObject on the page and yields its
            // transform for parenting the front-side widgets.
            var front = (page._frontSide = Go("Front", p.transform)).transform;
            var back = (page._backSide = Go("Back", p.transform)).transform;
            // The back side starts hidden. The Info button on the front calls TurnToBack.
            page._backSide.SetActive(false);
            page._titleImage = Picture(front, "Title");
            page._frontImage = Picture(front, "Image");
            // The prize icon and the fee icon both use the "coin" sprite.
            page._moneyImage1 = Picture(front, "PrizeIcon", "coin");
            page._moneyCountText = Label(front, "Prize");
            page._moneyImage2 = Picture(front, "FeeIcon", "coin");
            page._payText = Label(front, "Fee");
            page._onlineText = Label(front, "Online");
            Btn(front, "Info", page, "TurnToBack");
            page._backImage = Picture(back, "Image");
            page._backDescText = Label(back, "Desc");
            page._backPrizeText = Label(back, "Prize");
            // Each sprite set holds five entries from Sprites, for example "classic_title0" to
            // "classic_title4".
            page._titleSprites = Sprites("classic_title");
            page._frontSprites = Sprites("classic_front");
            page._backSprites = Sprites("classic_back");
        });
        Btn(panel.transform, "Return", menu, "OpenPanel", core._mainMenu);
        Btn(main, "Classic", menu, "OpenPanel", panel);
        // The core keeps the classic card panel as its classic select menu.
        core._classicSelectMenu = panel;

        var match = Panel(canvas, "Classic_Match").gameObject.AddComponent<ClassicMatchPanel>();
        Label(match.transform, "Searching", "Searching for an opponent...");
    }

    /// <summary>
    /// Sprites builds a fresh array of exactly five sprites, named by appending 0 to 4. For
    /// example, Sprites("classic_front") gives "classic_front0" to "classic_front4".
    /// </summary>
    static Sprite[] Sprites(string name)
    {
        var sprites = new Sprite[5];
        for (int i = 0; i < 5; i++) sprites[i] = new Sprite(name + i);
        return sprites;
    }

    /// <summary>The classic controller, its HUD (time, both scores, pause), the pause panel and ClassicOverPanel.</summary>
    static void ClassicCourt(Transform canvas, PanelManager menu, ControllerCreator creator)
    {
        // These HUD labels and tips are later handed to the classic controller. TournamentCourt
        // then copies them from it.
        var hud = Panel(canvas, "ClassicHUD");
        var h = hud.transform;
        var time = Label(h, "Time");
        var score = Label(h, "Score");
        var competitorScore = Label(h, "CompetitorScore");
        var activeTip = Tip(h, "BonusActiveTip");
        var getTip = Tip(h, "BonusGetTip");

        var pause = Panel(canvas, "PausePanel");
        var pausePanel = pause.gameObject.AddComponent<PausePanel>();
        Label(pause.transform, "Title", "Paused");
        // Resume has two persistent listeners: PausePanel.Resume, then closing the pause panel as
        // a sub panel.
        Btn(pause.transform, "Resume", pausePanel, "Resume").onClick.AddPersistentListener(menu, "CloseSubPanel", pause);
        Btn(pause.transform, "Quit", pausePanel, "Quit");
        // The HUD's Pause button opens the pause panel as a sub panel instead of switching the
        // main panel.
        Btn(h, "Pause", menu, "OpenSubPanel", pause);

        var over = Panel(canvas, "ClassicOver");
        var panel = over.gameObject.AddComponent<ClassicOverPanel>();
        var o = over.transform;
        panel._titleImage = Picture(o, "Title");
        panel._victorySprite = new Sprite("victory");
        panel._defeatSprite = new Sprite("defeat");
        // The cup sprite has a winning variant and a losing variant, alongside the victory and
        // defeat title sprites.
        panel._winCupSprite = new Sprite("cup_win");
        panel._defeatCupSprite = new Sprite("cup_defeat");
        panel._prizeText = Label(o, "Prize");
        panel._prizeEffect = Go("PrizeEffect", o).AddComponent<ParticleSystem>();
        panel._player = OverSide(o, "Player");
        panel._competitor = OverSide(o, "Competitor");
        // The win colour is plain yellow.
        panel._winColor = Color.yellow;
        Btn(o, "Back", panel, "BackToMainMenu");
        Btn(o, "Replay", panel, "Replay");

        // The prefab's builder wires the controller to the HUD labels, so its score texts are the
        // same Text objects shown on the HUD.
        creator._classicController = Host.Prefab("ClassicController", p =>
        {
            var c = p.AddComponent<ClassicModelController>();
            c._player = Go("Player", p.transform).AddComponent<GamePlayer>();
            c._player._scoreText = score;
            c._competitor = Go("Competitor", p.transform).AddComponent<GamePlayer>();
            c._competitor._scoreText = competitorScore;
            c._menuManager = menu;
            c._mainMenu = hud;
            c._overPanel = over;
            c._timeText = time;
            // CountDown and PlusScore are found by name on the canvas, and CourtPanels creates
            // both. If either is missing when this builder runs, Find returns null and
            // GetComponent throws.
            c._countDownText = canvas.Find("CountDown").GetComponent<Text>();
            c._plusScoreText = canvas.Find("PlusScore").GetComponent<PlusScoreText>();
            c._bonusActiveTip = activeTip;
            c._bonusGetTip = getTip;
        });
    }

    /// <summary>One side of the result: fee, score, cup, win tag and rect, effects.</summary>
    static OverInfo OverSide(Transform parent, string name)
    {
        // Unlike CSSide, this side has one cup image with no sprite. Its win tag and rect also
        // stay visible.
        var info = Go(name, parent).AddComponent<OverInfo>();
        var t = info.transform;
        info._feeText = Label(t, "Fee");
        info._scoreText = Label(t, "Score");
        info._cupImage = Picture(t, "Cup");
        info._winTag = Picture(t, "WinTag", "win_tag");
        info._winRect = Picture(t, "WinRect", "win_rect");
        info._particle = Go("Particle", t).AddComponent<ParticleSystem>();
        info._goldEffect = Go("GoldEffect", t).AddComponent<ParticleSystem>();
        return info;
    }
}
