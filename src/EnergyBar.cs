/*
 * Drives a Unity UI energy bar: one method sets the fill fraction, one sets the label, and
 * SetStatus switches the sprites and text color between an unfilled and a filled look.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyBar : MonoBehaviour
{
    public Image _bar;
    public Image _barBg;
    public Text _text;
    /// <summary>
    /// These three arrays each need at least two entries, because SetStatus reads index 0 when not
    /// filled and index 1 when filled.
    /// </summary>
    public Sprite[] _barSprites;
    public Sprite[] _bgSprites;
    public Color[] _textColors;

    public EnergyBar()
    {
    }

    public void SetText(string factor)
    {
        this._text.text = factor;
    }

    public void SetProgress(float p)
    {
        this._bar.fillAmount = p;
    }

    public void SetStatus(bool isEnergyFilled)
    {
        if (isEnergyFilled)
        {
            this._bar.sprite = this._barSprites[1];
            this._barBg.sprite = this._bgSprites[1];
            this._text.color = this._textColors[1];
        }
        else
        {
            this._bar.sprite = this._barSprites[0];
            this._barBg.sprite = this._bgSprites[0];
            this._text.color = this._textColors[0];
        }
    }
}
