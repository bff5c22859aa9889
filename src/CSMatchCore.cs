/*
 * Runs an eight-entrant knockout bracket (quarterfinal, semifinal, final) for the local player and
 * seven generated opponents. DoGroup is a state machine that moves _status forward one step per
 * call and builds each new round from the previous round's scores. Those scores must therefore be
 * filled in before the next call: DoAI fills the other groups and the game-over screen fills the
 * player's group. Awake publishes the shared instance, and Start creates the first round.
 * MyselfGroup finds the player's pairing in the current round, and Promoted and ChallengeSuccess
 * report whether the player advanced or won the final.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSMatchCore : MonoBehaviour
{
    /// <summary>
    /// This is assigned in Awake, so if several instances exist, the last one to wake is the one
    /// stored here.
    /// </summary>
    public static CSMatchCore share;

    private List<PlayerInfo> _players;
    private List<CSMatchGroup> _quarterfinalGroups;
    private List<CSMatchGroup> _semifinalGroups;
    private List<CSMatchGroup> _finalGroups;

    private CSStatus _status;
    private bool _matchSuccess;
    private bool _isPromoted;
    private bool _isChallengeSuccess;

    private PlayerInfo _player;

    public List<CSMatchGroup> QuarterfinalGroups
    {
        get
        {
            return _quarterfinalGroups;
        }
    }

    public List<CSMatchGroup> SemifinalGroups
    {
        get
        {
            return _semifinalGroups;
        }
    }

    public List<CSMatchGroup> FinalGroups
    {
        get
        {
            return _finalGroups;
        }
    }

    public CSStatus Status
    {
        get
        {
            return _status;
        }
    }

    public bool MatchSuccess
    {
        get
        {
            return _matchSuccess;
        }
    }

    public bool Promoted
    {
        get
        {
            return _isPromoted;
        }
    }

    public bool ChallengeSuccess
    {
        get
        {
            return _isChallengeSuccess;
        }
    }

    public PlayerInfo Player
    {
        get
        {
            return _player;
        }
    }

    public PlayerInfo Competitor
    {
        get
        {
            var group = MyselfGroup();
            PlayerInfo comp = null;
            if (group != null)
            {
                // This returns null whenever the player has no group in the current round, and
                // always in the NONE and END states.
                if (group.player1 != Player)
                {
                    comp = group.player1;
                }
                else
                {
                    comp = group.player2;
                }
            }
            return comp;
        }
    }

    void Awake()
    {
        share = this;
    }

    // Use this for initialization
    void Start()
    {
        _status = CSStatus.NONE;
        _matchSuccess = false;
        _players = new List<PlayerInfo>();
        _quarterfinalGroups = new List<CSMatchGroup>();
        _semifinalGroups = new List<CSMatchGroup>();
        _finalGroups = new List<CSMatchGroup>();

        _player = GlobalData.share.Player;

        _isPromoted = false;
        _isChallengeSuccess = false;

        // Because of this call, _status is already QUARTERFINAL once Start has run.
        DoGroup();
    }

    public void DoGroup()
    {
        switch (_status)
        {
            case CSStatus.NONE:
                DoQuarterfinalGroup();
                break;
            case CSStatus.QUARTERFINAL:
                DoSemifinalGroup();
                break;
            case CSStatus.SEMIFINAL:
                DoFinalGroup();
                break;
            case CSStatus.FINAL:
                GameEnd();
                break;
        }
    }

    void DoQuarterfinalGroup()
    {
        _status = CSStatus.QUARTERFINAL;

        // The local player is added first, before the shuffle below.
        _players.Add(_player);

        for (var i = 0; i < 7; i++)
        {
            var player = new PlayerInfo();
            // Integer Random.Range excludes its upper bound, so ids fall in 2222–9998 and names
            // run from Player111 to Player998. Nothing here checks for repeated values.
            player.id = Random.Range(2222, 9999).ToString();
            player.name = "Player" + Random.Range(111, 999);
            player.force = 100;
            _players.Add(player);
        }

        // Indices are drawn at random and a draw is retried if that entrant is already placed,
        // until all eight are placed. Entrants pair up in the order they are placed, giving four
        // groups.
        var index = 0;
        while (index < _players.Count)
        {
            var i = Random.Range(0, _players.Count);
            var player = _players[i];
            if (IsPlayerInGroup(player, _quarterfinalGroups) == false)
            {
                AddPlayerToGroup(player, _quarterfinalGroups);
                index++;
            }
        }

        _matchSuccess = true;
        // This is always true in the first round, because every entrant gets a group.
        _isPromoted = true;
    }

    void DoSemifinalGroup()
    {
        _status = CSStatus.SEMIFINAL;

        foreach (var group in _quarterfinalGroups)
        {
            PlayerInfo player;
            // player1 needs a strictly higher score, so a tie advances player2. Winners are added
            // in group order, so the winners of groups 0 and 1 meet each other, as do the winners
            // of groups 2 and 3.
            if (group.score1 > group.score2)
            {
                player = group.player1;
            }
            else
            {
                player = group.player2;
            }
            AddPlayerToGroup(player, _semifinalGroups);
        }
        // False here means the player lost the previous round.
        _isPromoted = IsPlayerInGroup(Player, _semifinalGroups);
    }

    void DoFinalGroup()
    {
        _status = CSStatus.FINAL;
        foreach (var group in _semifinalGroups)
        {
            PlayerInfo player;
            if (group.score1 > group.score2)
            {
                player = group.player1;
            }
            else
            {
                player = group.player2;
            }
            AddPlayerToGroup(player, _finalGroups);
        }
        _isPromoted = IsPlayerInGroup(Player, _finalGroups);
    }

    void GameEnd()
    {
        var group = MyselfGroup();
        // The player wins only if the score in their own slot is strictly higher, so a tie counts
        // as a loss.
        _isChallengeSuccess = group.player1 == Player ? (group.score1 > group.score2) : (group.score1 < group.score2);
        _isPromoted = false;

        // END has no case in DoGroup's switch, so any later DoGroup call does nothing.
        _status = CSStatus.END;
    }

    private bool IsPlayerInGroup(PlayerInfo player, List<CSMatchGroup> groups)
    {
        foreach (var group in groups)
        {
            if (player == group.player1 || player == group.player2)
                return true;
        }

        return false;
    }

    /// <summary>
    /// The player is placed in the first group that has player1 but no player2; if there is none, a
    /// new group is opened. For example, adding A, B and C gives [A,B] and [C,–].
    /// </summary>
    private void AddPlayerToGroup(PlayerInfo player, List<CSMatchGroup> groups)
    {
        CSMatchGroup group = null;
        foreach (var g in groups)
        {
            if (g.player1 != null && g.player2 == null)
            {
                group = g;
                break;
            }
        }

        if (group == null)
        {
            groups.Add(new CSMatchGroup { player1 = player });
        }
        else
        {
            group.player2 = player;
        }
    }

    /// <summary>
    /// This returns null in the NONE and END states.
    /// </summary>
    public CSMatchGroup MyselfGroup()
    {
        if (_status == CSStatus.QUARTERFINAL)
        {
            return GetMyselfGroup(_quarterfinalGroups);
        }
        else if (_status == CSStatus.SEMIFINAL)
        {
            return GetMyselfGroup(_semifinalGroups);
        }
        else if (_status == CSStatus.FINAL)
        {
            return GetMyselfGroup(_finalGroups);
        }

        return null;
    }

    private CSMatchGroup GetMyselfGroup(List<CSMatchGroup> groups)
    {
        foreach (var g in groups)
        {
            if (g.player1 == _player || g.player2 == _player)
            {
                return g;
            }
        }

        return null;
    }

    /// <summary>
    /// Simulates results for every group except the player's, in the quarterfinal and semifinal
    /// only. Nothing is simulated in the final.
    /// </summary>
    public void DoAI()
    {
        var group = MyselfGroup();
        if (_status == CSStatus.QUARTERFINAL)
        {
            foreach (var g in _quarterfinalGroups)
            {
                if (g != group)
                {
                    DoAI(g);
                }
            }
        }
        else if (_status == CSStatus.SEMIFINAL)
        {
            foreach (var g in _semifinalGroups)
            {
                if (g != group)
                {
                    DoAI(g);
                }
            }
        }
    }

    /// <summary>
    /// Plays a best-of-three from the group's current scores: each step gives one point to a side
    /// chosen with equal odds (Random.Range(1, 3) returns 1 or 2), until either side reaches
    /// exactly 2.
    /// </summary>
    private void DoAI(CSMatchGroup group)
    {
        var bWin = false;
        while (!bWin)
        {
            var r = Random.Range(1, 3);
            if (r == 1)
            {
                group.score1++;
            }
            else
            {
                group.score2++;
            }

            if (group.score1 == 2 || group.score2 == 2)
            {
                bWin = true;
            }
        }
    }

}
