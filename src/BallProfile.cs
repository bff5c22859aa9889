using UnityEngine;

/// <summary>
/// A ball the player can use. A speed of 100 leaves the shot's force unchanged.
/// </summary>
[System.Serializable]
public class BallProfile
{
    public int id;
    public int speed = 100;
    public Material mat;
}
