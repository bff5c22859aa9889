// The host's part: the Missions panel of the menu.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>"Panel_Missions": a TaskItem row a mission (Go and Skip while unfinished, Get once finished), Return.</summary>
    static void MissionsPanel(Transform canvas, PanelManager menu, MenuSceneCore core, Transform main)
    {
        var panel = Panel(canvas, "Panel_Missions");
        var missions = panel.gameObject.AddComponent<TaskPanel>();
        missions._content = Go("Content", panel.transform).transform;
        // The callback fills in the prefab's TaskItem, and GetComponent then hands back that same
        // component as the panel's item prefab.
        missions._itemPrefab = Host.Prefab("TaskItem", p =>
        {
            var item = p.AddComponent<TaskItem>();
            item._title = Label(p.transform, "Title");
            item._desc = Label(p.transform, "Desc");
            item._bonusImage = Picture(p.transform, "Bonus");
            item._bonusSprites = RewardSprites();
            // The count label sits under the bonus picture rather than under the row.
            item._bonusText = Label(item._bonusImage.transform, "Count");
            // Each of the Unfinished and Finished groups carries its own buttons, so turning a
            // group's object on or off shows or hides Go and Skip, or Get, together.
            item._panel1 = Picture(p.transform, "Unfinished", "mission_open").gameObject;
            Btn(item._panel1.transform, "Go", item, "GoTask");
            Btn(item._panel1.transform, "Skip", item, "Skip");
            item._panel2 = Picture(p.transform, "Finished", "mission_done").gameObject;
            Btn(item._panel2.transform, "Get", item, "GetReward");
        }).GetComponent<TaskItem>();
        // core._mainMenu is read when this line runs, so it must already be set before this panel
        // is built.
        Btn(panel.transform, "Return", menu, "OpenPanel", core._mainMenu);
        Btn(main, "Missions", menu, "OpenPanel", panel);
        core._missionsMenu = panel;
    }
}
