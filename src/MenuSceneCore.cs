/*
 * Opens the menu panel recorded in MainMenuManager when the menu scene starts and plays the
 * out-of-game music. The Escape key, which is also the Android back button in Unity, asks the SDK
 * manager to exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSceneCore : MonoBehaviour {
    public PanelManager _menuManager;
    public Animator _mainMenu;
    public Animator _championshipsMenu;
    public Animator _missionsMenu;
    public Animator _classicSelectMenu;

    // Use this for initialization
    void Start ()
    {
        // Relies on MainMenuManager.share having been set in its Awake. Any value without a case
        // falls back to the main menu.
        switch (MainMenuManager.share.currentMenu)
        {
            case MenuType.Main:
                _menuManager.OpenPanel(_mainMenu);
                break;
            case MenuType.Missions:
                _menuManager.OpenPanel(_missionsMenu);
                break;
            case MenuType.CSMath:
                _menuManager.OpenPanel(_championshipsMenu);
                break;
            case MenuType.ClassicSelect:
                _menuManager.OpenPanel(_classicSelectMenu);
                break;
            default:
                _menuManager.OpenPanel(_mainMenu);
                break;
        }
    }


    void OnEnable()
    {
        GameBMGController.share.PlayOutGame();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            //退出游戏
            GameSDKManager.share.ExitGame();
        }
    }
	/// <summary>
	/// Button hook with an empty body.
	/// </summary>
	public void gPlusRank()
	{
		
	}
}
