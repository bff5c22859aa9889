using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both scores of one championship round on the result panel.
/// </summary>
public class ScoreBar : MonoBehaviour
{
    public Text playerScoreText;
    public Text competitorScoreText;
}
