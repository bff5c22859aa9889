using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button's cooldown: while it runs the button cannot be pressed and the text shows the time
/// left ("mm:ss"); at the end the button is back and the text empty.
/// </summary>
public class CDManager : MonoBehaviour {
    public Button _button;
    public Text _timeText;
    // Cooldown length in seconds.
    public float _cdTime = 60;

    private float _leftTime;

    public void StartCD()
    {
        _leftTime = _cdTime;
        Update();
    }

    void Update()
    {
        // Real time, whatever the time scale.
        _leftTime = Mathf.Max( 0, _leftTime - Time.unscaledDeltaTime );
        int left = Mathf.CeilToInt( _leftTime );
        _button.interactable = left == 0;
        _timeText.text = left == 0 ? "" : string.Format( "{0:00}:{1:00}", left / 60, left % 60 );
    }
}
