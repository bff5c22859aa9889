using UnityEngine;

/// <summary>
/// The tutorial, a new player's first game: the single-player game's ball at the hoop, shooting
/// at once (no countdown, no clock). The first goal ends the tutorial for good and opens the main
/// menu; a miss lets the player shoot again.
/// </summary>
public class NewGuideController : SingleModelController
{
    protected new void Start()
    {
        base.Start();
        GameController.EventGameStart(true);
    }

    public override void OnGoal(GoalType type)
    {
        PlayerPrefs.SetInt("New_Guide", 0);
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }
}
