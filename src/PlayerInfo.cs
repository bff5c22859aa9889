using UnityEngine;

/// <summary>
/// Plain player record; no field is checked or validated here.
/// </summary>
public class PlayerInfo
{
    /// <summary>
    /// 玩家Id
    /// </summary>
    public string id;
    /// <summary>
    /// 玩家名字
    /// </summary>
    public string name;
    /// <summary>
    /// 战力
    /// </summary>
    public int force;
}
