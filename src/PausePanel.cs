/*
 * Gives the in-game pause panel its actions. Showing the panel pauses the online match; its
 * buttons resume play, leave for the main menu, or discard the championship match core before
 * leaving.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour
{
    private void OnEnable()
    {
        // Runs each time the panel is shown, so enabling the panel is enough to pause.
        GameController.share.OnlinePause();
    }

    /// <summary>
    ///  退出比赛
    /// </summary>
    public void Quit()
    {
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }

    /// <summary>
    ///  继续比赛
    /// </summary>
    public void Resume()
    {
        GameController.share.OnlineResume();
    }

    /// <summary>
    /// 退出本次冠军赛
    /// </summary>
    public void QuitChampionShips()
    {
        // Removed before the scene change, so the championship state does not carry into the menu.
        GlobalData.share.RemoveCSMatchCore();
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }
}
