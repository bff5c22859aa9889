/*
 * Shows a score label and a description label, each colored from its own palette by index. The
 * object hides itself when its animation reports completion.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlusScoreText : MonoBehaviour
{
    public Text _scoreText;
    public Text _descText;
    public Color[] _colors;
    public Color[] _descColors;

    public void AnimationComplete()
    {
        // Meant as an animation event target; it deactivates the object so it can be shown again
        // later.
        gameObject.SetActive(false);
    }

    public void SetScore(string content, int colorIndex = 0)
    {
        _scoreText.text = content;
        // colorIndex must be a valid index into _colors; the default 0 needs at least one entry.
        _scoreText.color = _colors[colorIndex];
    }

    public void SetDesc(string content, int colorIndex = 0)
    {
        _descText.text = content;
        _descText.color = _descColors[colorIndex];
    }
}
