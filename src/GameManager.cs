using UnityEngine;

/// <summary>
/// What the player chose to play, kept on the global object across scenes.
/// </summary>
public class GameManager : MonoBehaviour {
    public static GameManager share;

    // Journey level just left and level to go to (-1: none), read by the journey scene.
    public int fromLevel;
    public int toLevel;

    public ControllerMode playMode;
    public SingleType singleModeType;
    public SingleTargetType singleTargetType;

    // Court being played, S1..S5; also indexes the classic and tournament tables (minus one).
    public int sceneID = 1;

    // Journey level or mission being played; null when none. Not inspector data.
    [System.NonSerialized]
    public LevelProfile currentLevel;
    [System.NonSerialized]
    public TaskProfile currentTask;

    void Awake()
    {
        share = this;
    }
}
