/*
 * Runs one single-player round from countdown to result. ShootBase events for shots, goals and
 * misses drive the scoring in OnGoal, which also charges an energy meter; at full energy, points
 * are doubled until the meter drains back to zero. Once the round starts, Update drains that
 * energy and times the hoop bonus. In level or mission play, each goal or miss is checked against
 * the target, and reaching it opens the success or failure dialog. StartGame resets state and
 * holds per-frame work by leaving _isTimeOut true. PlayImmediate then runs the three-second
 * countdown, and GameStarted starts the round and, in TIME mode, the one-second timer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;


public class SingleModelController: GameController
{
	/// <summary>
	/// 模式
	/// </summary>
	public SingleType _singleType;

	/// <summary>
	/// 玩家
	/// </summary>
	public GamePlayer _player;

	/// <summary>
	/// 倒计时显示
	/// </summary>
	public Text _countDownText;

	/// <summary>
	/// 积分提示
	/// </summary>
	public PlusScoreText _plusScoreText;

	/// <summary>
	/// 菜单管理器
	/// </summary>
	public PanelManager _menuManager;
	
	/// <summary>
	/// 主菜单
	/// </summary>
	public Animator _mainMenu;
	
	/// <summary>
	/// 待机菜单
	/// </summary>
	public Animator _extraMenu;

	/// <summary>
	/// 游戏结束菜单
	/// </summary>
	public Animator _gameOverMenu;

	/// <summary>
	/// 成绩显示
	/// </summary>
	public Animator _missionDisplay;

	/// <summary>
	/// 任务目标完成
	/// </summary>
	public Animator _missionSucceed;

	/// <summary>
	/// 任务目标失败
	/// </summary>
	public Animator _missionFailed;

	/// <summary>
	/// 暂停菜单
	/// </summary>
	public Animator _pauseMenu;

	/// <summary>
	/// 时间显示
	/// </summary>
	public Text _timeText;

	/// <summary>
	/// 游戏时间限制，秒为单位
	/// </summary>
	public int _gameTime = 60;

	/// <summary>
	/// 每次进球增加的能量
	/// </summary>
	public int _energyIncreaseAmp = 40;

	/// <summary>
	/// 能量衰减倍率
	/// </summary>
	public int _energyDecreaseAmp = 10;

	/// <summary>
	/// 剩余时间，秒
	/// </summary>
	protected int _leftTime;
	/// <summary>
	/// Writing this property also refreshes _timeText, so bonus seconds added in OnGoal show on
	/// screen at once.
	/// </summary>
	protected int LeftTime
	{
		get 
		{ 
			return _leftTime; 
		}
		set
		{
			_leftTime = value;
			if (_timeText != null)
			{
				_timeText.text = _leftTime.ToString();
			}
		}
	}

	/// <summary>
	/// 显示球数文本
	/// </summary>
	public Text _ballText;

	/// <summary>
	/// 球数
	/// </summary>
	public int _ballCount;

	/// <summary>
	/// 剩余球数
	/// </summary>
	protected int _leftBall;
	/// <summary>
	/// Writing this property also refreshes _ballText; the Unity object test skips the refresh when
	/// no text is assigned.
	/// </summary>
	protected int LeftBall
	{
		get
		{
			return _leftBall;
		}
		set
		{
			_leftBall = value;
			if (_ballText)
			{
				_ballText.text = _leftBall.ToString();
			}

		}
	}

	/// <summary>
	/// 返回玩家的成绩
	/// </summary>
	/// <returns>The score.</returns>
	public int GetScore()
	{
		return _player.Score;
	}

	/// <summary>
	/// 当前关卡信息
	/// </summary>
	protected LevelProfile curLevel;

	/// <summary>
	/// 返回当前关卡信息
	/// </summary>
	public LevelProfile GetCurrentLevel()
	{
		return curLevel;
	}

	/// <summary>
	/// 当前关卡是否为限时或限球模式， 竞赛模式为false
	/// </summary>
	protected bool _isLevelMode;

	/// <summary>
	/// 当前关卡是否已经完成了
	/// </summary>
	protected bool _isLevelFinished;

	/// <summary>
	/// 关卡开始UI
	/// </summary>
	public GameObject _levelStartPanelPrefab;

	/// <summary>
	/// 关卡目标面板
	/// </summary>
	public LevelTargetPanel _levelTargetPanel;

	/// <summary>
	/// 关卡奖励
	/// </summary>
	public int levelBonus;

	protected TaskProfile _currentTask;
	protected bool _isTaskMode;
	protected bool _isTaskFinished;

	protected int _curHoopBonusCond;
	protected int _curHoopBonusTimer;
	float _energyUpdateTime;

	protected bool _bonusWillShow;
	protected bool _bonusWillHide;
	protected float _bonusUpdateTime;

	/// <summary>
	/// 奖励条件
	/// </summary>
	protected RewardCond _rewardCond;

	/// <summary>
	/// The canvas.
	/// </summary>
	protected Transform _canvas;

	/// <summary>
	/// Game timer
	/// </summary>
	IEnumerator GameTimer()
	{
		// Ticks once a second until time runs out, and plays an alert on each of the last five
		// seconds (5 down to 1).
		while (!_isTimeOut)
		{
			yield return new WaitForSeconds(1);
			LeftTime--;
			if (LeftTime > 0 && LeftTime <= 5)
			{
				GameSoundController.share.PlayTimeAlert();
			}
			if (LeftTime <= 0)
			{
				GameSoundController.share.PlayEnd();
				_isTimeOut = true;
				// TimeOut is called here only when no ball is in flight.
				if (!_player.shootor.BallIsShooting)
					TimeOut();
				break;
			}
		}
		yield return 0;
	}

	/// <summary>
	/// Each subscription here is removed in OnDisable, so a disabled controller gets no shot, goal
	/// or bonus events.
	/// </summary>
	protected void OnEnable()
	{
		ShootBase.EventOnGoal += BallOnGoal;
		ShootBase.EventOnFail += BallOnFail;
		ShootBase.EventShoot += OnShoot;
		HoopCore.EventBonusShow += HoopBonusShow;
	}

	protected void OnDisable()
	{
		ShootBase.EventOnGoal -= BallOnGoal;
		ShootBase.EventOnFail -= BallOnFail;
		ShootBase.EventShoot -= OnShoot;
		HoopCore.EventBonusShow -= HoopBonusShow;
	}

	protected void Start()
	{
		base.Start();
		// Looks up the UI canvas, which Retry uses as the parent for the level panel.
		_canvas = GameObject.FindGameObjectWithTag("Canvas").transform;
		_singleType = GameManager.share.singleModeType;
		_currentTask = GameManager.share.currentTask;
		// A round counts as a mission whenever GameManager holds a current task, and as a level
		// whenever it holds a current level.
		_isTaskMode = _currentTask != null;

		curLevel = GameManager.share.currentLevel;
		_isLevelMode = curLevel != null;
		//生成球
		GameObject go = Instantiate(Resources.Load("Prefabs/Player", typeof(GameObject))) as GameObject;
		// The player prefab is loaded from Resources, and its ShootBase is placed at the position
		// HoopCore gives before the ball is set up.
		_player.shootor = go.GetComponent<ShootBase>();
		_player.shootor.transform.position = HoopCore.share.PlayerPosition;
		_player.InitBall();

		_rewardCond = new RewardCond();
	}

	private void Update()
	{
		// _isTimeOut stays true from StartGame until GameStarted, so energy and bonus timing only
		// run during live play.
		if (_isTimeOut)
			return;
		EnergyUpdate();
		BonusUpdate();
	}

	void EnergyUpdate()
	{
		// Energy drops in 0.1 second steps. With _energyDecreaseAmp 10, each step removes 1 point,
		// so a full 100 drains in about 10 seconds.
		if (_energyUpdateTime < 0.1f)
		{
			_energyUpdateTime += Time.deltaTime;
			return;
		}
		_energyUpdateTime = 0;
		if (_player.Energy > 0)
		{
			_player.Energy -= 0.1f * _energyDecreaseAmp;
			// The doubled score ends only when Energy reads exactly 0 after a step.
			if (_player.Energy == 0)
			{
				_player.ScoreFactor = 1;
				_player.EnergyBonus = false;
			}
		}
	}


	void BonusUpdate()
	{
		_bonusUpdateTime += Time.deltaTime;
		// The elapsed time keeps growing while a bonus is on show, but it is only compared while
		// none is shown.
		if (HoopCore.share.IsBonusShow == false)
		{
			// The threshold comes from ResetHoopBonusCondition and is 4 to 7 seconds. Once it is
			// passed, the show waits until no ball is in flight.
			if (_bonusUpdateTime >= _hoopBonusCond)
			{
				_bonusWillShow = true;
			}
			if (_bonusWillShow && _player.shootor.BallIsShooting == false)
			{
				_bonusUpdateTime = 0;
				_bonusWillShow = false;
				HoopCore.share.ShowBonus();
			}
		}
	}

	/// <summary>
	/// 用户点击游戏开始按钮开始游戏
	/// </summary>
	public void Play()
	{
		_menuManager.CloseCurrentSubPanel();
		PlayImmediate();
	}


	/// <summary>
	/// 立即开始游戏
	/// </summary>
	public void PlayImmediate()
	{
		// Ignored once the game has started, so repeated taps cannot start a second countdown.
		if (_isGameStart)
			return;
		_menuManager.OpenPanel(_mainMenu);
		StartCoroutine(CountDown());
	}

	/// <summary>
	/// 准备倒计时开始游戏
	/// </summary>
	/// <returns>The down.</returns>
	IEnumerator CountDown()
	{
		// Signals a not-started state while the countdown runs, and waits a frame before the
		// sounds and text begin.
		GameController.EventGameStart(false);
		yield return new WaitForEndOfFrame();
		GameSoundController.share.PlayBegin();
		_countDownText.transform.gameObject.SetActive(true);
		// Shows 3, 2 and 1, then stops. WaitForSeconds counts scaled time, so a wait of
		// Time.timeScale gives each digit about one real second.
		int time = 3;
		do
		{
			GameSoundController.share.PlayCountDown();
			_countDownText.text = time.ToString();
			time--;
			yield return new WaitForSeconds(Time.timeScale); //这里设置这么久，要比动画的时间要小
		}while (time != 0);

		_countDownText.transform.gameObject.SetActive(false);
		GameStarted();
		yield break;
	}

	/// <summary>
	/// 游戏正式开始，这时候玩家可以射击了
	/// </summary>
	void GameStarted()
	{
		// Shooting is enabled here, and clearing _isTimeOut lets Update begin its energy and bonus
		// work.
		GameController.EventGameStart(true);
		_isTimeOut = false;
		if (_gameModel == GameModel.TIME)
			StartCoroutine(GameTimer());
	}


	/// <summary>
	/// 用于重新开始
	/// 参数i为1则从暂停界面隐藏返回，0为结束界面隐藏返回
	/// </summary>
	public void Retry(int i)
	{
		// With a level, a LevelDetailPanel for curLevel is shown on top of the canvas. Closing it
		// returns to the pause menu when i is 1, or to the main menu otherwise.
		GameSoundController.share.PlayJump(0);
		// Without a level (a plain round or a mission) the round starts again in the same mode.
		if (curLevel == null)
		{
			StartGame();
			return;
		}
		GameObject go = GameObject.Instantiate(_levelStartPanelPrefab);
		go.transform.SetParent(_canvas);
		go.transform.SetAsLastSibling();
		LevelDetailPanel panel = go.GetComponent<LevelDetailPanel>();
		panel.Init(curLevel);
		if (i == 1)
		{
			panel.AddCloseListener(() =>
			                       {
				_menuManager.OpenSubPanel(_pauseMenu);
			});
		}
		else
		{
			panel.AddCloseListener(() =>
			                       {
				GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
			});
		}
	}

	/// <summary>
	/// 玩家射门成功
	/// </summary>
	void BallOnGoal(GoalType type, ShootBase shootor)
	{
		// The streak counter rises before scoring, so OnGoal's MaxCombs update and LevelChecking
		// see the new value.
		_combs++;
		OnGoal(type);
		LevelChecking();
		TaskChecking();
	}

	/// <summary>
	/// 玩家射门失败，没有进入篮球筐
	/// </summary>
	/// <param name="shootor">Shootor.</param>
	void BallOnFail(ShootBase shootor)
	{
		// A miss resets both the goal streak and the clean-shot streak before the level and
		// mission checks.
		_combs = 0;
		_player.ClearCombs = 0;
		OnFail();
		LevelChecking();
		TaskChecking();
	}

	void OnShoot(ShootBase shootor)
	{
		_player.Shots++;
		BallShoot();
	}

	void HoopBonusShow(bool isShow)
	{
		if (isShow)
		{
			// A shown bonus turns on its tip and sound. A hidden one restarts the bonus timer with
			// a new delay through HoopHide.
			_bonusActiveTip.SetActive(true);
			GameSoundController.share.HoopBonusShow();
		}
		else
		{
			HoopHide();
		}
	}

	/// <summary>
	/// 进球
	/// </summary>
	public virtual void OnGoal(GoalType type)
	{
		_player.Goals++;
		int sc = 0;//获得的每一球的分数
		// Base points are 3 for a CLEAR goal and 2 for any other, times ScoreFactor (1, or 2 while
		// the energy bonus is on). Only CLEAR goals keep the clean streak going.
		if (type == GoalType.CLEAR)
		{
			_rewardCond.clearGoals++;
			_player.ClearGoals++;
			_player.ClearCombs++;
			sc = 3 * _player.ScoreFactor;
		}
		else if (type == GoalType.HOOP)
		{
			_player.ClearCombs = 0;
			_rewardCond.hoopGoals++;
			_player.HoopGoals++;
			HoopCore hc = HoopCore.share;
			if (hc.IsBonusShow)
			{
				if (hc.BonusType == HoopBonusType.SCORE)
				{
					// A score bonus adds BonusValue to the base of 2. The index BonusValue / 2 - 1
					// maps 2, 4 and 6 to slots 0, 1 and 2, clamped to that range. For example,
					// BonusValue 4 at factor 2 scores (2+4)*2 = 12 and counts in hoopBonus[1].
					sc = (2 + HoopCore.share.BonusValue) * _player.ScoreFactor;
					int index = HoopCore.share.BonusValue / 2 - 1;
					index = Mathf.Clamp(index, 0, 2);
					_player.hoopBonus[index]++;
				}
				else if (hc.BonusType == HoopBonusType.BALL)
				{
					sc = 2 * _player.ScoreFactor;
					// Ball and time bonuses score the normal 2 points and count in slots 3 and 4.
					// The Bonus_Ball and Bonus_Time targets read those slots.
					LeftBall += HoopCore.share.BonusValue;
					_player.hoopBonus[3]++;
				}
				else if (hc.BonusType == HoopBonusType.TIME)
				{
					sc = 2 * _player.ScoreFactor;
					LeftTime += HoopCore.share.BonusValue;
					_player.hoopBonus[4]++;
				}
				_bonusGetTip.SetActive(true);
				// A collected bonus is hidden at once, so it pays only for the first hoop goal
				// while it shows.
				hc.HideBonus();
			}
			else
			{
				sc = 2 * _player.ScoreFactor;
			}
		}
		else
		{
			_player.ClearCombs = 0;
			sc = 2 * _player.ScoreFactor;
		}

		_player.Score += sc;
		_rewardCond.score += sc;
		string desc = string.Empty;
		if (type == GoalType.CLEAR)
			desc = "PERFECT SHOT!";

		// The goal type is passed as an int to choose the popup style; only CLEAR goals get a
		// description.
		_plusScoreText.SetDesc(desc, (int)type);
		_plusScoreText.SetScore("+" + sc.ToString() + " pts!", (int)type);
		_plusScoreText.gameObject.SetActive(true);
		//发射出加分效果
		if (!_player.EnergyBonus)
		{
			_player.Energy += _energyIncreaseAmp;
			if (_player.Energy == 100)
			{
				GameSoundController.share.PlayComboFire();
				_player.ScoreFactor = 2;
				_player.EnergyBonus = true;
			}
		}
		// Records the longest run of goals without a miss.
		if (_combs > _player.MaxCombs)
			_player.MaxCombs = _combs;
		HoopCore.share.PlayGoalEffect((int)type);
	}

	/// <summary>
	/// 超时
	/// </summary>
	public virtual void TimeOut()
	{
		_isTimeOut = true;
		// Sets LeftTime to 0 so the display reads 0, whether time ran out or the round was cut
		// short.
		LeftTime = 0;
		StartCoroutine(TimeOutWait());
	}

	public virtual int GetReward()
	{
		return _rewardCond.GetReward();
	}

	public virtual void OnFail()
	{
	}

	public virtual void TimeOutDoSomething()
	{

	}

	public virtual void BallShoot(){
	}

	IEnumerator TimeOutWait()
	{
		// After a one-second pause the goal and bonus tips are hidden, then TimeOutDoSomething
		// runs as the hook for derived controllers.
		yield return new WaitForSeconds(1);
		_bonusGetTip.gameObject.SetActive(false);
		_bonusActiveTip.gameObject.SetActive(false);
		_plusScoreText.gameObject.SetActive(false);
		TimeOutDoSomething();
	}

	/// <summary>
	/// 控制器开始工作，可以允许用户射击了
	/// </summary>
	public override void StartGame()
	{
		base.StartGame();
		// Stops any running countdown, timer or delayed dialog from an earlier round before the
		// state is reset.
		StopAllCoroutines();
		Resume(); //也有可能从暂停界面返回
		// Holds Update's energy and bonus work until the countdown ends in GameStarted.
		_isTimeOut = true;
		_videoReliveTimes = 0;
		HoopCore.share.HideBonus();
		_bonusGetTip.gameObject.SetActive(false);
		_bonusActiveTip.gameObject.SetActive(false);
		_player.Reset();

		// In level mode the level may override _gameTime and _ballCount, and the level start is
		// reported to GameSDKManager.
		if (_isLevelMode)//如果如果是限时或限球模式，初始化关卡数据，否则为竞技模式
		{
			InitLevelData();
			GameSDKManager.share.UmengStartLv("stage_" + curLevel.id);
		}
	}

	public override void GameOver()
	{
		// The stored record for this single mode is replaced only when the new score is higher; a
		// tie keeps the old record.
		int record = GlobalData.share.GetSingleRecord(_singleType);
		if (_player.Score > record)
		{
			GlobalData.share.SingleRecordFlush(_singleType, _player.Score);
		}
	}

	public override void ResetHoopBonusCondition()
	{
		// Random.Range on ints excludes the upper bound, so the bonus delay is 4, 5, 6 or 7
		// seconds.
		_hoopBonusCond = Random.Range(4, 8);
	}

	public override void HoopHide()
	{
		ResetHoopBonusCondition();
		_bonusUpdateTime = 0;
	}

	/// <summary>
	/// 复活
	/// </summary>
	/// <param name="extra">游戏时间，以秒为单位</param>
	public override void Relive(int extra, bool isVideo = false)
	{
		base.Relive(extra, isVideo);

		// Only relives granted through video are counted in _videoReliveTimes.
		if (isVideo)
		{
			_videoReliveTimes++;
		}
	}

	/// <summary>
	/// 任务检查
	/// </summary>
	protected void TaskChecking()
	{
		if (_currentTask == null)
			return;
		TaskTargetType type = _currentTask.targetType;
		int target = _currentTask.target;
		switch (type)
		{
			case TaskTargetType.ScoreAtLeast:
				if (_player.Score >= target)
					TaskFinished();
				break;
			// An exact-score target passes on a match and fails as soon as the score overshoots.
			case TaskTargetType.ScoreExactly:
				if (_player.Score == target)
					TaskFinished();
				else if (_player.Score > target)
					TaskFailed();
				break;
			case TaskTargetType.GoalsAtLeast:
				if (_player.Goals >= target)
					TaskFinished();
				break;
			case TaskTargetType.ClearGoalsAtLeast:
				if (_player.ClearGoals >= target)
					TaskFinished();
				break;
			case TaskTargetType.HoopGoals:
				if (_player.HoopGoals >= target)
					TaskFinished();
				break;
			// Mission combos use the player's best streak (MaxCombs), which never drops within a
			// round, so a broken streak does not undo progress.
			case TaskTargetType.MaxCombos:
				if (_player.MaxCombs >= target)
					TaskFinished();
				break;
			case TaskTargetType.ClearCombos:
				if (_player.ClearCombs >= target)
					TaskFinished();
				break;
			case TaskTargetType.Bonus:
				if (_player.HoopBonusCount >= target)
					TaskFinished();
				break;
			case TaskTargetType.Bonus_2P:
				if (_player.hoopBonus[0] >= target)
					TaskFinished();
				break;
			case TaskTargetType.Bonus_4P:
				if (_player.hoopBonus[1] >= target)
					TaskFinished();
				break;
			case TaskTargetType.Bonus_6P:
				if (_player.hoopBonus[2] >= target)
					TaskFinished();
				break;
			case TaskTargetType.Bonus_Ball:
				if (_player.hoopBonus[3] >= target)
					TaskFinished();
				break;
			case TaskTargetType.Bonus_Time:
				if (_player.hoopBonus[4] >= target)
					TaskFinished();
				break;
			// Misses are shots minus goals. Reaching the mission's count fails the mission and
			// never finishes it.
			case TaskTargetType.FailedShots:
				if (_player.Shots - _player.Goals >= target)
					TaskFailed();
				break;
		}
	}

	protected void TaskFinished()
	{
		_isTaskFinished = true;
		_currentTask.Finished = true;
		// Stopping coroutines halts the game timer, so time cannot run out behind the result
		// dialog.
		StopAllCoroutines();
		GameController.EventGameStart(false);
		_menuManager.OpenSubPanel(_missionSucceed);
	}

	protected void TaskFailed()
	{
		_isTaskFinished = false;
		StopAllCoroutines();
		GameController.EventGameStart(false);
		_menuManager.OpenSubPanel(_missionFailed);
	}

	/// <summary>
	/// 初始化关卡数据
	/// </summary>
	protected void InitLevelData()
	{
		_levelTargetPanel.gameObject.SetActive(true);
		_levelTargetPanel.InitWithLevel(curLevel);
		HoopCore.share.SetPercent(curLevel.bonusProb);
		// A zero limit keeps the scene's own _gameTime or _ballCount.
		if (curLevel.limitTime != 0)
		{
			_gameTime = curLevel.limitTime;
		}
		if (curLevel.limitBall != 0)
		{
			_ballCount = curLevel.limitBall;
		}
	}

	/// <summary>
	/// 关卡额外的检测
	/// </summary>
	protected void LevelChecking()
	{
		if (curLevel == null)
			return;
		LevelTargetType type = curLevel.targetType;
		int target = curLevel.target;
		// The value for the target type is kept and sent to the target panel after the switch on
		// every check, even if the level ended.
		int result = 0;//当前的分数，或者进球数
		switch (type)
		{
			case LevelTargetType.ScoreAtLeast:
				result = _player.Score;
				if (_player.Score >= target)
					LevelFinished();
				break;
			case LevelTargetType.ScoreExactly:
				result = _player.Score;
				if (_player.Score == target)
					LevelFinished();
				else if (_player.Score > target)
					LevelFailed();
				break;
			case LevelTargetType.GoalsAtLeast:
				result = _player.Goals;
				if (_player.Goals >= target)
					LevelFinished();
				break;
			case LevelTargetType.ClearGoalsAtLeast:
				result = _player.ClearGoals;
				if (_player.ClearGoals >= target)
					LevelFinished();
				break;
			case LevelTargetType.HoopGoals:
				result = _player.HoopGoals;
				if (_player.HoopGoals >= target)
					LevelFinished();
				break;
			case LevelTargetType.MaxCombos:
				// Unlike TaskChecking, the level combo target reads the current streak _combs,
				// which a miss resets to 0.
				result = _combs;
				if (_combs >= target)
					LevelFinished();
				break;
			case LevelTargetType.ClearCombos:
				result = _player.ClearCombs;
				if (_player.ClearCombs >= target)
					LevelFinished();
				break;
			case LevelTargetType.Bonus:
				result = _player.HoopBonusCount;
				if (_player.HoopBonusCount >= target)
					LevelFinished();
				break;
			case LevelTargetType.Bonus_2P:
				result = _player.hoopBonus[0];
				if (_player.hoopBonus[0] >= target)
					LevelFinished();
				break;
			case LevelTargetType.Bonus_4P:
				result = _player.hoopBonus[1];
				if (_player.hoopBonus[1] >= target)
					LevelFinished();
				break;
			case LevelTargetType.Bonus_6P:
				result = _player.hoopBonus[2];
				if (_player.hoopBonus[2] >= target)
					LevelFinished();
				break;
			case LevelTargetType.Bonus_Ball:
				result = _player.hoopBonus[3];
				if (_player.hoopBonus[3] >= target)
					LevelFinished();
				break;
			case LevelTargetType.Bonus_Time:
				result = _player.hoopBonus[4];
				if (_player.hoopBonus[4] >= target)
					LevelFinished();
				break;
			// Reaching the miss count fails the level, as in TaskChecking; a round that runs out
			// without it failing finishes it.
			case LevelTargetType.FailedShots:
				result = _player.Shots - _player.Goals;
				if (_player.Shots - _player.Goals >= target)
					LevelFailed();
				break;
		}
		_levelTargetPanel.RefreshTarget(result);
	}

	protected void LevelFinished(bool fastShow=false)
	{
		GameSDKManager.share.UmengFinishLv("stage_" + curLevel.id);
		StopAllCoroutines();
		GameController.EventGameStart(false);
		_isLevelFinished = true;
		// The first clear pays the full bonusCount, and later clears pay a tenth with integer
		// division, so 25 pays 2.
		if (!curLevel.Finished)//初次通关
		{
			curLevel.Finished = true;
			levelBonus = curLevel.bonusCount;
		}
		else
		{
			levelBonus = curLevel.bonusCount/10;
		}
		GlobalData.share.AddUserMoney(MoneyType.Coin, levelBonus);

		/*刷新当前的journey关卡*/
		int currentID = GlobalData.share.GetCurrentJourneyLevel();
		// The journey pointer moves on and one energy is granted only when the level just cleared
		// is the current one.
		if (curLevel.id == currentID)
		{
			GlobalData.share.SetCurrentJourneyLevel(curLevel.id + 1);
			EnergyAssistant.share.AddEnergy(1);
		}

		if (!fastShow)
		{
			//延迟0.5秒，播放特效
			StartCoroutine(WaitForDialog(_missionSucceed));
		}
		else
		{
			_menuManager.OpenSubPanel(_missionSucceed);
		}
	}

	IEnumerator WaitForDialog(Animator dialog)
	{
		yield return new WaitForSeconds(0.5f);
		_menuManager.OpenSubPanel(dialog);
	}

	protected void LevelFailed(bool fastShow=false)
	{
		GameSDKManager.share.UmengFailLv("stage_" + curLevel.id, string.Empty);
		StopAllCoroutines();
		GameController.EventGameStart(false);
		if (!fastShow)
		{
			StartCoroutine(WaitForDialog(_missionFailed));
		}
		else
		{
			_menuManager.OpenSubPanel(_missionFailed);
		}
		_isLevelFinished = false;
	}
}
