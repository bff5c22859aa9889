// The host's part: each scene's objects built in code, as the editor laid them out.
// Sprites, clips and art are blank placeholders named after what they show.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Once set, later calls to RegisterAll do nothing.
    /// </summary>
    static bool registered;

    /// <summary>Registers every scene's builder with the host.</summary>
    public static void RegisterAll()
    {
        // A second call returns here, so no scene's builder is registered twice.
        if (registered) return;
        registered = true;
        Host.RegisterScene("Global", Global);
        Host.RegisterScene("Start", Start);
        Host.RegisterScene("Loading", Loading);
        Host.RegisterScene("Menu", Menu);
        Host.RegisterScene("Level", Level);
        // The loop variable is copied into court because a for loop's variable is shared by every
        // iteration; each lambda keeps its own copy, so "S1".."S5" build Court(1)..Court(5).
        for (int n = 1; n <= 5; n++) { int court = n; Host.RegisterScene("S" + n, () => Court(court)); }
    }

    // ---- helpers: how the editor would have made each kind of object ----
    public static GameObject Go(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        // With worldPositionStays false the new child keeps its local position, rotation and
        // scale, so it is placed relative to the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }
    public static Text Label(Transform parent, string name, string text = "")
    {
        // With the default empty text, Program.Show prints nothing for the label until the game
        // sets it.
        var t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }
    public static Image Picture(Transform parent, string name, string sprite = null)
    {
        var i = Go(name, parent).AddComponent<Image>();
        // With no sprite name the image stays without a sprite, and Program.Show then prints
        // nothing for it.
        if (sprite != null) i.sprite = new Sprite(sprite);
        return i;
    }
    /// <summary>A button whose onClick calls target.method(argument), wired as in the editor.</summary>
    public static Button Btn(Transform parent, string name, UnityEngine.Object target, string method, object argument = null)
    {
        var go = Go(name, parent);
        // The Image is added before the Button, so the button has a graphic on its object.
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        // With a null target no listener is added, which lets the caller wire its own.
        if (target != null) b.onClick.AddPersistentListener(target, method, argument);
        return b;
    }
    public static GameObject Canvas()
    {
        var canvas = Go("Canvas");
        canvas.tag = "Canvas";
        // The EventSystem with its StandaloneInputModule is a separate root object of the scene,
        // not a child of the canvas.
        var es = Go("EventSystem", null, typeof(EventSystem), typeof(StandaloneInputModule));
        return canvas;
    }
    /// <summary>An animated panel: with a controller it opens and closes through "Open"/"Closed".</summary>
    public static Animator Panel(Transform parent, string name, bool active = false, RuntimeAnimatorController controller = null)
    {
        var go = Go(name, parent);
        // Panels start inactive unless active is passed as true.
        go.SetActive(active);
        var anim = go.AddComponent<Animator>();
        // A null controller leaves the Animator with no controller.
        anim.runtimeAnimatorController = controller;
        return anim;
    }
    public static RuntimeAnimatorController PanelController(string name) { return new RuntimeAnimatorController(name); }

    // ---- Global: the boot scene and the global object kept across scenes ----
    public static void Global()
    {
        var global = Go("Global");
        var data = global.AddComponent<GlobalData>();
        // Each of these four tables holds five values, as many as the courts "S1".."S5" registered
        // above.
        data._classicEntryFee = new[] { 50, 100, 200, 500, 1000 };
        data._classicGameTime = new[] { 30, 40, 50, 60, 60 };
        data._touramentEntryFee = new[] { 100, 200, 400, 1000, 2000 };
        data._touramentGameTime = new[] { 20, 25, 30, 35, 40 };
        global.AddComponent<GameManager>();
        global.AddComponent<GameSceneManager>();
        global.AddComponent<MainMenuManager>();
        SoundClips(global.AddComponent<GameSoundController>());
        MusicClips(global.AddComponent<GameBMGController>());
        global.AddComponent<GameSDKManager>();
        global.AddComponent<TaskManager>();
        global.AddComponent<LevelManager>();
        global.AddComponent<EnergyAssistant>();
        // GlobalDataObjects adds its objects as children of the global object.
        GlobalDataObjects(global.transform);

        var core = Go("GlobalSceneCore").AddComponent<GlobalSceneCore>();
        // The scene core is a separate root object and gets the global object through this field.
        core._globalData = global;
    }

    // ---- Start: the title screen ----
    public static void Start()
    {
        var canvas = Canvas();
        // This scene gets its own ad manager as a root object; Program.Platform follows whichever
        // MyAdsManager the current scene holds.
        var ads = Go("AdsManager", null, typeof(MyAdsManager));
        var promotion = Go("CrossPromotion", null, typeof(CrossPromotion));
        var core = Go("StartSceneCore").AddComponent<StartSceneCore>();
        core.adsObject = ads;
        core.crossPromotionObject = promotion;
        // The PanelManager lives on the canvas, and the core keeps it to open panels.
        core.panelManager = canvas.AddComponent<PanelManager>();
        Picture(canvas.transform, "Title", "title");
        // Each button calls the StartSceneCore method it names.
        Btn(canvas.transform, "Play", core, "PlayBtnCallback");
        Btn(canvas.transform, "RateUs", core, "RateUs");
        Btn(canvas.transform, "MoreGames", core, "MoreGames");
        Btn(canvas.transform, "More", core, "MoreGameBtnCallback");
    }
}
