/*
 * Shows a text message with confirm and cancel buttons, passing the dialog's GameObject to
 * whichever callback was stored. Cancelling deactivates the object, and OnDisable then destroys
 * it. Confirming leaves the dialog open, so closing it is up to the confirm callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ConfirmDialog : MonoBehaviour
{
    public Text _content;

	private Action<GameObject> _confirmListener;
    private Action<GameObject> _cancelListener;

	void OnDisable()
	{
		Destroy(this.gameObject);
	}
	// Use this for initialization
	void Start()
	{
		this.transform.localPosition = Vector3.zero;
		this.transform.localScale = Vector3.one;
		RectTransform rect = this.gameObject.GetComponent<RectTransform>();
		rect.sizeDelta = new Vector2(4, 4);
	}

	public void SetContent(string desc)
	{
		this._content.text = desc;
	}

	public void AddConfirmListener(Action<GameObject> listener)
	{
		// Each call replaces the earlier listener rather than adding to it.
		this._confirmListener = listener;
	}
    public void AddCancelListener(Action<GameObject> listener)
    {
        this._cancelListener = listener;
    }
    public void ConfirmCallback()
    {
        GameSoundController.share.PlayButton();
        if (this._confirmListener != null)
        {
            this._confirmListener(this.gameObject);
        }
    }

    public void CancelCallBack()
    {
        GameSoundController.share.PlayButton();
        // Deactivating triggers OnDisable and Destroy, but Unity destroys at the end of the frame,
        // so the listener below still gets a live object.
        this.gameObject.SetActive(false);
        if (this._cancelListener != null)
        {
            this._cancelListener(this.gameObject);
        }
    }
}
