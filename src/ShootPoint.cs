/// <summary>
/// A shooting spot: its angle around the hoop (degrees) and its distance from it.
/// </summary>
[System.Serializable]
public class ShootPoint
{
    public float angle;
    public float z;
}
