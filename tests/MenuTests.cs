/*
 * Tests the screens around play: the start screen's links and exit, the loading scene's progress,
 * the main menu and PanelManager's panel switching, the money bar and shop, the reward center's
 * daily video caps, the rate, confirm and message dialogs, energy regeneration and the music and
 * sound switches. ToJourney boots and asks GameSceneManager for the level scene with -1, -1, which
 * opens the menu with the reward center. Energy time is moved by rewriting the Energy_Time pref,
 * and Host.Reset(false) restarts while keeping saved prefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Start screen, loading, main menu and panels, money bar and shop, reward center, dialogs,
// energy and the music and sound switches, through the example's scenes.
public class MenuTests : GameTest
{
    static MyAdsManager Ads { get { return Get<MyAdsManager>("AdsManager"); } }

    /// <summary>A returning player's Play: from the start screen to the main menu.</summary>
    static void ToJourney()
    {
        Boot();
        GameSceneManager.share.GotoLevelScene(-1, -1);
        Host.Run(0.1f);
    }

    // Energy's countdown as if started seconds ago.
    static void EnergyTimeAgo(double seconds)
    {
        // Energy_Time holds the UTC ticks of the countdown's start; moving it back makes that many
        // seconds seem passed.
        PlayerPrefs.SetString("Energy_Time", DateTime.UtcNow.AddSeconds(-seconds).Ticks.ToString());
    }

    [Fact]
    public void StartScreenButtonsOpenStorePagesAndEscapeExits()
    {
        Boot();
        // Boot shows the cross promotion once and loads the banner without showing it.
        Assert.Equal(1, Get<CrossPromotion>("CrossPromotion").timesShown);
        Assert.Equal(1, Ads.bannerLoads);
        Assert.False(Ads.bannerShown);
        // Entering Start logs the new-player enter event.
        Assert.Contains("newplayer,enter,1,1", GameSDKManager.share.events);
        Tap("Canvas/RateUs");
        Tap("Canvas/MoreGames");
        Tap("Canvas/More");
        // RateUs opens the app's store page, MoreGames and More both open the same developer page,
        // and only the first two log analytics.
        Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.example.basketball",
            "https://play.google.com/store/apps/developer?id=DorriTor", "https://play.google.com/store/apps/developer?id=DorriTor" }, Host.OpenedUrls);
        Assert.Equal(new[] { "rate rate=from_button", "more_games more_games=from_button" }, Host.AnalyticsEvents);
        // Escape on the start screen quits.
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1, Host.QuitCount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NewPlayersPlayLoadsTheTutorialCourtCountingToFullPercent()
    {
        Boot();
        var ads = Ads;
        Tap("Canvas/Play");
        // A new player's Play shows an interstitial and enters tutorial mode, going through
        // Loading toward S2.
        Assert.Equal(1, ads.interstitialsPlayed);
        Assert.Equal(ControllerMode.NewGuide, GameManager.share.playMode);
        Assert.Contains("newplayer,play,1,1", GameSDKManager.share.events);
        Assert.Equal("Loading", Host.ActiveScene);
        Assert.Equal("S2", GameSceneManager.share.NextScene);
        var shown = new List<string>();
        Assert.True(Host.RunUntil(() =>
        {
            // Progress text is sampled each frame while Loading is active.
            if (Host.ActiveScene == "Loading") shown.Add(Text("Canvas/Progress"));
            return Host.ActiveScene == "S2";
        }, 5));
        // The frame that shows 100% activates the scene.
        Assert.Equal(Enumerable.Range(0, 100).Select(i => i + "%"), shown.Distinct());
        // The tutorial court plays the in-game music.
        Assert.Equal("music_in_game", GameBMGController.share._audioSource.clip.name);
    }

    [Fact]
    public void ReturningPlayersPlayOpensTheMainMenuWithMenuMusic()
    {
        ToMenu();
        Assert.True(Host.Find("Canvas/Panel_Main") != null);
        // Journey is the menu's first selected button.
        Assert.Equal("Journey", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
        Assert.Equal("music_out_game", GameBMGController.share._audioSource.clip.name);
        // Any menu type MenuSceneCore does not list opens the main panel too.
        MainMenuManager.share.currentMenu = (MenuType)9;
        Load("Menu");
        Assert.True(Host.Find("Canvas/Panel_Main") != null);
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1, Host.QuitCount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PanelsCloseOnceClosedIsReachedOrAtOnceWithoutController()
    {
        ToMenu();
        var menu = Get<PanelManager>("Canvas/MenuManager");
        var main = Get<Animator>("Canvas/Panel_Main");
        // A panel built by the test, with one button B, placed first among the Canvas children.
        var other = Scenes.Panel(Host.Find("Canvas").transform, "Other");
        Scenes.Btn(other.transform, "B", null, null);
        other.transform.SetAsFirstSibling();
        Host.Run(0.1f);
        // OpenPanel selects the panel's first button and moves it to the last sibling, drawn on
        // top.
        menu.OpenPanel(other);
        Assert.Equal("B", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
        Assert.Equal(other.transform.parent.childCount - 1, other.transform.GetSiblingIndex());
        Host.Frame();
        // Main stays active for a frame, then goes inactive once its animator reaches Closed.
        Assert.True(main.gameObject.activeSelf);
        Host.Run(0.1f);
        Assert.False(main.gameObject.activeSelf);
        // Reopened before its "Closed" state, the main panel stays open; Other (no controller)
        // closes at once.
        menu.OpenPanel(main);
        // Other has no Animator, so it is deactivated at once.
        Assert.False(other.gameObject.activeSelf);
        Host.Run(0.1f);
        menu.OpenPanel(other);
        Host.Frame();
        // Reopening main a frame after it began closing keeps it active half a second later.
        menu.OpenPanel(main);
        Host.Run(0.5f);
        Assert.True(main.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OpenSubPanelLeavesAnAlreadyActivePanelAlone()
    {
        ToJourney();
        var menu = Get<PanelManager>("Canvas/MenuManager");
        var center = Host.Find("Canvas/RewardCenter");
        var active = Scenes.Panel(Host.Find("Canvas").transform, "Active", true);
        // Already active: nothing changes and the reward center stays open.
        menu.OpenSubPanel(active);
        Assert.True(center.activeSelf);
        active.gameObject.SetActive(false);
        // Inactive: it opens and the reward center closes.
        menu.OpenSubPanel(active);
        Assert.True(active.gameObject.activeSelf);
        Assert.False(center.activeSelf);
    }

    [Fact]
    public void MoneyBarShowsMoneyAndEnergyAndOpensTheShopTabs()
    {
        ToMenu();
        GlobalData.share.AddUserMoney(MoneyType.Coin, 12345);
        Host.Frame();
        // Coins are shown with thousands separators.
        Assert.Equal("12,345", Text("Canvas/MoneyBar/Coin"));
        Assert.Equal("0", Text("Canvas/MoneyBar/Cash"));
        Assert.Equal("5/5", Text("Canvas/MoneyBar/Energy"));
        // No energy countdown while energy is full.
        Assert.Null(Host.Find("Canvas/MoneyBar/EnergyCD"));
        foreach (var (button, tab) in new[] { ("AddCoin", "Panel_Gold"), ("AddCash", "Panel_Cash"), ("AddEnergy", "Panel_Energy") })
        {
            Tap("Canvas/MoneyBar/" + button);
            Assert.True(Host.Find("Canvas/Shop/" + tab) != null, tab);
        }
        Tap("Canvas/MoneyBar/AddCoin");
        // The first gold product is a watched video that adds 50%.
        Assert.Equal("+50%", Text("Canvas/Shop/Panel_Gold/CoinStore/PurchaseItem(Clone)/Add"));
        Assert.Equal("Watch Video", Text("Canvas/Shop/Panel_Gold/CoinStore/PurchaseItem(Clone)/Price"));
        Tap("Canvas/Shop/Panel_Gold/CoinStore/PurchaseItem(Clone)/Buy");
        // Pays at once: 12345 + 150 = 12495; the flying coin that follows is only a display and
        // adds nothing.
        Assert.Equal(12495, Coins);
        Host.Run(0.5f);
        Assert.True(Host.Find("Canvas/Shop/Coin(Clone)") != null);
        Host.Run(1.5f);
        Assert.Null(Host.Find("Canvas/Shop/Coin(Clone)"));
        Assert.Equal(12495, Coins);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ShopReturnAndPurchaseCredits()
    {
        ToMenu();
        // Entered through the shop's main tab, Return goes back to it, then closes the shop.
        Tap("Canvas/Panel_Main/Shop");
        // The coin tab reached from the shop's main panel.
        Tap("Canvas/Shop/Panel_Main/Coins");
        Tap("Canvas/Shop/Return");
        Assert.True(Host.Find("Canvas/Shop/Panel_Main") != null);
        Tap("Canvas/Shop/Return");
        Assert.Null(Host.Find("Canvas/Shop"));
        // Entered directly, Return closes it.
        Tap("Canvas/MoneyBar/AddCoin");
        Tap("Canvas/Shop/Return");
        Assert.Null(Host.Find("Canvas/Shop"));
        // One product a watched video: none without a video, once for each one watched.
        Tap("Canvas/MoneyBar/AddCoin");
        Ads.rewardedVideoAvailable = false;
        // With no video available nothing is paid.
        Tap("Canvas/Shop/Panel_Gold/CoinStore/PurchaseItem(Clone)/Buy");
        Host.Run(0.5f);
        Assert.Equal(0, Coins);
        Ads.rewardedVideoAvailable = true;
        Tap("Canvas/Shop/Panel_Gold/CoinStore/PurchaseItem(Clone)/Buy");
        Host.Run(0.5f);
        // Each watched video pays 150.
        Assert.Equal(150, Coins);
        Tap("Canvas/Shop/Panel_Gold/CoinStore/PurchaseItem(Clone)/Buy");
        Host.Run(0.5f);
        Assert.Equal(300, Coins);
    }

    [Fact]
    public void RewardCenterVideosPayStartTheirCooldownAndCount()
    {
        ToJourney();
        Assert.True(Host.Find("Canvas/RewardCenter") != null);
        Tap("Canvas/RewardCenter/CoinVideo");
        // A coin video pays 100 and starts a 30-second cooldown shown as 00:30; a tap during it
        // pays nothing.
        Assert.Equal(100, Coins);
        Assert.Equal(1, RewardCore.share.CoinVideoTimes);
        Assert.Equal("00:30", Text("Canvas/RewardCenter/CoinVideo/CD"));
        Tap("Canvas/RewardCenter/CoinVideo");
        Assert.Equal(100, Coins);
        Host.Run(1);
        Assert.True(Host.Find("Canvas/RewardCenter/Coin(Clone)") != null);
        // After 30 seconds the coin animation is gone and the button pays again.
        Host.Run(29);
        Assert.Null(Host.Find("Canvas/RewardCenter/Coin(Clone)"));
        Tap("Canvas/RewardCenter/CoinVideo");
        Assert.Equal(200, Coins);
        Tap("Canvas/RewardCenter/CashVideo");
        // A cash video pays 5.
        Assert.Equal(5, GlobalData.share.GetUserMoney(MoneyType.Cash));
        Assert.Equal(1, RewardCore.share.CashVideoTimes);
        Tap("Canvas/RewardCenter/Close");
        Assert.Null(Host.Find("Canvas/RewardCenter"));
        // RewardEntry reopens the center.
        Tap("Canvas/RewardEntry");
        Assert.True(Host.Find("Canvas/RewardCenter") != null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RewardCenterCapsAreTodaysAndKeptAcrossRestarts()
    {
        // Counts preset one short of each cap: one more coin video reaches 3 and one more cash
        // video reaches 2.
        PlayerPrefs.SetInt("CoinVideoTimes", 2);
        PlayerPrefs.SetInt("CashVideoTimes", 1);
        ToJourney();
        Tap("Canvas/RewardCenter/CoinVideo");
        Tap("Canvas/RewardCenter/CashVideo");
        Host.Run(31);
        Assert.Equal("no_video", Get<Image>("Canvas/RewardCenter/CoinVideo").sprite.name);
        Assert.Null(Host.Find("Canvas/RewardCenter/CashVideo/VideoMark"));
        Tap("Canvas/RewardCenter/CoinVideo");
        Tap("Canvas/RewardCenter/CashVideo");
        // Taps past the caps play no video: only the first two count.
        Assert.Equal(2, Ads.rewardedVideosPlayed);
        // Reaching the cash cap logs the Catch_All_Video event.
        Assert.Contains("Catch_All_Video,Cash,1,1", GameSDKManager.share.events);
        // All taken today: a new entry, or a restart the same day, does not open it.
        Host.Reset(false);
        ToJourney();
        Assert.Null(Host.Find("Canvas/RewardCenter"));
        // Nor does a return from a level; on a new day the counts start again.
        PlayerPrefs.SetString("VideoTimesDay", "20000101");
        // Returning from level 3 leaves the center closed even on a new day.
        GameSceneManager.share.GotoLevelScene(3, -1);
        Host.Frame();
        Assert.Null(Host.Find("Canvas/RewardCenter"));
        Assert.Equal(0, RewardCore.share.CoinVideoTimes + RewardCore.share.CashVideoTimes);
        // The -1, -1 entry is the one that opens it.
        GameSceneManager.share.GotoLevelScene(-1, -1);
        Host.Frame();
        Assert.True(Host.Find("Canvas/RewardCenter") != null);
    }

    [Fact]
    public void RateConfirmAndMessageDialogs()
    {
        ToMenu();
        Tap("Canvas/Panel_Main/RateUs");
        for (int i = 1; i <= 2; i++)
        {
            // Each Rate thanks in a fresh message that slides in and goes about a second later.
            Tap("Canvas/RateDialog/Rate");
            // Each Rate opens the store once more.
            Assert.Equal(i, Host.OpenedUrls.Count);
            Assert.Equal("Thanks for rating!", Text("Canvas/MessageDialog(Clone)/Dialog/Message"));
            var message = Host.Find("Canvas/MessageDialog(Clone)/Dialog").transform;
            // The message starts away from its resting y, slides to 0 within half a second and is
            // removed between 1.3 and 1.6 seconds.
            Assert.NotEqual(0, message.localPosition.y);
            Host.Run(0.5f);
            Assert.Equal(0, message.localPosition.y);
            Host.Run(0.8f);
            Assert.True(Host.Find("Canvas/MessageDialog(Clone)") != null);
            Host.Run(0.3f);
            Assert.Null(Host.Find("Canvas/MessageDialog(Clone)"));
        }
        // Rating sets IsRate.
        Assert.True(GlobalData.share.IsRate);
        Assert.Contains("rate_dialog rate=from_dialog", Host.AnalyticsEvents);
        Tap("Canvas/RateDialog/Close");
        Assert.Null(Host.Find("Canvas/RateDialog"));

        for (int i = 0; i < 2; i++)
        {
            // Each Exit asks in a fresh dialog; Cancel closes and removes it.
            Tap("Canvas/Panel_Main/Exit");
            var dialog = Get<ConfirmDialog>("Canvas/ConfirmDialog(Clone)");
            Assert.Equal("Quit the game?", dialog._content.text);
            GameObject cancelled = null;
            // The cancel listener receives the dialog's own object.
            dialog.AddCancelListener(go => cancelled = go);
            Tap("Canvas/ConfirmDialog(Clone)/Cancel");
            Assert.Same(dialog.gameObject, cancelled);
            // Unity's overloaded null check: the destroyed dialog compares equal to null.
            Assert.True(dialog == null);
        }
        Assert.Equal(0, Host.QuitCount);
        Tap("Canvas/Panel_Main/Exit");
        Tap("Canvas/ConfirmDialog(Clone)/Confirm");
        // Confirm quits.
        Assert.Equal(1, Host.QuitCount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EnergySpentComesBackOnTheMoneyBar()
    {
        ToMenu();
        EnergyAssistant.share.AddEnergy(-1);
        Host.Frame();
        Assert.Equal("4/5", Text("Canvas/MoneyBar/Energy"));
        // One spent point starts a 10-minute countdown.
        Assert.Equal("10:00", Text("Canvas/MoneyBar/EnergyCD"));
        // 600 seconds back: the point returns and the countdown hides.
        EnergyTimeAgo(600);
        Host.Frame();
        Assert.Equal("5/5", Text("Canvas/MoneyBar/Energy"));
        Assert.Null(Host.Find("Canvas/MoneyBar/EnergyCD"));
    }

    [Fact]
    public void EnergyComesBackOneAnIntervalAlsoAcrossARestart()
    {
        Boot();
        var energy = EnergyAssistant.share;
        energy.AddEnergy(-3);
        Assert.Equal(2, energy.EnergyCount);
        // With 900 seconds passed, one 10-minute interval has returned a point and 05:00 of the
        // next remains.
        EnergyTimeAgo(900);
        Assert.Equal(3, energy.EnergyCount);
        Assert.Equal("05:00", energy.GetTimeStr());
        // Spending again does not restart the countdown; 05:00 still remains.
        energy.AddEnergy(-3);
        Assert.Equal(0, energy.EnergyCount);
        Assert.Equal("05:00", energy.GetTimeStr());
        // The restart keeps prefs, so energy is still 0.
        Host.Reset(false);
        Boot();
        Assert.Equal(0, EnergyAssistant.share.EnergyCount);
        // 1300 seconds is two 600-second intervals plus 100, so 2 points with 500 seconds (08:20)
        // left.
        EnergyTimeAgo(1300);
        Assert.Equal(2, EnergyAssistant.share.EnergyCount);
        Assert.Equal("08:20", EnergyAssistant.share.GetTimeStr());
    }

    [Fact]
    public void MusicAndSoundAreSilentWhileSwitchedOff()
    {
        Boot();
        var music = GameBMGController.share._audioSource;
        var sound = GameSoundController.share._audioSource;
        Assert.True(music.isPlaying);
        GlobalData.share.SaveBMGPrefs(0);
        GlobalData.share.SaveAudioPrefs(0);
        Host.Frame();
        // Music stops once switched off.
        Assert.False(music.isPlaying);
        Tap("Canvas/More");
        GameSceneManager.share.Loading("Menu");
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "Menu", 5));
        Host.Frame();
        Tap("Canvas/MoneyBar/AddCoin");
        // The only music played is the menu clip, and the button tap made no sound while sound was
        // off.
        Assert.Equal(new[] { "music_out_game" }, music.played);
        Assert.Empty(sound.played);
        GlobalData.share.SaveBMGPrefs(1);
        GlobalData.share.SaveAudioPrefs(1);
        Tap("Canvas/Shop/Return");
        // Switched back on, the Return tap sounds and the in-game music plays.
        GameBMGController.share.PlayInGame();
        Assert.Equal(new[] { "music_out_game", "music_in_game" }, music.played);
        Assert.Equal(new[] { "button" }, sound.played);
    }
}
