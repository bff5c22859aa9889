/*
 * One row in a mission list. It shows a task's text, reward and state, and hands the task to
 * whatever go, skip or reward handler its owner has set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskItem : MonoBehaviour
{
	public Text _title;
	public Text _desc;
	public Sprite[] _bonusSprites;
	public Image _bonusImage;
	public Text _bonusText;
	public GameObject _panel1;
	public GameObject _panel2;

	private TaskProfile _task;
	private System.Action<TaskProfile> _skipListener;
	private System.Action<TaskProfile> _getListener;
	private System.Action<TaskProfile> _goListener;

	public System.Action<TaskProfile> SkipListener
	{
		set
		{
			_skipListener = value;
		}
		get
		{
			return _skipListener;
		}
	}

	public System.Action<TaskProfile> GetListener
	{
		set
		{
			_getListener = value;
		}
		get
		{
			return _getListener;
		}
	}

	public System.Action<TaskProfile> GoListener
	{
		set
		{
			_goListener = value;
		}
		get
		{
			return _goListener;
		}
	}

	/// <summary>
	/// 初始化内容
	/// </summary>
	public void InitItem(TaskProfile t)
	{
		_task = t;
		_desc.text = _task.Describe();
		_title.text = "Mission " + t.id.ToString();
		// The reward sprite is picked by the bonus type's enum value, so _bonusSprites must follow
		// that enum's order.
		_bonusImage.sprite = _bonusSprites[(int)t.bonusType];
		_bonusText.text = t.bonusCount.ToString();
		// Exactly one panel shows: the first for unfinished tasks, the second for finished ones.
		_panel1.SetActive(!t.Finished);
		_panel2.SetActive(t.Finished);
	}

	public void GoTask()
	{
		GameSoundController.share.PlayButton();
		// Plays the click even when no handler is set; the task goes to the handler only when one
		// is present.
		if (_goListener != null)
		{
			_goListener(_task);
		}
	}

	public void Skip()
	{
		GameSoundController.share.PlayButton();
		if (_skipListener != null)
		{
			_skipListener(_task);
		}
	}

	public void GetReward()
	{
		GameSoundController.share.PlayButton();
		if (_getListener != null)
		{
			_getListener(_task);
		}
	}
}
