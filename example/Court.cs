// The host's part: the game courts "S1".."S5".
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The order of calls matters. CourtPanels must come before ClassicCourt, which looks up
    /// CountDown and PlusScore. ClassicCourt must come before TournamentCourt, which looks up
    /// PausePanel and reads the classic controller.
    /// </summary>
    public static void Court(int n)
    {
        var canvas = Canvas().transform;
        // The ads object is created at the root, with MyAdsManager passed as a component type. The
        // court panels and the shop each receive it.
        var ads = Go("AdsManager", null, typeof(MyAdsManager));
        var menu = Go("MenuManager", canvas).AddComponent<PanelManager>();
        var creator = Go("ControllerCreator").AddComponent<ControllerCreator>();
        var ui = CourtPanels(canvas, menu, ads);
        Hoop();
        CourtCamera();
        // The player prefab is registered as a resource under "Prefabs/Player".
        Host.AddResource("Prefabs/Player", PlayerPrefab());
        // The guide controller and its player share one GameObject. Wire accepts the guide
        // controller, so it is a SingleModelController. Wire gives the player no score text or
        // energy bar.
        creator._newGuideController = Host.Prefab("NewGuideController", p => ui.Wire(p.AddComponent<NewGuideController>(), p.AddComponent<GamePlayer>()));
        creator._singleController = Host.Prefab("SingleController", p =>
        {
            // All six mode controllers share this one GamePlayer, which is the one that gets the
            // HUD score label and energy bar.
            var player = p.AddComponent<GamePlayer>();
            player._scoreText = ui.score;
            player._energyBar = ui.energy;
            var select = p.AddComponent<ModelSelectController>();
            // Challenge gets 10 balls and no time limit. Arcade gets 15 balls, NotMiss 30 balls,
            // and FreeThrow 10 balls.
            select._challengeController = ui.Mode(p, "Challenge", player, GameModel.None, 0, 10);
            select._arcadeController = ui.Mode(p, "Arcade", player, GameModel.None, 0, 15);
            // Time attack uses GameModel.TIME with 60 seconds and 0 balls. Three-point is also
            // TIME with 60 seconds, at a shot distance of 6.75.
            select._timeattackController = ui.Mode(p, "TimeAttack", player, GameModel.TIME, 60, 0);
            select._notmissController = ui.Mode(p, "NotMiss", player, GameModel.None, 0, 30);
            // Mode has no parameter for ending on a miss, so it is set afterwards on the component
            // Mode added.
            select._notmissController.GetComponent<SingleModeController>()._endOnMiss = true;
            // FreeThrow shoots from a distance of 4.2 and is the only mode with a fixed spot.
            select._freethrowController = ui.Mode(p, "FreeThrow", player, GameModel.None, 0, 10, 4.2f, true);
            select._3PointController = ui.Mode(p, "ThreePoint", player, GameModel.TIME, 60, 0, 6.75f);
        });
        ClassicCourt(canvas, menu, creator);
        TournamentCourt(canvas, menu, creator);
        Shop(canvas, ads);
    }

    /// <summary>The court's panels a single-player controller is wired to.</summary>
    public class CourtUI
    {
        public PanelManager menu;
        /// <summary>
        /// Panel returns an Animator, so each panel is held by its Animator.
        /// </summary>
        public Animator hud, extra, gameOver, pause, missionDisplay, missionSucceed, missionFailed;
        public Text countDown, time, ball, score;
        public PlusScoreText plusScore;
        public EnergyBar energy;
        public GameObject bonusActiveTip, bonusGetTip;
        public LevelTargetPanel levelTarget;
        public GameObject levelDetail;

        /// <summary>
        /// Wire copies the shared panel, text and tip references into one controller. It sets
        /// nothing on the player itself.
        /// </summary>
        public void Wire(SingleModelController c, GamePlayer player)
        {
            c._player = player;
            c._menuManager = menu;
            c._mainMenu = hud;
            c._extraMenu = extra;
            c._gameOverMenu = gameOver;
            c._pauseMenu = pause;
            c._missionDisplay = missionDisplay;
            c._missionSucceed = missionSucceed;
            c._missionFailed = missionFailed;
            c._countDownText = countDown;
            c._timeText = time;
            c._ballText = ball;
            c._plusScoreText = plusScore;
            c._bonusActiveTip = bonusActiveTip;
            c._bonusGetTip = bonusGetTip;
            c._levelTargetPanel = levelTarget;
            c._levelStartPanelPrefab = levelDetail;
        }

        /// <summary>One mode's controller under the single controller, off until chosen.</summary>
        public GameObject Mode(GameObject parent, string name, GamePlayer player, GameModel model, int seconds, int balls, float distance = 0, bool fixedSpot = false)
        {
            var go = Go(name, parent.transform);
            // The child is deactivated before the controller is added. Unity then delays the
            // component's Awake and OnEnable until the child is activated.
            go.SetActive(false);
            var c = go.AddComponent<SingleModeController>();
            Wire(c, player);
            c._gameModel = model;
            c._gameTime = seconds;
            c._ballCount = balls;
            // The distance defaults to 0 and fixedSpot to false, so modes that don't pass them
            // keep those values.
            c._shootDistance = distance;
            c._fixedSpot = fixedSpot;
            return go;
        }
    }

    /// <summary>HUD, count-down, plus-score pop-up, extra offer, game over, pause and the level and mission panels.</summary>
    static CourtUI CourtPanels(Transform canvas, PanelManager menu, GameObject ads)
    {
        // The level detail prefab is built once here and shared by every controller that Wire
        // touches.
        var ui = new CourtUI { menu = menu, levelDetail = LevelDetailPrefab() };
        ui.hud = Panel(canvas, "HUD");
        var hud = ui.hud.gameObject.AddComponent<SingleMainMenu>();
        var h = hud.transform;
        // The time, ball and target panels all start hidden.
        hud._timePanel = Go("TimePanel", h);
        hud._timePanel.SetActive(false);
        ui.time = Label(hud._timePanel.transform, "Time");
        hud._ballPanel = Go("BallPanel", h);
        hud._ballPanel.SetActive(false);
        ui.ball = Label(hud._ballPanel.transform, "Ball");
        hud._targetPanel = Go("TargetPanel", h);
        hud._targetPanel.SetActive(false);
        hud._playerName = Label(h, "PlayerName");
        ui.score = Label(h, "Score");
        ui.energy = Go("EnergyBar", h).AddComponent<EnergyBar>();
        ui.energy._bar = Picture(ui.energy.transform, "Bar", "energy_bar");
        ui.energy._barBg = Picture(ui.energy.transform, "BarBg", "energy_bg");
        // The energy factor label starts at "x1".
        ui.energy._text = Label(ui.energy.transform, "Factor", "x1");
        // The bar and background each have a normal sprite and a "_full" sprite. The text colours
        // are white and yellow.
        ui.energy._barSprites = new[] { new Sprite("energy_bar"), new Sprite("energy_bar_full") };
        ui.energy._bgSprites = new[] { new Sprite("energy_bg"), new Sprite("energy_bg_full") };
        ui.energy._textColors = new[] { Color.white, Color.yellow };
        ui.bonusActiveTip = Tip(h, "BonusActiveTip");
        ui.bonusGetTip = Tip(h, "BonusGetTip");
        ui.levelTarget = Go("LevelTargetPanel", h).AddComponent<LevelTargetPanel>();
        // The level target panel starts hidden. Its three labels are Name, Desc and Target.
        ui.levelTarget.gameObject.SetActive(false);
        ui.levelTarget.levelNameText = Label(ui.levelTarget.transform, "Name");
        ui.levelTarget.levelTargetDesText = Label(ui.levelTarget.transform, "Desc");
        ui.levelTarget.levelTargetText = Label(ui.levelTarget.transform, "Target");

        // The countdown label is parented straight to the canvas and starts hidden. ClassicCourt
        // finds it again by the name "CountDown".
        ui.countDown = Label(canvas, "CountDown");
        ui.countDown.gameObject.SetActive(false);
        // The pop-up's animation fires "AnimationComplete" at 0.8 on its timeline.
        ui.plusScore = Panel(canvas, "PlusScore", false, PanelController("plus_score").Event(0.8f, "AnimationComplete")).gameObject.AddComponent<PlusScoreText>();
        ui.plusScore._scoreText = Label(ui.plusScore.transform, "Score");
        ui.plusScore._descText = Label(ui.plusScore.transform, "Desc");
        // Both colour fields point to the same three-element array. Changing an element through
        // either field changes it for both.
        ui.plusScore._colors = ui.plusScore._descColors = new[] { Color.white, Color.yellow, Color.green };

        ui.extra = Panel(canvas, "ExtraOffer");
        var extra = ui.extra.gameObject.AddComponent<SingleExtraUIManager>();
        var e = extra.transform;
        extra.adsObject = ads;
        extra._titleText = Label(e, "Title");
        extra._extraText = Label(e, "Extra");
        extra._extraImage = Picture(e, "ExtraImage");
        extra._sprites = new[] { new Sprite("extra_time"), new Sprite("extra_ball") };
        extra._progressImage = Picture(e, "Progress", "progress");
        // The Use button carries the video icon, its label and a cash cost background. The cost
        // text is a child of that background.
        var use = Btn(e, "Use", extra, "Use").transform;
        extra._videoImage = Picture(use, "Video", "video");
        extra._useText = Label(use, "UseText", "Use");
        extra._costBg = Picture(use, "CostBg", "cash");
        extra._costText = Label(extra._costBg.transform, "Cost");
        Btn(e, "No", extra, "NoUse");
        // The offer grants 10 extra time or 3 extra balls, stays up for 5 and costs 5. The code
        // gives these no units.
        extra._extraTime = 10;
        extra._extraBall = 3;
        extra._stayTime = 5;
        extra._extraCost = 5;

        // The game-over animation fires "MoveEnd" at 0.5.
        ui.gameOver = Panel(canvas, "GameOver", false, PanelController("game_over").Event(0.5f, "MoveEnd"));
        var over = ui.gameOver.gameObject.AddComponent<SingleGameOverUIManager>();
        // The game-over panel and the pause panel each get their own set of eight info labels.
        over._infoTexts = InfoTexts(over.transform);
        over._highScoreTag = Picture(over.transform, "HighScore", "high_score");
        over._rewardText = Label(over.transform, "Reward");
        Btn(over.transform, "Replay", over, "Replay");
        Btn(over.transform, "Home", over, "Home");

        ui.pause = Panel(canvas, "Pause");
        var pause = ui.pause.gameObject.AddComponent<SinglePauseUIManager>();
        pause.adsObject = ads;
        pause._panelManager = menu;
        pause._infoTexts = InfoTexts(pause.transform);
        Btn(pause.transform, "Home", pause, "Home");
        Btn(pause.transform, "Replay", pause, "Replay");
        // Continue calls the pause component's Continue, then closes the pause panel as a sub
        // panel.
        Btn(pause.transform, "Continue", pause, "Continue").onClick.AddPersistentListener(menu, "CloseSubPanel", ui.pause);
        Btn(h, "Pause", menu, "OpenSubPanel", ui.pause);

        ui.missionDisplay = Panel(canvas, "MissionDisplay");
        var display = ui.missionDisplay.gameObject.AddComponent<MissionDisplay>();
        display._descText = Label(display.transform, "Desc");
        display._rewardText = Label(display.transform, "Reward");
        display._rewardImage = Picture(display.transform, "RewardImage");
        // Each mission panel gets its own reward sprite array from a separate RewardSprites call.
        display._rewardSprite = RewardSprites();
        Btn(display.transform, "Play", display, "Play");

        ui.missionSucceed = Panel(canvas, "MissionSucceed");
        var succeed = ui.missionSucceed.gameObject.AddComponent<MissionSucceed>();
        succeed.adsObject = ads;
        succeed._descText = Label(succeed.transform, "Desc");
        succeed._rewardText = Label(succeed.transform, "Reward");
        succeed._rewardImage = Picture(succeed.transform, "RewardImage");
        succeed._rewardSprite = RewardSprites();
        // The success panel gets its own hidden rate dialog, created on the canvas.
        succeed.rateDialog = RateDialog(canvas).gameObject;
        Btn(succeed.transform, "Next", succeed, "Next");
        Btn(succeed.transform, "Menu", succeed, "GoMenu");

        ui.missionFailed = Panel(canvas, "MissionFailed");
        var failed = ui.missionFailed.gameObject.AddComponent<MissionFailed>();
        failed._panelManager = menu;
        failed._descText = Label(failed.transform, "Desc");
        failed._rewardText = Label(failed.transform, "Reward");
        failed._rewardImage = Picture(failed.transform, "RewardImage");
        failed._rewardSprite = RewardSprites();
        Btn(failed.transform, "Home", failed, "Home");
        Btn(failed.transform, "Retry", failed, "Retry");
        Btn(failed.transform, "Skip", failed, "Skip");
        return ui;
    }

    /// <summary>
    /// The array always has the coin sprite at index 0 and the cash sprite at index 1. A new array
    /// is made on every call.
    /// </summary>
    static Sprite[] RewardSprites() { return new[] { new Sprite("coin"), new Sprite("cash") }; }

    /// <summary>Score, record, shots, goals, perfects, accuracy, score, max combos.</summary>
    static Text[] InfoTexts(Transform parent)
    {
        // The label order fixes each index. For example, index 0 is "Score" and index 7 is
        // "MaxCombos".
        string[] names = { "Score", "Record", "Shots", "Goals", "Perfects", "Accuracy", "Total", "MaxCombos" };
        var texts = new Text[names.Length];
        for (int i = 0; i < names.Length; i++) texts[i] = Label(parent, names[i]);
        return texts;
    }

    /// <summary>A tip that hides itself when its animation ends.</summary>
    static GameObject Tip(Transform parent, string name)
    {
        // The tip's animation calls "Hide" at 1. Its image takes a sprite with the same name as
        // the tip.
        var tip = Panel(parent, name, false, PanelController(name).Event(1f, "Hide")).gameObject;
        tip.AddComponent<AnimateComplete>();
        Picture(tip.transform, "Image", name);
        return tip;
    }

    /// <summary>The hoop: its "Ring" 3.05 above the floor, the player's point under it, bonus art and effects.</summary>
    static void Hoop()
    {
        var hoop = Go("HoopCore").AddComponent<HoopCore>();
        Go("Ring", hoop.transform).transform.localPosition = new Vector3(0, 3.05f, 0);
        hoop._playerTargetPos = Go("PlayerPoint", hoop.transform).transform;
        // There are five equal weights summing to 100, the same count as the five bonus sprites
        // below.
        hoop._probs = new[] { 20, 20, 20, 20, 20 };
        hoop._hoopEdge = Picture(hoop.transform, "HoopEdge", "hoop_edge");
        // The hoop edge has three colours, and there are three goal effects, GoalEffect0 to
        // GoalEffect2.
        hoop._edgeColors = new[] { Color.green, Color.yellow, Color.red };
        hoop._bonusImage = Picture(hoop.transform, "Bonus");
        hoop._bonusSprites = new[] { new Sprite("bonus_2p"), new Sprite("bonus_4p"), new Sprite("bonus_6p"), new Sprite("bonus_ball"), new Sprite("bonus_time") };
        hoop._goalEffects = new ParticleSystem[3];
        for (int i = 0; i < 3; i++) hoop._goalEffects[i] = Go("GoalEffect" + i, hoop.transform).AddComponent<ParticleSystem>();
        hoop._hitEffect = Go("HitEffect", hoop.transform).AddComponent<ParticleSystem>();
    }

    static void CourtCamera()
    {
        var cam = Go("Main Camera", null, typeof(Camera));
        // The "MainCamera" tag lets Unity's Camera.main return this camera.
        cam.tag = "MainCamera";
        var core = cam.AddComponent<MainCameraCore>();
        // The curve eases from (0, 0) to (1.2, 0.7), while the move path rises linearly from 0 to
        // 1.
        core._curve = AnimationCurve.EaseInOut(0, 0, 1.2f, 0.7f);
        core._movePath = AnimationCurve.Linear(0, 0, 1, 1);
        core._moveSpeed = 3;
    }

    /// <summary>"Prefabs/Player": the shooter with its ball and the camera's look target over the hoop.</summary>
    static GameObject PlayerPrefab()
    {
        return Host.Prefab("Player", p =>
        {
            var shoot = p.AddComponent<ShootTest>();
            shoot._forceFactor = 2;
            // The camera sits 2.3 above and 2.5 behind the player. Its default look target is a
            // child 3 above the player's origin.
            shoot._cameraDeltaPos = new Vector3(0, 2.3f, -2.5f);
            shoot._cameraDefaultLook = Go("CameraLook", p.transform).transform;
            shoot._cameraDefaultLook.localPosition = new Vector3(0, 3, 0);
            var ball = Go("Ball", p.transform, typeof(Rigidbody), typeof(MeshRenderer));
            // The ball's Rigidbody is kinematic, so gravity and forces don't move it while the
            // flag is set.
            ball.GetComponent<Rigidbody>().isKinematic = true;
        });
    }
}
