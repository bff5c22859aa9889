// The host's part: the single-player page of the menu.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>"Panel_Single": the six modes' records and buttons (in SingleType order), opened from the main panel.</summary>
    static void SinglePlayerPanel(Transform canvas, PanelManager menu, MenuSceneCore core, Transform main)
    {
        var panel = Panel(canvas, "Panel_Single");
        var page = panel.gameObject.AddComponent<SinglePlayerPage>();
        string[] modes = { "Challenge", "Arcade", "TimeAttack", "NotMiss", "FreeThrow", "ThreePoint" };
        page.records = new Text[modes.Length];
        for (int i = 0; i < modes.Length; i++)
        {
            page.records[i] = Label(Btn(panel.transform, modes[i], page, "GotoScene", i).transform, "Record");
        }
        Btn(panel.transform, "Return", menu, "OpenPanel", core._mainMenu);
        Btn(main, "SinglePlayer", menu, "OpenPanel", panel);
    }
}
