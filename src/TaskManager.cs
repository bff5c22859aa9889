using UnityEngine;

/// <summary>
/// Holds the mission chosen for play in a static instance set in Awake, and clears it in Start.
/// </summary>
public class TaskManager : MonoBehaviour
{
	public static TaskManager share;

	public TaskProfile _currentTask;

	private void Awake()
	{
		share = this;
	}

	private void Start()
	{
		_currentTask = null;
	}
}
