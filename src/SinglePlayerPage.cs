/*
 * Shows the saved record for each of six single-player modes and starts a chosen mode with its
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinglePlayerPage : MonoBehaviour
{
	public Text[] records;

	private void OnEnable()
	{
		// Reads the records for SingleType values 0 to 5, so records needs at least six entries.
		for(int i=0; i<6; ++i)
		{
			int record = GlobalData.share.GetSingleRecord((SingleType)i);
			records[i].text = record.ToString();
		}
	}

	public void GotoScene(int type)
	{
		// Clears any current mission, so the next round runs in plain single mode.
		TaskManager.share._currentTask = null;
		GameManager.share.playMode = ControllerMode.Single;
		GameManager.share.singleModeType = (SingleType)type;
		// Types 0 to 4 load scenes S1 to S5, and any higher type is clamped, so type 5 also loads
		// S5.
		GameManager.share.sceneID = Mathf.Clamp(type, 0, 4) + 1;
		GameSceneManager.share.Loading("S" + GameManager.share.sceneID.ToString());
	}
}
