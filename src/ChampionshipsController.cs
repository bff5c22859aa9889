/// <summary>
/// Controller of a championship match: three timed rounds against the group's opponent, each
/// played as a classic match (countdown, clock, simulated opponent). Each round's scores are kept
/// in _scoreSets; after the last round the player wins on more rounds won and the result layer
/// (CSGameOverLayer) opens. No prize here: the bracket pays for a won final.
/// </summary>
public class ChampionshipsController : ClassicModelController
{
    // Scores of the three rounds.
    public ScoreSet[] _scoreSets;

    // Round being played, from 0.
    private int _round;

    protected override int GetGameTime()
    {
        return GlobalData.share.GetCurrentTouramentGameTime();
    }

    public override void TimeOutDoSomething()
    {
        _scoreSets[_round++] = new ScoreSet { _playerScore = _player.Score, _competitorScore = _competitor.Score };
        if (_round < _scoreSets.Length)
            StartGame();
        else
            GameOver();
    }

    public override void GameOver()
    {
        // A drawn round counts for neither side.
        var wins = 0;
        foreach (var set in _scoreSets)
            wins += set._playerScore > set._competitorScore ? 1 : set._playerScore < set._competitorScore ? -1 : 0;
        IsPlayerWin = wins > 0;
        _menuManager.OpenSubPanel(_overPanel);
    }
}
