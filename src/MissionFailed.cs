/*
 * Failure panel for a single-player level. On enable it shows the level's objective and the reward
 * still on offer. Home returns to the main menu. Retry closes the panel and restarts through the
 * controller. Skip spends coins to skip the current task and claims its reward outright.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionFailed : MonoBehaviour {

    public Text _descText;
    public Text _rewardText;
    public Image _rewardImage;
    public Sprite[] _rewardSprite;
    public PanelManager _panelManager;
    Animator _anim;
    SingleModelController _controller;
    LevelProfile _level;
    // Use this for initialization
    public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	}
    void Awake()
    {
        _anim = gameObject.GetComponent<Animator>();
    }
    void OnEnable()
    {
        _controller = GameController.share as SingleModelController;
        _level = _controller.GetCurrentLevel();
        if (_level == null)
            return;
        // Replaying a finished level offers a tenth of the reward, using integer division: 100
        // shows 10, and 5 shows 0.
        int rewardBonusCount = _level.Finished ? _level.bonusCount / 10 : _level.bonusCount; 
        _descText.text =_level.Describe();
        _rewardText.text = rewardBonusCount.ToString();
        _rewardImage.sprite = _level.bonusType != LevelBonusType.Coin ? _rewardSprite[1] : _rewardSprite[0];
    }
    public void Home()
    {
        GameSoundController.share.PlayButton();
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }

    /// <summary>
    /// Returns silently when coins are below `skipCost`. Otherwise it deducts the cost, marks the
    /// task's reward as claimed, credits the task reward in cash or coins, and goes to the missions
    /// menu.
    /// </summary>
    public void Skip()
    {
        var task = TaskManager.share._currentTask;
        int money = GlobalData.share.GetUserMoney(MoneyType.Coin);
        if (money < task.skipCost)
            return;
        GlobalData.share.AddUserMoney(MoneyType.Coin, -task.skipCost);
        task.GetBonus = true;
        if (task.bonusType == TaskBonusType.Cash)
        {
            GlobalData.share.AddUserMoney(MoneyType.Cash, task.bonusCount);
        }
        else if (task.bonusType == TaskBonusType.Coin)
        {
            GlobalData.share.AddUserMoney(MoneyType.Coin, task.bonusCount);
        }

        GameSceneManager.share.GotoMainMenuScene(MenuType.Missions);


    }


    public void Retry()
    {
        GameSoundController.share.PlayButton();
        // The panel closes before the controller restarts the level.
        _panelManager.CloseSubPanel(_anim);
        _controller.Retry(2);
    }



}
