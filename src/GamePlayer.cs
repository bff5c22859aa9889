using UnityEngine;

/// <summary>
/// One player of a game: the shooter and the game's statistics.
/// </summary>
public class GamePlayer : MonoBehaviour
{
    public ShootBase shootor;

    public int Score { get; set; }
    public int Shots { get; set; }
    public int Goals { get; set; }
    public int ClearGoals { get; set; }
    public int ClearCombs { get; set; }
    public int HoopGoals { get; set; }
    public int MaxCombs { get; set; }
    public int ScoreFactor { get; set; } = 1;
    public bool EnergyBonus { get; set; }

    // Goals with each hoop bonus: +2, +4, +6 points, extra ball, extra time.
    [System.NonSerialized]
    public int[] hoopBonus = new int[5];

    private float _energy;

    /// <summary>
    /// Combo energy, kept within 0..100.
    /// </summary>
    public float Energy
    {
        get { return _energy; }
        set { _energy = Mathf.Clamp(value, 0f, 100f); }
    }

    public int HoopBonusCount
    {
        get
        {
            int count = 0;
            foreach (var n in hoopBonus)
                count += n;
            return count;
        }
    }

    public void InitBall()
    {
        shootor.Init();
    }

    public void Reset()
    {
        Score = 0;
        Shots = 0;
        Goals = 0;
        ClearGoals = 0;
        ClearCombs = 0;
        HoopGoals = 0;
        MaxCombs = 0;
        ScoreFactor = 1;
        EnergyBonus = false;
        Energy = 0;
        hoopBonus = new int[5];
    }
}
