// The host's part: the championship panels of the menu and the tournament in the courts.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>"Panel_Championships" (five tournament cards), "CS_Search" (CSMatchStart) and "CS_Bracket" (CSMatchPanel).</summary>
    static void ChampionshipPanels(Transform canvas, PanelManager menu, MenuSceneCore core, Transform main)
    {
        // The bracket panel is built before the search panel because the search component needs it
        // as its match panel. The Return button further down is also parented to this panel's
        // transform "b".
        var bracket = Panel(canvas, "CS_Bracket");
        var panel = bracket.gameObject.AddComponent<CSMatchPanel>();
        var b = bracket.transform;
        // The stage, group and result labels are found by these child names under the bracket. The
        // four group labels are called Group1 to Group4.
        panel._stageText = Label(b, "Stage");
        panel._groupTexts = new Text[4];
        for (int i = 0; i < 4; i++) panel._groupTexts[i] = Label(b, "Group" + (i + 1));
        panel._resultText = Label(b, "Result");
        // The panel keeps the Play button's GameObject rather than the Button component. A click
        // calls the panel's own "Play" method.
        panel._playButton = Btn(b, "Play", panel, "Play").gameObject;
        // The core's championships menu is the bracket panel, not the card list built below.
        core._championshipsMenu = bracket;

        var search = Panel(canvas, "CS_Search");
        var start = search.gameObject.AddComponent<CSMatchStart>();
        start._panelManager = menu;
        start._matchPanel = bracket;
        Label(search.transform, "Searching", "Searching for players...");
        // The button sits on the bracket panel but has two persistent listeners. The first calls
        // the search component's Return. The second opens the main menu through the panel manager.
        Btn(b, "Return", start, "Return").onClick.AddPersistentListener(menu, "OpenPanel", core._mainMenu);

        var cards = Panel(canvas, "Panel_Championships").transform;
        for (int i = 0; i < 5; i++)
        {
            // The id is copied into a fresh local on each pass so that each lambda captures its
            // own value. The loop variable i is shared across the whole loop, so capturing it
            // would leave every card reading 5 after the loop ends. For example, the first card
            // has i = 0 and sets sceneID to 1, while its fee and prize read index 0.
            int id = i + 1;
            // The card opens the search panel through a persistent listener. The lambda on the
            // next line adds the runtime step that records which tournament was picked.
            var card = Btn(cards, "Tournament" + id, menu, "OpenPanel", search);
            card.onClick.AddListener(() => GameManager.share.sceneID = id);
            // The "N0" format adds group separators and drops decimals. Under an English culture,
            // a fee of 10000 shows as "10,000".
            Label(card.transform, "Fee", GlobalData.share.GetTouramentEntryFee(i).ToString("N0"));
            Label(card.transform, "Prize", GlobalData.share.GetTouramentPrize(i).ToString("N0"));
        }
        Btn(cards, "Return", menu, "OpenPanel", core._mainMenu);
        // The main panel's button opens the card list through the Animator that Panel left on it.
        Btn(main, "Championships", menu, "OpenPanel", cards.GetComponent<Animator>());
    }

    /// <summary>The tournament controller (wired to the classic HUD) with its CSGameOverLayer, and QuitChampionShips on the pause panel.</summary>
    static void TournamentCourt(Transform canvas, PanelManager menu, ControllerCreator creator)
    {
        // The pause panel and its PausePanel component are looked up by name. ClassicCourt must
        // therefore run first on this canvas, as Court does.
        var pause = canvas.Find("PausePanel");
        Btn(pause, "QuitChampionShips", pause.GetComponent<PausePanel>(), "QuitChampionShips");
        // The classic controller prefab must already be stored on the creator. The tournament
        // controller reuses that controller's HUD texts and tips, so both controllers write to the
        // same labels.
        var k = creator._classicController.GetComponent<ClassicModelController>();
        creator._touramentController = Host.Prefab("TouramentController", p =>
        {
            var c = p.AddComponent<ChampionshipsController>();
            c._player = Go("Player", p.transform).AddComponent<GamePlayer>();
            c._player._scoreText = k._player._scoreText;
            c._competitor = Go("Competitor", p.transform).AddComponent<GamePlayer>();
            c._competitor._scoreText = k._competitor._scoreText;
            c._menuManager = menu;
            c._mainMenu = k._mainMenu;
            c._timeText = k._timeText;
            c._countDownText = k._countDownText;
            c._plusScoreText = k._plusScoreText;
            c._bonusActiveTip = k._bonusActiveTip;
            c._bonusGetTip = k._bonusGetTip;
            // Three ScoreSet slots are made here, and every one of them is left null.
            c._scoreSets = new ScoreSet[3];

            // The result layer rides in the controller's prefab, which is how it can point at it.
            var over = Panel(p.transform, "CSGameOver");
            var o = over.transform;
            var layer = over.gameObject.AddComponent<CSGameOverLayer>();
            layer._controller = c;
            layer._victorSprite = new Sprite("victory");
            layer._defeatSprite = new Sprite("defeat");
            layer._cupSprite = new Sprite("cup");
            layer._headSprite = new Sprite("head");
            // Sprites("wins") yields five sprites, named "wins0" to "wins4".
            layer._scoreSprites = Sprites("wins");
            layer._resultTag = Picture(o, "Result");
            layer._playerWin = Picture(o, "PlayerWins");
            layer._competitorWin = Picture(o, "CompetitorWins");
            layer._player = CSSide(o, "Player");
            layer._competitor = CSSide(o, "Competitor");
            // There is one ScoreBar per round, named Round1 to Round3. Each has a player label and
            // a competitor label.
            layer._scoreBars = new ScoreBar[3];
            for (int i = 0; i < 3; i++)
            {
                // The chained assignment stores the new bar in the array and in the local variable
                // at the same time.
                var bar = layer._scoreBars[i] = Go("Round" + (i + 1), o).AddComponent<ScoreBar>();
                bar.playerScoreText = Label(bar.transform, "Player");
                bar.competitorScoreText = Label(bar.transform, "Competitor");
            }
            c._overPanel = over;
        });
    }

    /// <summary>One side of the championship result: a cup per round, win tag and rect (hidden), effect.</summary>
    static CSOverInfo CSSide(Transform parent, string name)
    {
        var info = Go(name, parent).AddComponent<CSOverInfo>();
        var t = info.transform;
        info._cupImage = new Image[3];
        // Each of the three cups starts with the "no_cup" sprite.
        for (int i = 0; i < 3; i++) info._cupImage[i] = Picture(t, "Cup" + (i + 1), "no_cup");
        info._winTag = Picture(t, "WinTag", "win_tag");
        info._winRect = Picture(t, "WinRect", "win_rect");
        // The win tag and win rect start hidden, unlike in the classic result's OverSide.
        info._winTag.gameObject.SetActive(false);
        info._winRect.gameObject.SetActive(false);
        info._particle = Go("Particle", t).AddComponent<ParticleSystem>();
        return info;
    }
}
