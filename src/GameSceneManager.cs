using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes, on the global object.
/// </summary>
public class GameSceneManager : MonoBehaviour {
    public static GameSceneManager share;

    // The UI is laid out for a 1080x1920 portrait screen.
    public const float DesignWidth = 1080f;
    public const float DesignHeight = 1920f;

    /// <summary>
    /// How much the design layout is scaled to fit the screen.
    /// </summary>
    public static float designContentScale = 1f;

    /// <summary>
    /// Scene the loading screen opens.
    /// </summary>
    public string NextScene { get; private set; }

    void Awake()
    {
        share = this;
    }

    public static void setDesignContentScale()
    {
        designContentScale = System.Math.Min( Screen.width / DesignWidth, Screen.height / DesignHeight );
    }

    public void GotoStartScene()
    {
        SceneManager.LoadScene( "Start" );
    }

    /// <summary>
    /// Leaves the game being played (level or mission, pause) for the menu panel named by type.
    /// </summary>
    public void GotoMainMenuScene( MenuType type )
    {
        MainMenuManager.share.currentMenu = type;
        Time.timeScale = 1;
        GameManager.share.currentLevel = null;
        GameManager.share.currentTask = null;
        SceneManager.LoadScene( "Menu" );
    }

    public void GotoLevelScene( int from, int to )
    {
        GameManager.share.fromLevel = from;
        GameManager.share.toLevel = to;
        SceneManager.LoadScene( "Level" );
    }

    /// <summary>
    /// Opens the loading screen, which then loads the scene named.
    /// </summary>
    public void Loading( string name )
    {
        NextScene = name;
        SceneManager.LoadScene( "Loading" );
    }
}
