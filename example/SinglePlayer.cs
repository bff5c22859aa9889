// The host's part: the single-player page of the menu.
using UnityEngine;

public static partial class Scenes
{
    static void SinglePlayerPanel(Transform canvas, PanelManager menu, MenuSceneCore core, Transform main) { }
}
