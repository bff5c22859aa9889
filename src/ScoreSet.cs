/// <summary>
/// Scores of one championship round.
/// </summary>
[System.Serializable]
public class ScoreSet
{
    public int _playerScore;
    public int _competitorScore;
}
