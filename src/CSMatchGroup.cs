/*
 * One bracket pairing: two entrants and their set-win counts. player2 stays null until a second
 * entrant is added.
 */
using UnityEngine;

public class CSMatchGroup
{
    public PlayerInfo player1;
    public PlayerInfo player2;
    public int score1;
    public int score2;
}
