// The host's part: the journey map in the "Level" scene, and the level detail panel it and the
// courts open.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>"Journey": the scroll view of level pages (29 buttons each), the current-level marker, the mask, Return and Shop.</summary>
    static void JourneyPanels(Transform canvas, PanelManager menu, GameObject ads)
    {
        var journey = Go("Journey", canvas).AddComponent<JourneyPanel>();
        var t = journey.transform;
        journey.adsObject = ads;
        journey.scorllView = Go("ScrollView", t).AddComponent<ScrollRect>();
        ((RectTransform)journey.scorllView.transform).sizeDelta = new Vector2(1080, 1920);
        // One RectTransform serves as both the scroll view's content and the panel's pageContent,
        // so the ground and the current-level marker parented to it move with the scrolled
        // content.
        journey.pageContent = journey.scorllView.content = (RectTransform)Go("Content", journey.scorllView.transform).transform;
        Picture(journey.pageContent, "Ground", "journey_ground");
        journey.currentTag = Picture(journey.pageContent, "CurrentTag", "current_level");
        // The two page prefabs mirror each other through side: Page1 (side -1) puts Button1 at x =
        // -1 * -300 = 300 and Button2 at -300, while Page2 (side 1) starts at -300.
        journey.pagePrefab1 = LevelPagePrefab("Page1", -1);
        journey.pagePrefab2 = LevelPagePrefab("Page2", 1);
        journey.levelPagePrefab = LevelDetailPrefab();
        // The Shop panel must already exist under the canvas, because Transform.Find returns null
        // when it is absent and reading .gameObject then throws.
        journey.shopPanel = canvas.Find("Shop").gameObject;
        journey.maskPanel = Picture(t, "Mask", "mask").gameObject;
        // The mask starts hidden.
        journey.maskPanel.SetActive(false);
        // Both buttons call the journey panel's methods by name through persistent listeners.
        Btn(t, "Return", journey, "ReturnStartScene");
        Btn(t, "Shop", journey, "ShopBtnCallback");
    }

    /// <summary>A page of 29 level buttons winding up the map (side -1 starts on the left).</summary>
    static GameObject LevelPagePrefab(string name, int side)
    {
        return Host.Prefab(name, p =>
        {
            var page = p.AddComponent<LevelPage>();
            // The array is sized to the 29 buttons the loop creates, so _buttons[i] is "Button" +
            // (i + 1).
            page._buttons = new LevelButton[29];
            for (int i = 0; i < 29; i++)
            {
                var b = Btn(p.transform, "Button" + (i + 1), null, null);
                // x alternates between -300 and 300 and y climbs 60 per button, so Button29 (i =
                // 28) sits at y = 1680.
                b.transform.localPosition = new Vector3(side * (i % 2 == 0 ? -300 : 300), 60 * i, 0);
                var lb = page._buttons[i] = b.gameObject.AddComponent<LevelButton>();
                // Btn got no target, so this persistent listener on the LevelButton's Click is the
                // button's only listener.
                b.onClick.AddPersistentListener(lb, "Click");
                lb._levelText = Label(b.transform, "Level");
                // Every button gets its own open, passed and locked sprites.
                lb._openSprite = new Sprite("level_open");
                lb._passSprite = new Sprite("level_passed");
                lb._lockSprite = new Sprite("level_locked");
            }
        });
    }

    /// <summary>"LevelDetail": stage, goal, mode art, Play (the energy icon flies to its slot) and Close.</summary>
    static GameObject LevelDetailPrefab()
    {
        return Host.Prefab("LevelDetail", p =>
        {
            var d = p.AddComponent<LevelDetailPanel>();
            // The order of modes indexes both sprite arrays, so titleSprite[i] and sceneSprite[i]
            // show the same mode.
            string[] modes = { "arcade", "time_attack", "not_miss", "free_throw", "three_point" };
            d.titleImage = Picture(p.transform, "Title");
            d.sceneImage = Picture(p.transform, "Scene");
            d.titleSprite = System.Array.ConvertAll(modes, m => new Sprite("title_" + m));
            d.sceneSprite = System.Array.ConvertAll(modes, m => new Sprite("scene_" + m));
            d.stageText = Label(p.transform, "Stage");
            d.introText = Label(p.transform, "Intro");
            d.playButton = Btn(p.transform, "Play", d, "Play");
            d.closeButton = Btn(p.transform, "Close", d, "CloseDialog");
            d.energyBg = Picture(p.transform, "EnergyBg", "energy_slot").transform;
            // The energy slot sits 700 units above the panel's origin.
            d.energyBg.localPosition = new Vector3(0, 700, 0);
            d.energyTag = Picture(p.transform, "EnergyTag", "energy").transform;
            // The energy icon starts inactive.
            d.energyTag.gameObject.SetActive(false);
        });
    }
}
