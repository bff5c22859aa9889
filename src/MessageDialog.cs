/*
 * Slides the dialog to the centre over 0.5 s, ignoring time scale, then destroys the whole object
 * after a short wait; SetContent sets its text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class MessageDialog : MonoBehaviour {

    public Image dialog;
    public Text message;
	// Use this for initialization
	void Start () {
        dialog.rectTransform
            .DOLocalMove(Vector3.zero, 0.5f)
            .SetUpdate(true)
            .SetEase(Ease.OutQuad)
            .OnComplete(() => 
        {
            StartCoroutine(Timer());
        });


	}
    IEnumerator Timer()
    {
        // The wait length equals the current time scale, measured in scaled seconds.
        yield return new WaitForSeconds(Time.timeScale);

        Destroy(gameObject);
    }

    public void SetContent(string content)
    {
        message.text = content;
    }
}
