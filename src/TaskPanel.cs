using UnityEngine;

/// <summary>
/// The Missions menu: a TaskItem row for every mission. Go plays the mission in its mode, Get takes
/// a finished mission's bonus, Skip pays the skip cost for it (as MissionFailed.Skip) and finishes
/// it; a mission's bonus is taken once.
/// </summary>
public class TaskPanel : MonoBehaviour
{
	public TaskItem _itemPrefab;
	public Transform _content;

	void Start()
	{
		foreach (TaskProfile task in Task.all.Values)
		{
			TaskItem item = Instantiate(_itemPrefab, _content);
			item.InitItem(task);
			item.GoListener = Go;
			item.GetListener = t => { if (t.Finished) TakeBonus(t, 0, item); };
			item.SkipListener = t => TakeBonus(t, t.skipCost, item);
		}
	}

	void Go(TaskProfile task)
	{
		GameManager.share.playMode = ControllerMode.Single;
		GameManager.share.singleModeType = task.mode;
		GameManager.share.currentTask = TaskManager.share._currentTask = task;
		// The courts of the single-player page: S1 to S5 by mode.
		GameManager.share.sceneID = Mathf.Clamp((int)task.mode, 0, 4) + 1;
		GameSceneManager.share.Loading("S" + GameManager.share.sceneID);
	}

	/// <summary>
	/// Pays cost coins and gives the bonus; nothing when it was taken or coins are short.
	/// </summary>
	void TakeBonus(TaskProfile task, int cost, TaskItem item)
	{
		if (task.GetBonus || GlobalData.share.GetUserMoney(MoneyType.Coin) < cost)
			return;
		GlobalData.share.AddUserMoney(MoneyType.Coin, -cost);
		task.GetBonus = true;
		// A skipped mission counts as done.
		task.Finished = true;
		GlobalData.share.AddUserMoney(task.bonusType == TaskBonusType.Cash ? MoneyType.Cash : MoneyType.Coin, task.bonusCount);
		item.InitItem(task);
	}
}
