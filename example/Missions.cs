// The host's part: the Missions panel of the menu.
using UnityEngine;

public static partial class Scenes
{
    static void MissionsPanel(Transform canvas, PanelManager menu, MenuSceneCore core, Transform main) { }
}
