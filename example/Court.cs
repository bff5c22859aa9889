// The host's part: the game courts "S1".."S5".
using UnityEngine;

public static partial class Scenes
{
    public static void Court(int n)
    {
        var canvas = Canvas().transform;
        var ads = Go("AdsManager", null, typeof(MyAdsManager));
        var menu = Go("MenuManager", canvas).AddComponent<PanelManager>();
        var creator = Go("ControllerCreator").AddComponent<ControllerCreator>();
        ClassicCourt(canvas, menu, creator);
        TournamentCourt(canvas, menu, creator);
        Shop(canvas, ads);
    }
}
