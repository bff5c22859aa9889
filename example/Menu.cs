// The host's part: the "Menu" scene (main menu, its panels, money bar, shop, dialogs), the
// "Loading" scene and the "Level" scene's reward center.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Menu()
    {
        var canvas = Canvas().transform;
        var ads = Go("AdsManager", null, typeof(MyAdsManager));
        var menu = Go("MenuManager", canvas).AddComponent<PanelManager>();
        var core = Go("MenuSceneCore").AddComponent<MenuSceneCore>();
        core._menuManager = menu;
        // The main panel is made first, and its transform parents every entry button the panel
        // builders add.
        core._mainMenu = Panel(canvas, "Panel_Main", false, PanelController("MenuPanel"));
        var main = core._mainMenu.transform;
        // Journey is made with no persistent target. Its only action is the runtime listener on
        // the next line.
        var journey = Btn(main, "Journey", null, null);
        journey.onClick.AddListener(() => GameSceneManager.share.GotoLevelScene(-1, -1));
        SinglePlayerPanel(canvas, menu, core, main);
        MissionsPanel(canvas, menu, core, main);
        ClassicPanels(canvas, menu, core, main);
        ChampionshipPanels(canvas, menu, core, main);
        MoneyBar(canvas);
        var shop = Shop(canvas, ads);
        // The Shop button first activates the shop's GameObject, then calls the shop's OpenPanel
        // with 0.
        Btn(main, "Shop", shop.gameObject, "SetActive", true).onClick.AddPersistentListener(shop, "OpenPanel", 0);
        Dialogs(canvas, main);
    }

    /// <summary>The rate dialog, whose Rate thanks in a message, and Exit's confirmation: each message
    /// and confirmation is made anew from its prefab, as each removes itself after use.</summary>
    static void Dialogs(Transform canvas, Transform main)
    {
        var rate = RateDialog(canvas);
        Btn(main, "RateUs", rate.gameObject, "SetActive", true);
        // The message box starts at a local y of -1200 inside its prefab.
        var message = Host.Prefab("MessageDialog", p =>
        {
            var m = p.AddComponent<MessageDialog>();
            m.dialog = Picture(p.transform, "Dialog", "message_box");
            m.dialog.transform.localPosition = new Vector3(0, -1200, 0);
            m.message = Label(m.dialog.transform, "Message");
        }).GetComponent<MessageDialog>();
        // The Rate button keeps its persistent RateBtnCallback. This runtime listener adds a new
        // message on the canvas for every click.
        rate.transform.Find("Rate").GetComponent<Button>().onClick.AddListener(() =>
            Object.Instantiate(message, canvas).SetContent("Thanks for rating!"));

        var confirm = Host.Prefab("ConfirmDialog", p =>
        {
            var d = p.AddComponent<ConfirmDialog>();
            d._content = Label(p.transform, "Content");
            Btn(p.transform, "Confirm", d, "ConfirmCallback");
            Btn(p.transform, "Cancel", d, "CancelCallBack");
        }).GetComponent<ConfirmDialog>();
        // Each click on Exit makes a new confirmation. Only its confirm listener calls ExitGame.
        Btn(main, "Exit", null, null).onClick.AddListener(() =>
        {
            var dialog = Object.Instantiate(confirm, canvas);
            dialog.SetContent("Quit the game?");
            dialog.AddConfirmListener(go => GameSDKManager.share.ExitGame());
        });
    }

    /// <summary>The rate dialog, hidden: Rate and Close.</summary>
    public static RateDialog RateDialog(Transform canvas)
    {
        // RateDialog is public because CourtPanels also builds one for the mission success panel.
        var rate = Go("RateDialog", canvas).AddComponent<RateDialog>();
        rate.gameObject.SetActive(false);
        Label(rate.transform, "Text", "Enjoying the game? Rate us!");
        Btn(rate.transform, "Rate", rate, "RateBtnCallback");
        Btn(rate.transform, "Close", rate, "CloseBtnCallback");
        return rate;
    }

    public static void Loading()
    {
        var canvas = Canvas().transform;
        // The progress label is a sibling of the LoadingScene object on the canvas, not its child.
        Go("LoadingScene", canvas).AddComponent<LoadingScene>().processText = Label(canvas, "Progress");
    }

    /// <summary>The "Level" scene: the journey map and its reward center.</summary>
    public static void Level()
    {
        var canvas = Canvas().transform;
        var ads = Go("AdsManager", null, typeof(MyAdsManager));
        var menu = Go("MenuManager", canvas).AddComponent<PanelManager>();
        RewardCenterPanel(canvas, menu, ads);
        MoneyBar(canvas);
        Shop(canvas, ads);
        JourneyPanels(canvas, menu, ads);
    }

    /// <summary>The reward center (a coin and a cash video, each with its cooldown), its entry and core.</summary>
    static void RewardCenterPanel(Transform canvas, PanelManager menu, GameObject ads)
    {
        var panel = Panel(canvas, "RewardCenter");
        var center = panel.gameObject.AddComponent<RewardCenter>();
        var t = center.transform;
        center.adsObject = ads;
        // A time reward gives 100 and a video reward gives 5.
        center._timeReward = 100;
        center._videoReward = 5;
        center._hasVideoSprite = new[] { new Sprite("coin_video"), new Sprite("cash_video") };
        center._noVideoSprite = new Sprite("no_video");
        // The two mask slots are filled by VideoButton through out parameters: index 0 for coins
        // and index 1 for cash.
        center._masks = new GameObject[2];
        center._timeRewardButton = VideoButton(t, "CoinVideo", center, "TimeRewardButtonCallback", out center._timeRewardText, out center._freeCoinCD, out center._masks[0]);
        center._videoButton = VideoButton(t, "CashVideo", center, "VideoRewardButtonCallback", out center._videoRewardText, out center._videoCD, out center._masks[1]);
        Btn(t, "Close", center, "CloseDialog");
        center._coinPrefab = Icon("Coin", "coin");
        center._cashPrefab = Icon("CashIcon", "cash");

        // The reward core shares the same two CDManagers with the panel, and caps coin videos at 3
        // and cash videos at 2.
        var core = Go("RewardCore").AddComponent<RewardCore>();
        core.coinCD = center._freeCoinCD;
        core.cashCD = center._videoCD;
        core.coinVideoMaxTimes = 3;
        core.cashVideoMaxTimes = 2;
        // The entry button lives on the canvas and shows the reward panel by activating it.
        var entry = Btn(canvas, "RewardEntry", panel.gameObject, "SetActive", true);
        entry.image.sprite = new Sprite("reward_center");
        core.rewardEntry = entry.gameObject;

        // The level scene keeps the panel manager and the reward panel.
        var scene = Go("LevelScene").AddComponent<LevelScene>();
        scene.panelMgr = menu;
        scene.rewardCenter = panel;
    }

    /// <summary>
    /// The button calls the given method on the center. It returns its amount label, its video mark
    /// and a CDManager with a cooldown of 30 that points back at the button.
    /// </summary>
    static Button VideoButton(Transform parent, string name, RewardCenter center, string method, out Text amount, out CDManager cd, out GameObject mask)
    {
        var b = Btn(parent, name, center, method);
        amount = Label(b.transform, "Amount");
        mask = Picture(b.transform, "VideoMark", "video_mark").gameObject;
        cd = b.gameObject.AddComponent<CDManager>();
        cd._button = b;
        cd._timeText = Label(b.transform, "CD");
        cd._cdTime = 30;
        return b;
    }
}
