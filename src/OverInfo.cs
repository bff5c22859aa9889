using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One side (player or competitor) of the classic match result panel.
/// </summary>
public class OverInfo : MonoBehaviour
{
    public Text _feeText;
    public Text _scoreText;
    public Image _cupImage;
    public Image _winTag;
    public Image _winRect;
    public ParticleSystem _particle;
    public ParticleSystem _goldEffect;
}
