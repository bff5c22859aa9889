// The host's part: the "Menu" scene (main menu, its panels, money bar, shop) and the "Loading" scene.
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
        core._mainMenu = Panel(canvas, "Panel_Main");
        var main = core._mainMenu.transform;
        var journey = Btn(main, "Journey", null, null);
        journey.onClick.AddListener(() => GameSceneManager.share.GotoLevelScene(-1, -1));
        SinglePlayerPanel(canvas, menu, core, main);
        MissionsPanel(canvas, menu, core, main);
        ClassicPanels(canvas, menu, core, main);
        ChampionshipPanels(canvas, menu, core, main);
        MoneyBar(canvas);
        Shop(canvas, ads);
    }

    public static void Loading()
    {
        var canvas = Canvas().transform;
        Go("LoadingScene", canvas).AddComponent<LoadingScene>().processText = Label(canvas, "Progress");
    }

    /// <summary>The "Level" scene: the journey map and its reward center.</summary>
    public static void Level()
    {
        var canvas = Canvas().transform;
        var ads = Go("AdsManager", null, typeof(MyAdsManager));
        var menu = Go("MenuManager", canvas).AddComponent<PanelManager>();
        JourneyPanels(canvas, menu, ads);
        MoneyBar(canvas);
        Shop(canvas, ads);
    }
}
