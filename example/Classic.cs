// The host's part: the classic cards of the menu and the classic match in the courts.
using UnityEngine;

public static partial class Scenes
{
    static void ClassicPanels(Transform canvas, PanelManager menu, MenuSceneCore core, Transform main) { }
    static void ClassicCourt(Transform canvas, PanelManager menu, ControllerCreator creator) { }
}
