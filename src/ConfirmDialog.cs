using System;
using UnityEngine;
using UnityEngine.UI;


public class ConfirmDialog : MonoBehaviour
{
    public UnityEngine.UI.Text _content;

	private Action<UnityEngine.GameObject> _confirmListener;
    private Action<UnityEngine.GameObject> _cancelListener;

	void OnDisable()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}
	// Use this for initialization
	void Start()
	{
		this.transform.localPosition = UnityEngine.Vector3.zero;
		this.transform.localScale = UnityEngine.Vector3.one;
		UnityEngine.RectTransform rect = this.gameObject.GetComponent<UnityEngine.RectTransform>();
		rect.sizeDelta = new UnityEngine.Vector2(4, 4);
	}

	public void SetContent(string desc)
	{
		this._content.text = desc;
	}

	public void AddConfirmListener(Action<UnityEngine.GameObject> listener)
	{
		// Replaces any earlier listener; only one is kept.
		this._confirmListener = listener;
	}
    public void AddCancelListener(Action<UnityEngine.GameObject> listener)
    {
        this._cancelListener = listener;
    }
    public void ConfirmCallback()
    {
        GameSoundController.share.PlayButton();
        // Confirm leaves the dialog open; the listener must close it.
        if (this._confirmListener != null)
        {
            this._confirmListener(this.gameObject);
        }
    }

    public void CancelCallBack()
    {
        GameSoundController.share.PlayButton();
        // Hiding runs OnDisable, which destroys the dialog; Destroy waits until frame end, so the
        // listener still gets a live object.
        this.gameObject.SetActive(false);
        if (this._cancelListener != null)
        {
            this._cancelListener(this.gameObject);
        }
    }
}
