// The host's part: the championship panels of the menu and the tournament in the courts.
using UnityEngine;

public static partial class Scenes
{
    static void ChampionshipPanels(Transform canvas, PanelManager menu, MenuSceneCore core, Transform main) { }
    static void TournamentCourt(Transform canvas, PanelManager menu, ControllerCreator creator) { }
}
