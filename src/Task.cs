/*
 * Registers each task's profile in a shared dictionary keyed by its position among its siblings,
 * then destroys the object outside the editor.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏中的任务，肉眼编辑完成
/// </summary>
public class Task : MonoBehaviour
{
	//任务的属性
	public TaskProfile profile;

	//静态的任务字典
	public static Dictionary<int, TaskProfile> all = new Dictionary<int, TaskProfile>();

	private void Awake()
	{
		// Ids start at 1: the first child gets 1. If an id is already registered, the first
		// profile stays and later ones are ignored.
		profile.id = transform.GetSiblingIndex() + 1;
		if (!all.ContainsKey(profile.id))
		{
			all.Add(profile.id, profile);
		}
		//销毁对象，以免成绩被修改
		if (!Application.isEditor)
		{
			Destroy(this.gameObject);
		}
	}
}
