/*
 * The pause screen, shown by enabling this object. On enable it fills its stats texts from the
 * single-player controller, pauses the game and requests an ad between screens; its buttons resume
 * play, go home, or restart through the controller's Retry. The controller is taken from
 * GameController.share and cast to SingleModelController.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinglePauseUIManager : MonoBehaviour
{
    private MyAdsManager myAdsManager;
    public GameObject adsObject;

	public Text[] _infoTexts;

	public PanelManager _panelManager;
	private Animator _anim;

	private SingleModelController _controller;

	public void Start(){
		myAdsManager = adsObject.GetComponent<MyAdsManager>();

	}

	private void Awake()
	{
		_anim = this.gameObject.GetComponent<Animator>();
	}

	private void OnEnable()
	{
		// Each time it is enabled, the screen re-reads the controller and record, so the stats
		// match the moment of pausing.
		_controller = (SingleModelController)GameController.share;
		int record = GlobalData.share.GetSingleRecord(_controller._singleType);
		float correct = 0;
		// Accuracy is goals per shot as a percentage, truncated when shown. For example, 7 of 10
		// shots shows 70%, and zero shots shows 0%.
		if(_controller._player.Shots != 0)
		{
			correct = _controller._player.Goals * 100f / _controller._player.Shots;
		}
		// The texts are filled in a fixed order: score, record, shots, goals, clean goals,
		// accuracy, score again, then max combos. The array needs at least eight entries.
		int index = 0;
		_infoTexts[index++].text = _controller._player.Score.ToString();
		_infoTexts[index++].text = record.ToString();
		_infoTexts[index++].text = _controller._player.Shots.ToString();
		_infoTexts[index++].text = _controller._player.Goals.ToString();
		_infoTexts[index++].text = _controller._player.ClearGoals.ToString();
		_infoTexts[index++].text = ((int)correct).ToString() + "%";
		_infoTexts[index++].text = _controller._player.Score.ToString();
		_infoTexts[index++].text = _controller._player.MaxCombs.ToString();
        _controller.Pause();
        myAdsManager = adsObject.GetComponent<MyAdsManager>();
        myAdsManager.playAdBetweenInterfaces();
	}

	public void Home()
	{
		GameController.share.Resume();
		GameSceneManager.share.GotoMainMenuScene(MenuType.Main); 
	}

	public void Replay()
	{
		_panelManager.CloseSubPanel(_anim);
		// Passing 1 makes closing the level panel return to the pause menu.
		_controller.Retry(1);//控制器重置，播放动画
	}

	public void Continue()
	{
		GameController.share.Resume();
	}
}
