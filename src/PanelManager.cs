/*
 * Drives UI panels through their Animators, with one main panel and one sub-panel open at a time.
 * Opening a panel activates it, raises it to the top sibling and sets its "Open" bool. It also
 * closes whatever was open before. Closing clears that bool and starts a coroutine that
 * deactivates the object only after the animator reaches the "Closed" state. Main panels also move
 * the EventSystem selection: opening one selects its first usable control, and closing it restores
 * what was selected before it opened. Sub-panels never touch the selection.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelManager : MonoBehaviour
{
	/// <summary>
	/// Panel opened automatically each time this component is enabled; null opens nothing.
	/// </summary>
	public Animator initiallyOpen;

	/// <summary>
	/// Hash of "Open", shared by every SetBool and GetBool call here, including those in the close
	/// coroutine.
	/// </summary>
	private int m_OpenParameterId;
	private Animator m_Open;
	private Animator m_SubOpen;
	/// <summary>
	/// Selection captured when the current main panel opened, handed back to the EventSystem when
	/// it closes.
	/// </summary>
	private GameObject m_PreviouslySelected;
	const string k_OpenTransitionName = "Open";
	const string k_ClosedStateName = "Closed";

	public void OnEnable()
	{
		// Computed before the null check, so the hash is ready for later OpenPanel calls even when
		// there is no initial panel.
		m_OpenParameterId = Animator.StringToHash (k_OpenTransitionName);

		if (initiallyOpen == null)
		    return;

		OpenPanel(initiallyOpen);
	}

	public void OpenPanel(Animator anim)
	{
		// Reopening the panel that is already current, or passing null, does nothing.
		if (m_Open == anim || anim == null)
			return;

        anim.gameObject.SetActive(true);
        // Read before CloseCurrent, because CloseCurrent moves the selection back to the older
        // saved object.
        var newPreviouslySelected = EventSystem.current.currentSelectedGameObject;

	    // Drawn after its siblings, so it renders on top of them.
	    anim.transform.SetAsLastSibling();


        CloseCurrent();

        // Stored only after CloseCurrent has used the old value, so closing this new panel returns
        // to the selection captured above.
        m_PreviouslySelected = newPreviouslySelected;

	    m_Open = anim;
	    // A panel without a controller simply stays active with no animation.
	    if (m_Open.runtimeAnimatorController != null) {
		    m_Open.SetBool (m_OpenParameterId, true);
	    }

        // May be null when no control qualifies, and then the selection is cleared.
        GameObject go = FindFirstEnabledSelectable(anim.gameObject);

	    SetSelected(go);
	}

    /// <summary>
    /// 打开子界面
    /// </summary>
    public void OpenSubPanel(Animator anim)
    {
        // An object that is already active is ignored. This differs from OpenPanel, which only
        // checks whether the panel is the current one.
        if (anim == null || anim == m_SubOpen || anim.gameObject.activeSelf)
            return;

        anim.gameObject.SetActive(true);

        anim.transform.SetAsLastSibling();

        // The incoming sub-panel is already active and on top before the previous one starts its
        // close animation.
        CloseCurrentSubPanel();

        m_SubOpen = anim;
        if (anim.runtimeAnimatorController != null)
        {
            anim.SetBool(m_OpenParameterId, true);
        }
    }

    /// <summary>
    /// 关闭子界面
    /// </summary>
    public void CloseSubPanel(Animator anim)
    {
        if (anim == null || !anim.gameObject.activeSelf)
            return;

        if (anim.runtimeAnimatorController != null)
        {
            // Setting Open to false starts the close animation; the coroutine below waits for it
            // to finish.
            anim.SetBool(m_OpenParameterId, false);
        }
        StartCoroutine(DisablePanelDeleyed(anim));

        // Cleared whatever animator was passed in, even if it is not the tracked sub-panel.
        m_SubOpen = null;
    }

    /// <summary>
    /// 关闭当前子界面
    /// </summary>
    public void CloseCurrentSubPanel()
    {
        if (m_SubOpen != null)
            CloseSubPanel(m_SubOpen);
    }

    public void ButtonClick()
    {
        GameSoundController.share.PlayButton();
    }

    /// <summary>
    /// 查找界面上存在的可交互控件
    /// </summary>
    static GameObject FindFirstEnabledSelectable(GameObject gameObject)
	{
		GameObject go = null;
		// Passing true also returns components on inactive children, but IsActive filters those
		// out below.
		var selectables = gameObject.GetComponentsInChildren<Selectable> (true);
		foreach (var selectable in selectables) {
			// Takes the first active, interactable Selectable in the order GetComponentsInChildren
			// returns them.
			if (selectable.IsActive () && selectable.IsInteractable ()) {
				go = selectable.gameObject;
				break;
			}
		}
		return go;
	}

    /// <summary>
    /// 关闭当前界面
    /// </summary>
	public void CloseCurrent()
	{
		if (m_Open == null)
			return;

		if (m_Open.runtimeAnimatorController != null) {
			m_Open.SetBool (m_OpenParameterId, false);
		}

		// Selection is restored at once, without waiting for the close animation to finish.
		SetSelected(m_PreviouslySelected);
		StartCoroutine (DisablePanelDeleyed (m_Open));
		m_Open = null;
	}

    /// <summary>
    /// 关闭当前界面（不加载动画）
    /// </summary>
    public void CloseCurrentImmediate()
    {
        if (m_Open == null)
            return;

        // Deactivated at once without the close animation, and the saved selection is not
        // restored.
        m_Open.gameObject.SetActive(false);
        m_Open = null;
    }

	IEnumerator DisablePanelDeleyed(Animator anim)
	{
		bool closedStateReached = false;
		bool wantToClose = true;

		// Without a controller the loop is skipped, so the object is deactivated at once.
		if (anim.runtimeAnimatorController!=null)
		{
			while (!closedStateReached && wantToClose)
			{
				// The state name is read only outside transitions, so a blend into "Closed" is not
				// yet counted as closed.
				if (!anim.IsInTransition(0))
					closedStateReached = anim.GetCurrentAnimatorStateInfo(0).IsName(k_ClosedStateName);
		
				// If Open is set true again while waiting, for example by reopening this panel,
				// the loop stops and the object is left active.
				wantToClose = !anim.GetBool(m_OpenParameterId);

				// Polls once per frame, at the end of the frame.
				yield return new WaitForEndOfFrame();
			}
		}
		
		if (wantToClose)
			anim.gameObject.SetActive(false);

	    yield return 0;
	}

	private void SetSelected(GameObject go) {
        EventSystem.current.SetSelectedGameObject(go);
        var standaloneInputModule = EventSystem.current.currentInputModule as StandaloneInputModule;
        // The selection is kept only with a StandaloneInputModule; with any other module, or none,
        // it is cleared again right away.
        if (standaloneInputModule!=null)
	        return;

        EventSystem.current.SetSelectedGameObject(null);
    }
}
