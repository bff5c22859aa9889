/// <summary>
/// Controller of a classic match: a timed match against one opponent.
/// </summary>
public class ClassicModelController : GameController
{
    public GamePlayer _player;
    public GamePlayer _competitor;

    public bool IsPlayerWin { get; protected set; }
}
