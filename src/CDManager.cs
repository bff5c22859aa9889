using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button's cooldown: while it runs the button cannot be pressed and the text shows the time
/// left ("mm:ss"); at the end both are as they were.
/// </summary>
public class CDManager : MonoBehaviour {
    public Button _button;
    public Text _timeText;
    // Cooldown length in seconds.
    public float _cdTime = 60;

    private float _leftTime;
    private bool _isInCD;
    private string _text;

    public void StartCD()
    {
        if( !_isInCD )
            _text = _timeText.text;
        _isInCD = true;
        _leftTime = _cdTime;
        _button.interactable = false;
        ShowTime();
    }

    void Update()
    {
        if( !_isInCD )
            return;
        // Real time, whatever the time scale.
        _leftTime -= Time.unscaledDeltaTime;
        if( _leftTime > 0 )
        {
            ShowTime();
            return;
        }
        _isInCD = false;
        _button.interactable = true;
        _timeText.text = _text;
    }

    void ShowTime()
    {
        int left = (int)System.Math.Ceiling( _leftTime );
        _timeText.text = string.Format( "{0:00}:{1:00}", left / 60, left % 60 );
    }
}
