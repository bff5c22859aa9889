/// <summary>
/// Controller of a championship match: three timed rounds against the group's opponent.
/// </summary>
public class ChampionshipsController : GameController
{
    // Scores of the three rounds.
    public ScoreSet[] _scoreSets;

    public bool IsPlayerWin { get; protected set; }
}
