// The host's part: the journey map in the "Level" scene.
using UnityEngine;

public static partial class Scenes
{
    static void JourneyPanels(Transform canvas, PanelManager menu, GameObject ads) { }
}
