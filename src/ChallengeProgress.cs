/// <summary>
/// Challenge progress of the player, saved by GlobalData.
/// </summary>
[System.Serializable]
public class ChallengeProgress
{
    public int level;
    public int score;
}
