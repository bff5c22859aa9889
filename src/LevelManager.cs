/*
 * Publishes itself as share in Awake and carries a current level profile set elsewhere.
 */
using UnityEngine;

/// <summary>
/// 关卡管理
/// </summary>
public class LevelManager : MonoBehaviour {
    public static LevelManager share;

    public LevelProfile currentLevel;

    void Awake()
    {
        share = this;
    }
}
