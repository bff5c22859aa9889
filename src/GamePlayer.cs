using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player of a game: the shooter and the game's statistics. It shows its score and its combo
/// energy on the bar, where these are set.
/// </summary>
public class GamePlayer : MonoBehaviour
{
    public ShootBase shootor;
    public Text _scoreText;
    public EnergyBar _energyBar;

    public int Shots { get; set; }
    public int Goals { get; set; }
    public int ClearGoals { get; set; }
    public int ClearCombs { get; set; }
    public int HoopGoals { get; set; }
    public int MaxCombs { get; set; }

    // Goals with each hoop bonus: +2, +4, +6 points, extra ball, extra time.
    [System.NonSerialized]
    public int[] hoopBonus = new int[5];

    private int _score;
    private int _scoreFactor = 1;
    private bool _energyBonus;
    private float _energy;

    public int Score
    {
        get { return _score; }
        set
        {
            _score = value;
            if (_scoreText)
                _scoreText.text = _score.ToString();
        }
    }

    /// <summary>
    /// Points are multiplied by it: 2 while the energy combo is on.
    /// </summary>
    public int ScoreFactor
    {
        get { return _scoreFactor; }
        set
        {
            _scoreFactor = value;
            if (_energyBar)
                _energyBar.SetText("x" + _scoreFactor);
        }
    }

    public bool EnergyBonus
    {
        get { return _energyBonus; }
        set
        {
            _energyBonus = value;
            if (_energyBar)
                _energyBar.SetStatus(_energyBonus);
        }
    }

    /// <summary>
    /// Combo energy, kept within 0..100.
    /// </summary>
    public float Energy
    {
        get { return _energy; }
        set
        {
            _energy = Mathf.Clamp(value, 0f, 100f);
            if (_energyBar)
                _energyBar.SetProgress(_energy / 100f);
        }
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
