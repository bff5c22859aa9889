using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One side (player or competitor) of the championship result panel; one cup per round.
/// </summary>
public class CSOverInfo : MonoBehaviour
{
    public Image[] _cupImage;
    public Image _winTag;
    public Image _winRect;
    public ParticleSystem _particle;
}
