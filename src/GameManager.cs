/*
 * Runs a boxing match game from one MonoBehaviour. Awake spawns the player and enemy athletes,
 * hands them to the PlayMaker FSM and creates the static league, association and simulator
 * objects. Start loads saved stats, builds the state graph and selects the menu mode. Each frame,
 * Update drives the current GameMode's boxers and then the StateMachine. Hits go from TryToHit
 * through the mode's attack result into NewProcHit or the mega punch path, which updates the
 * combo, damage and first-hit fields that the reward calculations read later. Purchases check
 * funds locally, call HSPHelper.RemoveMoney, and apply their effect only in its callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using HutongGames.PlayMaker;


/// <summary>
/// Other code reaches this object through the static instance. Most members dereference player,
/// enemy, curGameMode and Constants.instance without null checks, so they assume Awake and Start
/// have already run.
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake. Creating a second GameManager would replace this reference with the newer
	/// object.
	/// </summary>
	public static GameManager instance;
	/// <summary>
	/// Created in Awake and shared as a static, so it outlives this component instance; StartGame,
	/// hit handling and purchases all report through it.
	/// </summary>
	public static GameEventHandler eventHandler;

	/// <summary>
	/// These three statics are created in Awake. Start calls Load on the league manager and the
	/// association, and other code reads all three through the static properties further down.
	/// </summary>
	protected static LeagueManager _LeagueManager;
	protected static BoxerAssociation _theAssociation;
	protected static MatchSimulator _theSimulator;

	protected MatchMission _matchMission = new MatchMission();
	protected AchievementManager _achievements = new AchievementManager();
	/// <summary>
	/// Set in Start only when Constants.instance._Skills is a prefab that instantiates into an
	/// object carrying a SkillManager; otherwise it stays null, which is why Start, BuySkill and
	/// OnApplicationPause test it first.
	/// </summary>
	protected static SkillManager _skillManager;
	/// <summary>
	/// Built in Start from the ring center and extents in Constants and exposed read-only through
	/// boundRing.
	/// </summary>
	protected Bounds _boundRing;

	protected bool _isPaused;
	public GameMode[] _gameModes;
    public RoundGirl _roundGirl;
	/// <summary>
	/// Null when SelectMode finds no mode with the requested ID; Update then skips both boxer and
	/// state updates.
	/// </summary>
	protected GameMode _curGameMode;
	/// <summary>
	/// Target mode and panel stored by ChangeMode and applied later by OnMenuFadeIn;
	/// OnMenuFadeInEnd clears the panel name.
	/// </summary>
	protected GameModeID _changeMode;
	protected string _changePanel = string.Empty;
	/// <summary>
	/// Holds one state per GameStateID, registered in InitGameStates, with transitions keyed by
	/// StateInputID values.
	/// </summary>
	protected StateMachine _stateMachine = new StateMachine();
	/// <summary>
	/// Kept with its concrete type so ProcMegaPunchSuccess can hand it the hitter and target before
	/// entering the state.
	/// </summary>
	protected MegaPunchState _mpState;
	/// <summary>
	/// Each value, cast to int, is the ID of one state built in InitGameStates and is what
	/// CheckGameState and curStateID compare against, so reordering the values changes every state
	/// ID.
	/// </summary>
	public enum GameStateID
	{
		GAME_MENU,
		FIGHTING,
		MEGA_PUNCH,
		CORNER,
		ROUND,
		KNOCK_OUT,
		WAITING,
		DECISION,
		REFEREE,
		GAME_OVER,
		GAME_WIN,
		GAME_DRAW,
		TUTORIAL,
		MEGA_READY,
		ENEMY_REGEN,
	}

	protected PlayMakerFSM _FSM;
	/// <summary>
	/// Only stored and returned through reservedCommandName; nothing in this class reads it
	/// otherwise.
	/// </summary>
	protected string _reservedCommandName;
	
	public GameObject _playerPrefab;
	public GameObject _enemyPrefab;
	protected Athlete _player;
	protected Athlete _enemy;
	/// <summary>
	/// Set from outside through winner; wonMatch compares it with the player by reference.
	/// </summary>
	protected Athlete _winner;
	/// <summary>
	/// Used only as the final tie-breaker in DidWinTheGame, through IsHost.
	/// </summary>
	protected Athlete _host;
	/// <summary>
	/// Ranking index of the last enemy chosen through SelectEnemy(int), already wrapped into range.
	/// </summary>
	protected int _curEnemyIndex;

	/// <summary>
	/// Consecutive hits by one hitter. ProcComboHit, CheckComboHit, ResetComboHit and Reset all
	/// write it, and it is 0 when no combo is running.
	/// </summary>
	protected int _comboHitCount;
	protected bool _playing;
	protected bool _rewarded;
	/// <summary>
	/// Base amount for every match reward formula; each reward part is a fraction of this value.
	/// </summary>
	protected int _FightMoney = 1000;
	/// <summary>
	/// Exp bounds of the current level, filled by Constants.GetExpRange in UpdateLevelExp and used
	/// by UpdateExpRatio to place the bar.
	/// </summary>
	protected int _fromExp;
	protected int _toExp;
	protected float _rewardMoneyRatio = 1.0f;
	/// <summary>
	/// Snapshot of _curExpRatio taken at StartGame, so result screens can animate from the
	/// start-of-match value to the new one.
	/// </summary>
	protected float _prevExpRatio;
	protected float _curExpRatio;
	/// <summary>
	/// _prevExp and _prevLv are start-of-match snapshots taken in StartGame; _curExp and _curLv are
	/// updated by OnMatchReward and UpdateLevelExp.
	/// </summary>
	protected int _prevExp;
	protected int _prevLv = 1;
	protected int _curExp;
	protected int _curLv = 1;
	protected int _curRound = 1;
	/// <summary>
	/// The 60 second default only lasts until ResetRound copies the selected mode's roundTime into
	/// it.
	/// </summary>
	protected float _totalRoundTime = 60.0f;
	
	protected ArrayList _trainingPattern = new ArrayList();
	protected ArrayList _trainingInputs = new ArrayList();

	protected Athlete _lastHitter;	// Last athlete hit the other
	protected float _lastHitTime;
	protected Athlete _dodger;
	protected float _dodgeEndTime;
	
	/// <summary>
	/// Read from Constants in Start; when positive, every non-missing hit pauses the hitter's
	/// animation for this long.
	/// </summary>
	protected float _HitStopTime;
	/// <summary>
	/// Accumulates frame time so that EventSkillProc runs about once per second.
	/// </summary>
	protected float _timer;

	/// <summary>
	/// The first athlete whose attack succeeded since the last Reset; it feeds isFirstHit and the
	/// first-hit bonus.
	/// </summary>
	protected Athlete _firstHitter;
	/// <summary>
	/// Set when a mega punch finish drops the target's DP to zero; cleared by Reset and
	/// TryToStandUp, and it adds to the bonus reward.
	/// </summary>
	protected bool _megaDown;
	/// <summary>
	/// Highest combo count reached since Reset. CheckComboHit raises it for any hitter it counts,
	/// while ProcComboHit raises it only for the player.
	/// </summary>
	protected int _maxComboHit;

	protected bool _isMegapunchTutorial;
	
	protected float _elapsedRoundTime = 0.0f;
	
	// Training
	protected int _trainingTurn;
	protected TrainingInfo _trainingInfo;
	protected TrainingPatternInfo _trainingPatternInfo;
	protected float _trainingTotalPoints;
	protected float _trainingSuccessPoints;
	
	// Camera
	protected PlayMakerFSM _cameraFSM;
    /// <summary>
    /// Guards Start so it runs its setup once; it is set true only after every step of Start has
    /// finished.
    /// </summary>
    protected bool m_started = false;
	
	//
	// Consts & Enums & Inner classes...
	//
	
	public enum DamageType
	{
		DEFAULT_DAMAGE,
		CRITICAL_DAMAGE,
		COMBO_DAMAGE,
		DOWN_DAMAGE,
		
		/// <summary>
		/// As the last member its value equals the number of damage types before it, so new types
		/// must be added above it.
		/// </summary>
		DAMAGE_TYPE_COUNT,
	}
	
	/// <summary>
	/// Registered as the SecurityManager notification delegate in Awake; it ignores the messages
	/// passed in and quits through CommonAction.Quit whenever it is called.
	/// </summary>
	public void NotifySecurityMessage(List<Maldives.Security.SecurityMessage> cont_message)
    {
        // default behavior is quit
        CommonAction.Quit();
    }

	void Awake()
	{
		// Assigned first, so the rest of this method and every later component see this object
		// through instance.
		instance = this;

        // The delegate is attached before the security manager is started, so the first
        // notification already reaches NotifySecurityMessage.
        Maldives.Security.SecurityManager.Instance.NotifySecurityDelegate = NotifySecurityMessage;
        Maldives.Security.SecurityManager.Instance.Start();
		
		//
		// 캐릭터, FSM 등
		//
		GameObject playerObj = (GameObject)Instantiate(_playerPrefab);
		// Each prefab must carry an Athlete on its root object, because the result is used right
		// away without a null check.
		_player = (Athlete)playerObj.GetComponent(typeof(Athlete));
		
		GameObject enemyObj = (GameObject)Instantiate(_enemyPrefab);
		_enemy = (Athlete)enemyObj.GetComponent(typeof(Athlete));
		
		// The enemy stays hidden until a match shows it; Start hides it again after relaxing both
		// boxers.
		enemy.Show(false);

		eventHandler = new GameEventHandler();
		_LeagueManager = new LeagueManager();
		_theAssociation = new BoxerAssociation();
		_theSimulator = new MatchSimulator();
		
		// Global values are backed up before the screen sleep time is set to 0; Start later calls
		// RestoreScreenSleepTime.
		CommonAction.BackUpGlobalValues();
		CommonAction.SetScreenSleepTime(0.0f);

		RelationalTester.Init();

		// The fsm property returns _FSM, so the lookups below use the component just found. Each
		// FSM variable (player, enemy, registered) is written only if the FSM defines it.
		_FSM = gameObject.GetComponent<PlayMakerFSM>();
		if (null != _FSM)
		{
			FsmGameObject fsmObj = fsm.FsmVariables.GetFsmGameObject("player");
			if (null != fsmObj)
			{
				fsmObj.Value = playerObj;
			}
			
			fsmObj = fsm.FsmVariables.GetFsmGameObject("enemy");
			if (null != fsmObj)
			{
				fsmObj.Value = enemyObj;
			}
			FsmBool fsmBool = fsm.FsmVariables.GetFsmBool("registered");
			if (null != fsmBool)
			{
				fsmBool.Value = SaveData.IsPlayerRegistered();
			}
		}
		
	}



	void Start()
	{
		// Start can be called again by hand, so this check makes the setup below run at most once.
		if (m_started) return;
		
		//
		// 초기화..
		//
        if( null != HSPHelper.Instance )
            HSPHelper.Instance.InitRalratiaModule();


		CommonAction.RestoreScreenSleepTime();

		// The skills prefab is cloned through CommonAction.CreateGameObject, and the SkillManager
		// is taken from the clone rather than from the prefab.
		GameObject skill_obj = Constants.instance._Skills;
		if (null != skill_obj)
		{
			GameObject skill_ins = CommonAction.CreateGameObject(skill_obj);
			if (null != skill_ins)
			{
				_skillManager = skill_ins.GetComponent<SkillManager>();
			}
		}

		// Both objects were created in Awake, so these checks only fail if something cleared the
		// statics in between.
		if (null != theAssociation)
			theAssociation.Load();
		if (null != leagueManager)
			leagueManager.Load();

		// Init must run before Load so the mission data is in its initial form before saved data
		// is applied.
		_matchMission.Init();
		_matchMission.Load();

		_achievements.Start();

		_boundRing = new Bounds(Constants.instance.boundRingCenter, Constants.instance.boundRingExtends);
		_HitStopTime = Constants.instance.hitStopTime;
		
		// Player stats are level points plus bought upgrades plus friend power, with the effects
		// of worn items applied on top. UpgradeLevelStatus and the Train callback rebuild the same
		// sum and must stay consistent with this.
		int[] items = SaveData.GetWearingItems();
		StatUpgradeInfo levelstatus = SaveData.GetLevelStatus();
		StatUpgradeInfo upgrades = SaveData.GetUpgrade();
		StatUpgradeInfo friend_point = SaveData.GetFriendPower();
		
		levelstatus.Add(upgrades);
		levelstatus.Add(friend_point);

		ShopData.ApplyItemEffect(levelstatus, items);
		
		// UpdateLevelExp loads exp, level and the level's exp range, which UpdateExpRatio then
		// needs, so these two calls must stay in this order.
		UpdateLevelExp();
		UpdateExpRatio();

		// Constant base stats are applied first and the combined saved stats second.
		player.SetStats(Constants.instance._PlayerStats);
		player.SetStats(levelstatus);
		player.name = SaveData.GetPlayerName();
		player.country = SaveData.GetPlayerCountry();
		
		// The camera FSM gets the player and enemy objects; unlike the game FSM, its variables are
		// assigned without null checks, so it must define both.
		_cameraFSM = Camera.mainCamera.GetComponent<PlayMakerFSM>();
		if (null != _cameraFSM)
		{		
			FsmGameObject fsm_obj = _cameraFSM.FsmVariables.GetFsmGameObject("player");
			fsm_obj.Value = player.gameObj;
			fsm_obj = _cameraFSM.FsmVariables.GetFsmGameObject("enemy");
			fsm_obj.Value = enemy.gameObj;
		}

		ShopData.instance.DressUp(player, items);

		player.Relax(true);
		enemy.Relax(true);
		enemy.Show(false);

		// InitGameModes ends in SelectMode(MENU), and Reset reaches ResetRound, which reads
		// curGameMode.roundTime, so Reset must come after the mode has been selected.
		InitGameStates();
		InitGameModes();
		
		Reset();
		// ads

		if(!SaveData.IsPaidApp())
		{
			ShowAD();
		}

		// Skills are applied after SetStats so they see the player's final stats; CheckEventSkill
		// follows the status update.
		if(null != skillManager)
		{
			skillManager.ApplyPlayer(player);
			skillManager.OnStatusChanged();
			skillManager.CheckEventSkill();
		}
		
		if(null != ShopData.instance)
		{
			ShopData.instance.UpdatePrice();
		}
		
		m_started = true;
	}

	/// <summary>
	/// Instantiates the start-up ad prefab from Constants; does nothing when none is assigned.
	/// </summary>
	void ShowAD()
	{
		GameObject AdOnStart = Constants.instance._AdOnAppStart;
		if(null == AdOnStart)
		{
			return;
		}
		CommonAction.CreateGameObject(AdOnStart);
	}

	/// <summary>
	/// Every entry in _gameModes must be non-null here. All modes start disabled, and SelectMode
	/// then enables only the MENU mode.
	/// </summary>
	void InitGameModes()
	{
		for (int i = 0; i < _gameModes.Length; i++)
		{
			GameMode mode = _gameModes[i];
			mode.enabled = false;

		}

		SelectMode(GameModeID.MENU);
	}

	/// <summary>
	/// Builds the match flow graph. For example, FIGHTING goes to CORNER on SS_CORNER, CORNER goes
	/// to ROUND on SS_ROUND, and ROUND goes back to FIGHTING on SS_FIGHTING. The TUTORIAL and
	/// MEGA_READY states are registered, but only MEGA_READY gets an outgoing transition.
	/// </summary>
	void InitGameStates()
	{
		State menuState = _stateMachine.AddState(new MenuState((int)GameStateID.GAME_MENU));
		State fightingState = _stateMachine.AddState(new FightingState((int)GameStateID.FIGHTING));
		State knockOutState = _stateMachine.AddState(new KnockOutState((int)GameStateID.KNOCK_OUT));
		State waitingState = _stateMachine.AddState(new WaitingState((int)GameStateID.WAITING));
		State refereeState = _stateMachine.AddState(new RefereeState((int)GameStateID.REFEREE));
		State gameOverState = _stateMachine.AddState(new GameOverState((int)GameStateID.GAME_OVER));
		State gameWinState = _stateMachine.AddState(new GameWinState((int)GameStateID.GAME_WIN));
		State gameDrawState = _stateMachine.AddState(new GameDrawState((int)GameStateID.GAME_DRAW));
		State cornerState = _stateMachine.AddState(new CornerState((int)GameStateID.CORNER));
		State roundState = _stateMachine.AddState(new RoundState((int)GameStateID.ROUND));
		State decisionState = _stateMachine.AddState(new DecisionState((int)GameStateID.DECISION));
		_mpState = _stateMachine.AddState(new MegaPunchState((int)GameStateID.MEGA_PUNCH)) as MegaPunchState;
		State tutorialState = _stateMachine.AddState(new TutorialState((int)GameStateID.TUTORIAL));
		State megaReadyState = _stateMachine.AddState(new MegaReadyState((int)GameStateID.MEGA_READY));
		State enemyRegenState = _stateMachine.AddState(new EnemyRegenState((int)GameStateID.ENEMY_REGEN));

		
		// Each call maps an input ID on a source state to a target state. Nearly every state
		// accepts MENU to leave for the menu, while GAME_MENU itself only moves on to ROUND.
		menuState.SetStateChangeByInput((int)StateInputID.SS_ROUND, roundState);
		roundState.SetStateChangeByInput((int)StateInputID.SS_FIGHTING, fightingState);
		roundState.SetStateChangeByInput((int)StateInputID.MENU, menuState);
		fightingState.SetStateChangeByInput((int)StateInputID.SS_KO, knockOutState);
		fightingState.SetStateChangeByInput((int)StateInputID.SS_HP_ZERO, waitingState);
		fightingState.SetStateChangeByInput((int)StateInputID.SS_CORNER, cornerState);
		fightingState.SetStateChangeByInput((int)StateInputID.SS_DECFORCE, decisionState);
		fightingState.SetStateChangeByInput((int)StateInputID.SS_MEGAPUNCH, _mpState);
		fightingState.SetStateChangeByInput((int)StateInputID.MENU, menuState);
		fightingState.SetStateChangeByInput((int)StateInputID.SS_MEGAPUNCH_READY, megaReadyState);
		fightingState.SetStateChangeByInput((int)StateInputID.SS_ENEMY_REGEN, enemyRegenState);
		_mpState.SetStateChangeByInput((int)StateInputID.SS_FIGHTING, fightingState);
		_mpState.SetStateChangeByInput((int)StateInputID.SS_KO, knockOutState);
		_mpState.SetStateChangeByInput((int)StateInputID.SS_HP_ZERO, waitingState);
		_mpState.SetStateChangeByInput((int)StateInputID.MENU, menuState);
		_mpState.SetStateChangeByInput((int)StateInputID.SS_ENEMY_REGEN, enemyRegenState);
		megaReadyState.SetStateChangeByInput((int)StateInputID.SS_FIGHTING, fightingState);
		enemyRegenState.SetStateChangeByInput((int)StateInputID.SS_FIGHTING, fightingState);
		enemyRegenState.SetStateChangeByInput((int)StateInputID.SS_GAME_OVER, gameOverState);
		cornerState.SetStateChangeByInput((int)StateInputID.SS_ROUND, roundState);
		cornerState.SetStateChangeByInput((int)StateInputID.MENU, menuState);
		decisionState.SetStateChangeByInput((int)StateInputID.SS_GAME_OVER, gameOverState);
		decisionState.SetStateChangeByInput((int)StateInputID.SS_GAME_WIN, gameWinState);
		decisionState.SetStateChangeByInput((int)StateInputID.SS_GAME_DRAW, gameDrawState);
		decisionState.SetStateChangeByInput((int)StateInputID.MENU, menuState);
		knockOutState.SetStateChangeByInput((int)StateInputID.SS_GAME_OVER, gameOverState);
		knockOutState.SetStateChangeByInput((int)StateInputID.SS_REFEREE, refereeState);
		knockOutState.SetStateChangeByInput((int)StateInputID.MENU, menuState);
		waitingState.SetStateChangeByInput((int)StateInputID.SS_GAME_WIN, gameWinState);
		waitingState.SetStateChangeByInput((int)StateInputID.SS_GAME_OVER, gameOverState);
		waitingState.SetStateChangeByInput((int)StateInputID.SS_REFEREE, refereeState);
		waitingState.SetStateChangeByInput((int)StateInputID.MENU, menuState);
		refereeState.SetStateChangeByInput((int)StateInputID.SS_FIGHTING, fightingState);
		refereeState.SetStateChangeByInput((int)StateInputID.MENU, menuState);
		gameOverState.SetStateChangeByInput((int)StateInputID.MENU, menuState);
		gameWinState.SetStateChangeByInput((int)StateInputID.MENU, menuState);
		gameDrawState.SetStateChangeByInput((int)StateInputID.MENU, menuState);

		// The start state is assigned directly and entered with an explicit OnEnterState call, not
		// reached through an input.
		_stateMachine.CurState = menuState;
		_stateMachine.CurState.OnEnterState();

	}
	
	/// <summary>
	/// Returns the answer of the first mode with this ID; an ID that matches no mode counts as
	/// playable.
	/// </summary>
	public bool IsPlayable(GameModeID modeID)
	{
		for (int i = 0; i < _gameModes.Length; i++)
		{
			GameMode mode = _gameModes[i];
			if (null != mode && mode.modeID == modeID)
			{
				return _gameModes[i].IsPlayable();
			}
		}
		
		return true;
	}

	/// <summary>
	/// The first matching mode wins. The new mode is selected and enabled before the old one is
	/// left. Selecting the current mode again runs OnSelected but skips OnLeaveMode. When nothing
	/// matches, the old mode stays enabled while _curGameMode becomes null.
	/// </summary>
	public void SelectMode(GameModeID modeID)
	{
		for (int i = 0; i < _gameModes.Length; i++)
		{
			GameMode mode = _gameModes[i];
			
			if (null != mode && mode.modeID == modeID)
			{
				GameMode oldMode = _curGameMode;
				_curGameMode = _gameModes[i];
				_curGameMode.OnSelected();
				_curGameMode.enabled = true;

				if(null != oldMode && oldMode != mode)
				{
					// Maybe same gameModes are exist
					oldMode.OnLeaveMode();
					oldMode.enabled = false;
				}

				return;
			}
		}

		Debug.Log("Wrong Game Mode!!!");
		_curGameMode = null;
	}

	/// <summary>
	/// Replaces the enemy reference with another athlete, activates its object and points the game
	/// FSM's enemy variable at it, then returns the previous enemy so the caller can restore or
	/// hide it.
	/// </summary>
	public Athlete SwitchBoxer(Athlete boxer)
	{
		Athlete before = enemy;
		
		_enemy = boxer;

		boxer.gameObj.SetActiveRecursively(true);

		_FSM = gameObject.GetComponent<PlayMakerFSM>();
		if (null != _FSM)
		{
			FsmGameObject fsmObj = fsm.FsmVariables.GetFsmGameObject("enemy");
			if (null != fsmObj)
			{
				fsmObj.Value = boxer.gameObj;
			}
		}

		return before;
	}

	/// <summary>
	/// Returns false rather than throwing when the machine or its current state is missing.
	/// </summary>
	public bool CheckGameState(GameStateID stateID)
	{
		if (null == _stateMachine || null == _stateMachine.CurState)
			return false;
		return _stateMachine.CurState.ID == (int)stateID;
	}
	/// <summary>
	/// Returns false when no mode is selected.
	/// </summary>
	public bool CheckGameMode(GameModeID modeID)
	{
		if (null == curGameMode)
			return false;
		return curGameMode.modeID == modeID;
	}
	
	public void LookAtEachOther(bool active)
	{
		player.activeLookAt = active;
		enemy.activeLookAt = active;
	}
	
	/// <summary>
	/// Compares references, so only the exact player athlete counts.
	/// </summary>
	public bool IsPlayer(Athlete target)
	{
		return player == target ? true : false;
	}
		
	public bool IsHost(Athlete boxer)
	{
		return host == boxer ? true : false;
	}
		
	/// <summary>
	/// Any argument other than the player, including null, yields the player.
	/// </summary>
	public Athlete GetOpponent(Athlete self)
	{
		return player == self ? enemy : player;
	}
	
	/// <summary>
	/// Returns the player only when the player's DP is exactly 0.0; in every other case it returns
	/// the enemy, whether or not the enemy is down.
	/// </summary>
	public Athlete GetDowner()
	{
		return player.curDP == 0.0f ? player : enemy;
	}
	
	public bool IsOpponentDown(Athlete self)
	{
		Athlete other = GetOpponent(self);
		if (null == other)
			return false;
		
		return other.CheckState(Athlete.StateID.DOWN);
	}
	
	/// <summary>
	/// Called about once per second from Update. It stamps each event skill's LastUsingTime with
	/// NISTService.UTCNow and removes skills whose expiry has passed, but only while the game is in
	/// GAME_MENU.
	/// </summary>
	private void EventSkillProc()
	{
		foreach (SkillAttribute skill in skillManager._skills)
		{
			if(skill.IsEventSkill)
			{
				skill.LastUsingTime = NISTService.UTCNow;
				if(skill.LastUsingTime.CompareTo(skill.ExpiredTime) >= 0 && CheckGameState(GameStateID.GAME_MENU))
				{
					skillManager.RemoveEventSkill(skill.id);
				}
			}
		}
	}
	
	/// <summary>
	/// When a skill manager exists, saves the remaining event skill data through SaveRemainEvent.
	/// </summary>
	void OnApplicationPause()
	{
		if(null != skillManager)
		{
			skillManager.SaveRemainEvent(skillManager.GetEventSkill());	
		}
	}

	
	/// <summary>
	/// The event skill timer runs before the pause check. While Time.timeScale is 0, Time.deltaTime
	/// is 0, so the timer also stops.
	/// </summary>
	void Update()
	{
		_timer += Time.deltaTime;
		// After one second the timer restarts at zero, and any time beyond one second is dropped.
		if (_timer > 1.0f)
		{
			EventSkillProc();
			_timer = 0.0f;
		}

		if (paused)
			return;

		if (null == curGameMode)
			return;
			
		// Boxers are updated before the state machine each frame, so state logic sees this frame's
		// boxer state.
		curGameMode.UpdateBoxers();
		
		if (null != _stateMachine)
				_stateMachine.Update();
	}
	
	/// <summary>
	/// The threshold is a percentage of max HP. For example, maxHP 200 and _RageActivePercent 30
	/// give 60; curHP 50 is below it, so the gauge is raised to at least 1.0, isRage is cleared and
	/// the method returns true. At curHP 60 or more it returns false.
	/// </summary>
	bool RageCheck(Athlete sender)
	{
		float rageActivePoint = sender.maxHP * (Constants.instance._RageActivePercent / 100f);
		if (sender.curHP < rageActivePoint)
		{
			if (sender.rageGauge < 1.0f)
			{
				sender.isRage = false;
				sender.rageGauge = 1.0f;
			}
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Rage drains only for boxers above the low-HP threshold, measured against the total elapsed
	/// match time.
	/// </summary>
	public void ProcRageConsume()
	{
		float matchTime = elapsedMatchTime;
		if(!RageCheck(player))
		{
			player.ConsumeRage(matchTime);
		}
		if(!RageCheck(enemy))
		{
			enemy.ConsumeRage(matchTime);
		}
	}

	public bool started
	{
		get {
			return m_started;
		}
	}

	public bool isPlaying
	{
		get {
			return _playing;
		}
	}
	
	/// <summary>
	/// True only when the first hitter is of type PLAYER; false before anyone has landed a hit.
	/// </summary>
	public bool isFirstHit
	{
		get {
			if (null != _firstHitter && _firstHitter._type == Athlete.Type.PLAYER)
				return true;
			return false;
		}
	}
	
	public bool isMegaDown
	{
		get {
			return _megaDown;
		}
	}

	public static LeagueManager leagueManager
	{
		get { return _LeagueManager; }
	}

	public static BoxerAssociation theAssociation
	{
		get { return _theAssociation; }
	}

	public static MatchSimulator theSimulator
	{
		get { return _theSimulator; }
	}

	protected MegaPunchState megapunchState
	{
		get { return _mpState; }
	}

	public MatchMission matchMission
	{
		get { return _matchMission; }
	}

	public AchievementManager achievementManager
	{
		get { return _achievements; }
	}

	public SkillManager skillManager
	{
		get { return _skillManager; }
	}

	/// <summary>
	/// True once at least one achievement is complete.
	/// </summary>
	public bool hasCompleteAchievements
	{
		get { return _achievements.numCompletes > 0; }
	}

	public Bounds boundRing
	{
		get { return _boundRing; }
	}

	public PlayMakerFSM cameraFSM
	{
		get { return _cameraFSM; }
	}

	public PlayMakerFSM fsm
	{
		get { return _FSM; }
	}

	public RoundGirl roundGirl
	{
		get { return _roundGirl; }
	}

	public int fightMoney
	{
		get { return _FightMoney; }
		set { _FightMoney = value; }
	}

	public bool paused
	{
		get { return _isPaused; }
	}

	public TrainingInfo trainingInfo
	{
		get { return _trainingInfo; }
	}

	public ArrayList trainingPattern
	{
		get { return _trainingPattern; }
	}

	public Athlete enemy
	{
		get { return _enemy; }
	}

	public StateMachine stateMachine
	{
		get { return _stateMachine; }
	}

	public GameMode curGameMode
	{
		get { return _curGameMode; }
	}

	/// <summary>
	/// Unlike CheckGameState this has no null check, so a current state must exist.
	/// </summary>
	public GameStateID curStateID
	{
		get { return (GameStateID)stateMachine.CurState.ID; }
	}

	/// <summary>
	/// Returns null if the current state is not a GameState.
	/// </summary>
	public GameState curState
	{
		get { return stateMachine.CurState as GameState; }
	}

	public int curEnemyIndex
	{
		get { return _curEnemyIndex; }
	}

	/// <summary>
	/// Uses TimeScaleManager when it exists and otherwise sets Time.timeScale to 0 or 1 directly.
	/// The _isPaused flag also stops Update from driving the mode and the state machine.
	/// </summary>
	public void Pause(bool bPause)
	{
		if(null == TimeScaleManager.instance)
		{
			if(bPause)
			{
				Time.timeScale = 0;
			}
			else
			{
				Time.timeScale = 1;
			}
		}
		else
		{
			TimeScaleManager.instance.Pause(bPause);
		}

		_isPaused = bPause;
	}

	/// <summary>
	/// Reset runs first, then the level, exp and ratio snapshots are taken. rewardExp, isLevelUp
	/// and prevExpRatio all compare against these start-of-match values.
	/// </summary>
	public void StartGame()
	{
		Reset();
	
		_playing = true;
		_prevLv = SaveData.GetLevel();
		_prevExp = SaveData.GetExp();
		_prevExpRatio = _curExpRatio;
		
		curGameMode.OnGameStart();
		eventHandler.OnGameStart();
	}
	
	public void QuitGame()
	{
		// Marking the match as rewarded makes any later MatchReward call return without paying.
		_playing = false;
		_rewarded = true;

		AudienceManager.instance.StopFlashes();
		CommonAction.SafeDestroyWithTag("InGameEffect");
		curGameMode.OnGameQuit();

		// A boxer lying down is not forced into a relaxed pose; both are reset either way.
		if (!player.down)
			player.Relax(true);
		if (!enemy.down)
			enemy.Relax(true);
		
		player.Reset();
		enemy.Reset();
		
		// Sets the saved "Skill" notice flag if it is not already set.
		if (!SaveData.GetNoticeNew("Skill"))
		{
			SaveData.SetNoticeNew("Skill", true);
		}
	}
	
	/// <summary>
	/// Unlike QuitGame, this relaxes both boxers unconditionally and then forces GAME_MENU through
	/// ChangeState, bypassing the transition table.
	/// </summary>
	public void EndGame()
	{
		_playing = false;
		player.Relax();
		enemy.Relax();
		
		player.Reset();
		enemy.Reset();

		AudienceManager.instance.StopFlashes();
		CommonAction.SafeDestroyWithTag("InGameEffect");

		StateInputForce(GameStateID.GAME_MENU);
	}

	/// <summary>
	/// The requested level is capped by the saved level for this league; for example, saved 3 and
	/// requested 5 give 3.
	/// </summary>
	public void NewLeague(string id, int level)
	{
		int lvl = Mathf.Min(SaveData.GetLeagueLevel(id), level);
		
		theAssociation.ClearDeletedCustomBoxers();
		leagueManager.NewLeague(id, lvl);
		matchMission.OnNewLeague();
	}
	
	public void AbandonLeague()
	{
		leagueManager.AbandonLeague();
		matchMission.Reset();
	}
	
	/// <summary>
	/// Goes through the transition table, so nothing happens unless the current state has an entry
	/// for the input. StateInputForce jumps straight to the state and does nothing for an unknown
	/// ID.
	/// </summary>
	public void StateInput(GameStateID stateID)
	{
		_stateMachine.Input((int)stateID);
	}
	
	public void StateInputForce(GameStateID stateID)
	{
		State state = _stateMachine.GetState((int)stateID);
		if (null == state)
		{
			return;
		}
		
		_stateMachine.ChangeState(state);
	}

	public void ResetComboHit()
	{
		_lastHitTime = 0.0f;
		_comboHitCount = 0;
	}
	
	/// <summary>
	/// Only player hits count, and any enemy hit resets the chain. For example, three player hits
	/// in a row give counts 1, 2 and 3 and return false, true, true; an enemy hit then sets the
	/// count back to 0.
	/// </summary>
	public bool CheckComboHit(Athlete hitter)
	{
		if (!IsPlayer(hitter))
		{
			ResetComboHit();
			return false;
		}
		
		_comboHitCount++;
		_lastHitTime = Time.time;
	
		_maxComboHit = Mathf.Max(_comboHitCount, _maxComboHit);
		
		return _comboHitCount > 1 ? true : false;
	}

	/// <summary>
	/// Clears all per-match state, including _checkedCommands, and then resets both athletes and
	/// the round; this needs curGameMode to be set.
	/// </summary>
	public void Reset()
	{
		_rewardMoneyRatio = 1.0f;

		_firstHitter = null;
		_megaDown = false;

		_comboHitCount = 0;
		_maxComboHit = 0;
	
		_lastHitter = null;
		_lastHitTime = 0.0f;
		
		_checkedCommands.Clear();
	
		_winner = null;
		_rewarded = false;
		_isMegapunchTutorial = false;

		ResetPlayers();
		ResetRound();
	}

	public void ResetPlayers()
	{
		player.Reset();
		enemy.Reset();
	}

	public void ResetRound()
	{
		_curRound = 1;
		// The total is set before elapsedRoundTime because the elapsed setter clamps to the
		// current total.
		totalRoundTime = curGameMode.roundTime;
		elapsedRoundTime = 0.0f;
	}
	
	/// <summary>
	/// Starts the next round at zero elapsed time; elapsedMatchTime keeps counting the earlier
	/// rounds.
	/// </summary>
	public void ContinueRound()
	{
		_curRound++;
		elapsedRoundTime = 0.0f;
		
		StateInput(GameStateID.ROUND);
	}
	
	public int curRound
	{
		get{ return _curRound; }
	}
	
	public int trainingTurn
	{
		get{ return _trainingTurn; }
	}

	/// <summary>
	/// Indexes the turn list by _trainingTurn, so it needs _trainingInfo to be set and the turn to
	/// be in range.
	/// </summary>
	public TrainingTurnInfo curTurnInfo
	{
		get{ return _trainingInfo._Turns[_trainingTurn]; }
	}

	public float totalRoundTime
	{
		get{ return _totalRoundTime; }
		set{ _totalRoundTime = value; }
	}
	
	public float elapsedRoundTime
	{
		get{ return _elapsedRoundTime; }
		// Clamped to the round length; with a 60 second round, setting 75 stores 60.
		set { _elapsedRoundTime = Mathf.Min(value, _totalRoundTime); }
	}
	
	public float elapsedMatchTime
	{
		// Full earlier rounds plus time in the current one. Round 3 with 60 second rounds and 20
		// seconds elapsed gives 2 * 60 + 20 = 140.
		get{ return Mathf.Max(0, _curRound - 1) * totalRoundTime + _elapsedRoundTime; }
	}
	
	public Athlete dodger
	{
		get{ return _dodger; }
	}
	
	public float dodgeEndTime
	{
		get{ return _dodgeEndTime; }
	}
	
	public float leftRoundTime
	{
		get {
			// Never negative, even if the total shrinks below the time already elapsed.
			return Mathf.Max(0.0f, _totalRoundTime - _elapsedRoundTime);
		}
	}
	
	public bool isLevelUp
	{
		get {
			return _curLv > _prevLv;
		}
	}
	
	public bool isSomeoneDown
	{
		get
		{
			return player.down || enemy.down;
		}
	}

	
	/// <summary>
	/// The most exp a single reward may add, measured from the start-of-match exp. Example:
	/// GetMaxExp gives 500, the level is below maxLevel - 1 so it becomes 499, and prevExp 120
	/// leaves 379; with an XP booster, an odd value above 1 drops by one to 378.
	/// </summary>
	public int expIncMax
	{
		get
		{
			bool hasBooster = (0 < SaveData.GetBoostCount(eBoosterType.XP));
			
			int maxExp = Constants.instance.GetMaxExp(_curLv + 1);

			if (curLV < Constants.instance.maxLevel - 1)
				maxExp--;
			
			maxExp -= _prevExp;
			
			if (hasBooster && maxExp % 2 != 0 && maxExp > 1)
			{
				maxExp--;
			}
			
			return maxExp;
		}
	}

	/// <summary>
	/// Exp gained since StartGame, so the value holds for the whole result screen.
	/// </summary>
	public int rewardExp
	{
		get
		{
			return _curExp - _prevExp;
		}
	}
	
	public float curExpRatio
	{
		get
		{
			return _curExpRatio;
		}
	}
	
	public float prevExpRatio
	{
		get
		{
			return _prevExpRatio;
		}
	}
	public int prevLV
	{
		get
		{
			return _prevLv;
		}
	}
	
	public int curLV
	{
		get
		{
			return _curLv;
		}
	}
	
	public int prevXP
	{
		get
		{
			return _prevExp;
		}
	}

	/// <summary>
	/// Money is added only when positive. Exp is computed from the start-of-match exp plus xp and
	/// capped at GetMaxExp(_curLv + 1), minus one below the top levels. The level can rise by at
	/// most one per call, even if GetLevel would allow more. The call marks the match as rewarded
	/// even when both amounts are zero.
	/// </summary>
	public void OnMatchReward(int money, int xp)
	{
		if (0 < money)
			SaveData.AddMoney(false, money);
		
		if (0 < xp)
		{
			int maxExp = Constants.instance.GetMaxExp(_curLv + 1);

			if (curLV < Constants.instance.maxLevel - 1)
				maxExp--;

			_curExp = Mathf.Min(_prevExp + xp, maxExp);
			_curLv = Mathf.Min(Constants.instance.GetLevel(_curExp), _curLv + 1);

			SaveData.SetExp(_curExp);
			SaveData.SetLevel(_curLv);
			
			if (_curLv > _prevLv)
			{
				// After a level-up, UpdateLevelExp reloads the saved values and the new level's
				// exp range, so the ratio below is measured within the new level.
				UpdateLevelExp();
			}
			
			UpdateExpRatio();

			if(isLevelUp)
			{
				ShopData.instance.OnLevelUp();
			}
		}
		
		_rewarded = true;
	}

	/// <summary>
	/// Pays out at most once between Reset calls; the mode decides the amounts.
	/// </summary>
	public void MatchReward()
	{
		if (isRewarded)
			return;

		curGameMode.MatchReward();
	}

	public void ReportGameResult()
	{
		if (!curGameMode.reportGameResult)
			return;

		BoxerData boxer = theAssociation.GetBoxer(enemy.name);
		if (null == boxer || boxer.custom)
			return;
	}

	/// <summary>
	/// Shows the purchase error box for every result code except the one this compares against.
	/// </summary>
	public void PurchaseErrorHandler(int HSPResultCode)
	{
		if (HSPResultCode != 1245208)
		{
			UIMessageBox.instance.Begin(null,null,string.Empty,StringTable.instance.GetItem(StringTable.StringId.HSP_RESULT_CODE_PURCHASE_ERROR),UIMessageBox.MessageType.CANCEL);
		}
	}
		
	public bool isRewarded
	{
		get
		{
			return _rewarded;
		}
	}

	public Athlete player
	{
		get
		{
			return _player;
		}
	}

	public Athlete host
	{
		get
		{
			return _host;
		}
		
		set
		{
			_host = value;
		}
	}
		
	public Athlete winner
	{
		get
		{
			return _winner;
		}
		
		set
		{
			_winner = value;
		}
	}

	public bool wonMatch
	{
		get
		{
			return _winner == _player;
		}
	}

	/// <summary>
	/// Checks only the enemy's DP against exactly 0.0.
	/// </summary>
	public bool wonKO
	{
		get
		{
			return _enemy.curDP == 0.0f;
		}
	}

	public bool wonPerfect
	{
		get
		{
			return _player.perfect;
		}
	}
	
	/// <summary>
	/// Tie-breakers apply in order: the opponent's DP at zero wins; own DP at zero loses; then the
	/// higher DP to maxHP ratio; then the higher HP to orgHP ratio; then fewer downs; then less
	/// total damage taken; and finally host status. Example: both at DP 50 of 100, with HP 80/100
	/// against 60/100, the sender wins. If both DPs are zero, the sender wins.
	/// </summary>
	public bool DidWinTheGame(Athlete sender)
	{
		Athlete opp = GetOpponent(sender);
	
		float mySHPRatio = sender.curHP / sender.orgHP;
		float oppSHPRatio = opp.curHP / opp.orgHP;
		
		float myRatio = sender.curDP / sender.maxHP;
		float oppRatio = opp.curDP / opp.maxHP;

		if (opp.curDP == 0.0f)
			return true;
		
		if (sender.curDP == 0.0f)
			return false;
		
		if (myRatio > oppRatio)
			return true;
		
		if (myRatio < oppRatio)
			return false;

		if (mySHPRatio > oppSHPRatio)
			return true;
		
		if (mySHPRatio < oppSHPRatio)
			return false;

		// down
		if(sender.downCount < opp.downCount)
			return true;
		if (sender.downCount > opp.downCount)
			return false;

		// 같은 비율이라면 덜 맞은 놈이 승자.. (승부가 날때까지 싸운다고 가정..)
		myRatio = sender.GetTotalDamagePoint();
		oppRatio = opp.GetTotalDamagePoint();
		
		if (myRatio < oppRatio)
			return true;
		if (myRatio > oppRatio)
			return false;

		return IsHost(sender);
	}
	
	/// <summary>
	/// True when either boxer's DP is zero, whoever is the sender.
	/// </summary>
	public bool DidWinByKO(Athlete sender)
	{
		Athlete opp = GetOpponent(sender);
		
		return sender.curDP == 0.0f || opp.curDP == 0.0f ? true : false;
	}
	
	//
	// Combat stages..
	//

	public void TryToCountdown(Athlete loser)
	{
		curGameMode.TryToCountdown(loser);
	}
	
	/// <summary>
	/// DP is refilled up to current HP before Recover, then the referee state is requested and the
	/// mega-down flag cleared.
	/// </summary>
	public void TryToStandUp(Athlete sender)
	{
		sender.curDP = sender.curHP;
		sender.Recover();
			
		StateInput(GameStateID.REFEREE);
		_megaDown = false;
	}	
	
	/// <summary>
	/// Damage is applied first, so the bruise check and the health gauge see the hit. The target
	/// gains rage from being hit, except in the tutorial.
	/// </summary>
	public void ProcDamageTarget(Athlete target, float dp, float hp, DamageType type)
	{
		target.ProcHitDamage(dp, hp, type);

		if (GameEventHandler.CheckBruise(target, dp, hp))
		{
			target.Bruise();
		}

		GUIEventHandler.instance.UpdateHealthGauge(target);

		if (!CheckGameState(GameStateID.TUTORIAL))
		{
			target.rageGauge += GameEventHandler.CalcRageGauge(target, dp, hp);
		}
	}
	
	public bool IsSpecialEventTarget(Athlete boxer)
	{
		return curGameMode.IsSpecialEventTarget(boxer);
	}
	
	/// <summary>
	/// When the hitter's attack still has time left and the target qualifies for special events,
	/// time slows for that remaining time. Example: 0.4 s left at Time.time 10 gives dodgeEndTime
	/// 10.4. The miss notifications run in every case.
	/// </summary>
	public void ProcDodge(Athlete hitter, Athlete target)
	{
		float counterTime = hitter.GetLeftTime();
		if (0.0f < counterTime && IsSpecialEventTarget(target))
		{
			TimeScaleManager.instance.SetTimeScale(Constants.instance._EventTimeScale._PerfectDodge, counterTime);
			_dodgeEndTime = Time.time + counterTime;
			_dodger = target;
		}
		
		eventHandler.OnWeavingSuccess(hitter, target);
		curGameMode.OnMiss(hitter, target);
		target.OnDodge();
	}
	
	/// <summary>
	/// Ends a combo once the gap since the last hit exceeds the window. With a 1.0 s window and the
	/// last hit at 5.2, a check at 6.5 sees 1.3 and resets.
	/// </summary>
	public void ProcComboCheck()
	{
		if (_comboHitCount == 0)
			return;

		if (Time.time - _lastHitTime > Constants.instance._ComboHitCheckTime)
		{
			ResetComboHit();
		}
	}

	/// <summary>
	/// The count is divided by 10 to give the curve time. Count 4 gives 0.4; if the curve returns
	/// 0.5 there and startHP is 80, curHP becomes 40. Negative curve values clamp to 0.
	/// </summary>
	public void ProcCountDown(Athlete downer, float count, float startHP)
	{
		if (null == downer || null == Constants.instance)
			return;
		float death = count / 10.0f;
		
		AnimationCurve HPcurve = Constants.instance._DownSystem._HealthCurve;
		downer.curHP = startHP * Mathf.Max(0.0f, HPcurve.Evaluate(death));
		GUIEventHandler.instance.UpdateHealthGauge(downer);
	}

	/// <summary>
	/// Reloads exp and level from saved data and refreshes the level's exp range; this drops any
	/// unsaved _curExp.
	/// </summary>
	protected void UpdateLevelExp()
	{
		_curExp = SaveData.GetExp();
		_curLv = SaveData.GetLevel();
		
		Constants.instance.GetExpRange(_curLv, out _fromExp, out _toExp);
	}

	/// <summary>
	/// Gives the progress within the current level. A range from 100 to 300 with exp 150 gives
	/// 0.25. At maxLevel, or when the range is empty, the ratio is 0.
	/// </summary>
	protected void UpdateExpRatio()
	{
		float ratio = 0.0f;
		
		if (_curLv < Constants.instance.maxLevel)
		{
			int max = _toExp - _fromExp;
			
			if (0 < max)
			{
				ratio = Mathf.Clamp01((float)(_curExp - _fromExp) / (float)max);
			}
		}
		
		_curExpRatio = ratio;
	}

	/// <summary>
	/// Uses the last saved boxer, or the challenger when none is saved, and does nothing if that
	/// name is not in the ranking.
	/// </summary>
	public void SelectEnemy()
	{
		string name = string.Empty;
		
		name = SaveData.GetLastSelectedBoxer();
		
		if (name == string.Empty)
		{
			name = theAssociation.challenger.name;
		}
		int boxerIndex = theAssociation.GetRankingIndex(name);
		if(boxerIndex != -1)
		{
			SelectEnemy(boxerIndex);
		}
		
	}

	/// <summary>
	/// Wraps only at the ends: any negative index becomes max - 1 and any index at or above max
	/// becomes 0, so SelectPrevEnemy and SelectNextEnemy cycle through the list.
	/// </summary>
	public void SelectEnemy(int index)
	{
		int max = theAssociation.boxerCount;
		
		if (index < 0)
			index = max - 1;
		
		else if (index >= max)
			index = 0;
		
		string name = theAssociation.GetBoxerName(index);
		
		SelectEnemy(name);
		SaveData.SetLastSelectedBoxer(name);

		// A locked boxer's name is saved and then cleared, so only unlocked boxers are remembered
		// for the next session.
		if(!_theAssociation.GetBoxer(name).unlocked)
		{
			SaveData.SetLastSelectedBoxer(string.Empty);
		}

		// The index is stored even when SelectEnemy(string) returned early.
		_curEnemyIndex = index;
	}

	/// <summary>
	/// Stats apply in this order: common stats, upgrades with item effects, then AI stats. The item
	/// effects go onto the Clone result, not directly onto boxer.upgrades. The boxer is then
	/// dressed, reset, and the mode is notified.
	/// </summary>
	public void SelectEnemy(string name)
	{
		if (!theAssociation.IsExist(name))
		{
			Debug.Log("can't find : " + name);
			return;
		}
		
		BoxerData boxer = theAssociation.GetBoxer(name);
		if (null == boxer)
		{
			Debug.Log("no boxer : " + name);
			return;
		}
		
		StatUpgradeInfo stat = boxer.upgrades.Clone();
		ShopData.ApplyItemEffect(stat, boxer.items);

		enemy.name = name;
		enemy.displayName = theAssociation.GetDisplayName(boxer);
		enemy.country = boxer.attribute.country;

		enemy.ApplyLeagueLevel(null);
		enemy.SetStats(boxer.commonStats);
		enemy.SetStats(stat);
		enemy.SetStats(boxer.aiStats);
		enemy.SetSkills(boxer.attribute.skills);

		curGameMode.DressUp(enemy, boxer.items, boxer.faceFileName, !boxer.unlocked);
		enemy.Reset();
		
		curGameMode.OnSelectEnemy();
	}
	
	public void SelectNextEnemy()
	{
		SelectEnemy(_curEnemyIndex + 1);
	}
	
	public void SelectPrevEnemy()
	{
		SelectEnemy(_curEnemyIndex - 1);
	}
	
	public void UpdateRoundTimeText(SpriteText mesh, float time)
	{
		curGameMode.UpdateRoundTimeText(mesh, time);
	}

	public void UpdateRoundTimeText(SpriteText mesh)
	{
		UpdateRoundTimeText(mesh,leftRoundTime);
	}
	
	public void UpdateRoundText(SpriteText mesh)
	{
		curGameMode.UpdateRoundText(mesh);
	}

	public void RegenEnemy()
	{
		curGameMode.Regen();
	}
	
	/// <summary>
	/// Adds the offense, defense and bonus parts and discards their grades. With fightMoney 1000,
	/// offense and defense each fall between 250 and 500, and the bonus reaches at most 300.
	/// </summary>
	public int CalcMatchRewardMoney(Athlete winner)
	{
		int offense;
		int defense;
		int bonus;
		int grade;
		
		CalcMatchRewardMoneyOffense(winner,out offense, out grade);
		CalcMatchRewardMoneyDefense(winner,out defense, out grade);
		CalcMatchRewardMoneyBonus(winner,out bonus, out grade);

		return offense + defense + bonus;
	}
	
	/// <summary>
	/// An unknown reward type yields zero money and grade 0.
	/// </summary>
	public void CalcMatchRewardMoney(Athlete winner, eRewardType type, out int money, out int grade)
	{
		switch(type)
		{
	case eRewardType.OFFENSE:
			{
				CalcMatchRewardMoneyOffense(winner, out money, out grade);
				break;
			}
	case eRewardType.DEFENSE:
			{
		CalcMatchRewardMoneyDefense(winner, out money, out grade);
				break;
			}
	case eRewardType.BONUS:
			{
				CalcMatchRewardMoneyBonus(winner, out money, out grade);
				break;
			}
		default:
			{
				money = 0;
				grade = 0;
				break;
			}
		}
	}

	protected void CalcMatchRewardMoneyOffense(Athlete winner, out int money, out int grade)
	{
		Athlete opp = GetOpponent(winner);
		float[] suffereds = opp.damages;
		
		float total = 0.0f;
		float defaultDamage = suffereds[(int)DamageType.DEFAULT_DAMAGE];
		foreach (float suffer in suffereds)
		{
			total += suffer;
		}
		
		// Share of the opponent's damage that did not land in the first damages slot. Example:
		// damages {40, 60} gives (100 - 40) / 100 = 0.6. An opponent with no damage gives 0.
		float delta = (0.0f < total) ? (total - defaultDamage) / total : 0.0f;
		// The share is scaled by how much damage was dealt relative to max HP. With total 100 and
		// maxHP 200 the factor is 0.8, so 0.6 becomes 0.48. With fightMoney 1000 that pays 250 *
		// 0.48 + 250 = 370, and grade 3, because 0.48 only exceeds the last threshold, 0.3.
		delta *= Mathf.Clamp01(0.3f + total / opp.maxHP);
		
		money = Mathf.Max(0,Mathf.RoundToInt( fightMoney * 0.25f * delta + fightMoney * 0.25f ));
		
		// A lower grade means a higher share; when no threshold is exceeded, the grade equals the
		// threshold count, 4.
		float[] thresholds = new float[] { 0.9f, 0.7f, 0.5f, 0.3f };
		grade = thresholds.Length;
		for (int i = 0; i < thresholds.Length; ++i)
		{
			if (delta > thresholds[i])
			{
				grade = i;
				break;
			}
		}
	}
	
	/// <summary>
	/// Pays for the share of HP the winner kept. curHP 150 of 200 gives 0.75, which pays 250 * 0.75
	/// + 250, rounded to 438, and grade 1 because 0.75 exceeds 0.7 but not 0.9.
	/// </summary>
	protected void CalcMatchRewardMoneyDefense(Athlete winner, out int money, out int grade)
	{
		float defense = winner.curHP / winner.maxHP;
		money = (int)(fightMoney * 0.25f * defense + fightMoney * 0.25f);
		
		money = Mathf.Max(0, Mathf.RoundToInt(fightMoney * 0.25f * defense + fightMoney * 0.25f));
		
		float[] thresholds = new float[] { 0.9f, 0.7f, 0.5f, 0.3f };
		grade = thresholds.Length;
		for (int i = 0; i < thresholds.Length; ++i)
		{
			if (defense > thresholds[i])
			{
				grade = i;
				break;
			}
		}
	}
	
	/// <summary>
	/// Adds fixed fractions of fightMoney for a first hit, a downed opponent, a perfect match and a
	/// mega-punch down, up to 0.3 in total. A perfect match alone gives 0.1, which is 100 with
	/// fightMoney 1000, and grade 3.
	/// </summary>
	protected void CalcMatchRewardMoneyBonus(Athlete winner, out int money, out int grade)
	{
		float bonus = 0.0f;
		money = 0;
		
		if (_firstHitter == winner)
		{
			bonus += 0.05f;
			money += (int)(fightMoney * 0.05);
		}
		
		Athlete opponent = GetOpponent(winner);
		
		if (opponent.CheckState(Athlete.StateID.DOWN))
		{
			bonus += 0.05f;
			money += (int)(fightMoney * 0.05);
		}
		
		if (winner.perfect)
		{
			bonus += 0.1f;
			money += (int)(fightMoney * 0.1);
		}
		
		if (_megaDown)
		{
			bonus += 0.1f;
			money += (int)(fightMoney * 0.1);
		}
		
		float[] thresholds = new float[] { 0.3f, 0.25f, 0.15f, 0.1f };
		
		grade = thresholds.Length;
		for (int i = 0; i < thresholds.Length; ++i)
		{
			// Unlike the other two grades, this one compares with >=, so reaching a threshold
			// exactly is enough.
			if (bonus >= thresholds[i])
			{
				grade = i;
				break;
			}
		}
	}

	/// <summary>
	/// A miss, judged from the attack against the target's current action, returns early with no
	/// damage. Otherwise the target's state decides in this order: attacking gives a counter that
	/// hits only if the attack has the counter flag; a mega punch gives a counter that never hits;
	/// guarding lets only unblockable attacks hit; any other state gives a plain hit.
	/// </summary>
	public NewAttackResult CalcAttackResult(Athlete hitter, Athlete target)
	{
		NewAttackResult result = new NewAttackResult();
		
		AttackAttribute atk = hitter.curAttack;
		
		Athlete.NewActionID counter = target.curAction;

		result.attack = atk;
		result.hitter = hitter;
		result.target = target; 

		if (atk.IsMiss(counter))
		{
			result.result = NewAttackResult.eResult.MISS;
			return result;
		}
		
		if (target.CheckState(Athlete.StateID.ATTACK))
		{
			result.result = NewAttackResult.eResult.COUNTER;
			result.damageType = DamageType.CRITICAL_DAMAGE;
			result.hit = atk.counter;
		}
		else if (target.CheckState(Athlete.StateID.MEGAPUNCH))
		{
			result.result = NewAttackResult.eResult.COUNTER;
			result.damageType = DamageType.CRITICAL_DAMAGE;
			result.hit = false;
		}
		else if (target.CheckState(Athlete.StateID.GUARD))
		{
			result.result = NewAttackResult.eResult.GUARD;
			result.hit = !atk.blockable;
		}
		else
		{
			result.result = NewAttackResult.eResult.HIT;
			result.hit = true;
		}

		// A target with super armor keeps the damage fields at their defaults.
		if (!target.superArmor)
		{
			GameEventHandler.CalcAttackDamage(ref result.damageDP, ref result.damageHP, hitter, target, result.result);
		}

		// 콤보 조사..
		if (result.success && hitter == _lastHitter && hitter.GetHitTime() - _lastHitTime < Constants.instance._ComboHitCheckTime)
		{
			result.combo = true;
			result.damageType = DamageType.COMBO_DAMAGE;
		}
		
		return result;
	}
		
	/// <summary>
	/// Condition drops by an amount based on the share of HP the player lost; 120 of 200 remaining
	/// gives 0.4. The saved condition never goes below 0.
	/// </summary>
	public void ConsumeCondition()
	{
		float rate = 1.0f - player.curHP / player.maxHP;
		int value = GameEventHandler.CalcLeagueConsumeCondition(rate);
		
		int condition = SaveData.GetCondition();
		
		condition = Mathf.Max(0, condition - value);
		
		SaveData.SetCondition(condition);
	}

	/// <summary>
	/// Pays with in-game money, not cash. Full condition (exactly 100) and too little money return
	/// before any charge. On success, condition rises by cureValue capped at 100, based on the
	/// value read before the request, and open condition displays refresh.
	/// </summary>
	public void CureCondition()
	{
		UIMessageBox.instance.Begin(null,null,string.Empty,StringTable.instance.GetItem(StringTable.StringId.Shop_InAppPurchase_Waiting),UIMessageBox.MessageType.NONE);
		bool isCash = false;
		int fee = leagueManager.cureFee;
		int money = SaveData.GetMoney(isCash);
		int cure = Constants.instance.cureValue;
		int cond = SaveData.GetCondition();

		if (cond == 100)
		{
			GUIEventHandler.instance.OnWorldSeriesCureResult(StringTable.StringId.WorldSeries_CureFull);
			return;
		}
		
		if (fee > money)
		{
			GUIEventHandler.instance.OnNotEnoughMoney(isCash);
			return ;
		}
			HSPHelper.Instance.RemoveMoney(isCash, fee, eItemCode.HOSPITAL, delegate(long totalCoinbalance, HSPResult result) {

				GUIEventHandler.instance.EndPopup();
				if (HSPHelper.isAvailableResult(result))
				{
					cond = Mathf.Min(100, cond + cure);

					SaveData.SetMoney(isCash, (int)totalCoinbalance);
					SaveData.SetCondition(cond);
					SaveData.SetCureCount(SaveData.GetCureCount ()+1);
					
					GUIEventHandler.instance.EndPopup();

					if(null != UIPanelManager.instance && null != UIPanelManager.instance.CurrentPanel)
					{
						UIPanelBase pnlBase = UIPanelManager.instance.CurrentPanel;
						
						PlayerConditionUpdater[] pcUpdaters = pnlBase.gameObject == null ? null : pnlBase.gameObject.GetComponentsInChildren<PlayerConditionUpdater>();
						
						if(null != pcUpdaters)
						{
							foreach(PlayerConditionUpdater pcUpdater in pcUpdaters)
							{
								pcUpdater.Refresh(true);
							}
						}
					}
					player.Exhaust();

					achievementManager.OnCureBoxer();

					GUIEventHandler.instance.PopupAchievementComplete();
				}
				else
				{
					PurchaseErrorHandler(result.GetCode());
				}

				});
	}
	
	// Memory overload
	public void OnOutOfMemory()
	{
		
		ResourceManager.UnloadAll();
		Resources.UnloadUnusedAssets();
	}
	
	// Pause Event
	public void OnApplicationPause(bool pause)
	{
		if(!curGameMode.pausable || !isPlaying)
			return;

		if(pause)
		{
			GUIEventHandler.instance.OnBackButton();
		}
	}

	/// <summary>
	/// Command notices show only for the player's own hits during FIGHTING.
	/// </summary>
	public bool IsShowCommandNotice(Athlete hitter)
	{
		// check state..
		if (!CheckGameState(GameStateID.FIGHTING))
			return false;
		
		// and is it mine..
		return IsPlayer(hitter);
	}

	public void CameraEvent(string name)
	{
		if (null == cameraFSM)
			return;

		cameraFSM.Fsm.Event(name);
	}

	/// <summary>
	/// Unpauses first so time runs again during the transition, quits a running match, then starts
	/// the deferred change to the menu.
	/// </summary>
	public void GotoMainMenu()
	{
		Pause(false);
		
		if (isPlaying)
			QuitGame();
		
		ChangeToMenuMode();
	}

	/// <summary>
	/// Fires the FSM "menu" event and stores the target. OnMenuFadeIn selects the mode and brings
	/// in the panel later, so the switch happens during the fade rather than immediately.
	/// </summary>
	public void ChangeMode(GameModeID mode, string panelName)
	{
		FsmEvent("menu");
		
		_changeMode = mode;
		_changePanel = panelName;
	}

	public void ChangeMode(GameModeID mode)
	{
		ChangeMode(mode, string.Empty);
	}

	public void ChangeToMenuMode()
	{
		CameraEvent("CameraWorkEnd");
		ChangeMode(GameModeID.MENU, "Panel_Main_Village");
	}
	
	public void ChangeToAwardMode()
	{
		ChangeMode(GameModeID.AWARD);
	}
	
	public void ChangeToLeagueMode()
	{
		ChangeMode(GameModeID.CAREER_MANAGE);
	}
	
	public void ChangeToGravesMode()
	{
		ChangeMode(GameModeID.PUB_MODE);
	}
	
	public void OnMenuFadeIn()
	{
		// Reselects only when the mode actually differs, so OnSelected is not repeated for the
		// same mode; this needs curGameMode to be set.
		if (curGameMode.modeID != _changeMode)
		{
			SelectMode(_changeMode);
		}
		
		if (!string.IsNullOrEmpty(_changePanel))
		{
			UIPanelManager.instance.BringIn(_changePanel);
		}
	}
	
	public void OnMenuFadeInEnd()
	{
		// _changePanel, kept from OnMenuFadeIn, is cleared here, at the end of the fade.
		string panel = _changePanel;
		_changePanel = string.Empty;
		// Only the return to the village panel unloads runtime panels and may free memory; with 10
		// models and 6 textures the total of 16 exceeds 15 and OnOutOfMemory runs.
		if (panel != "Panel_Main_Village")
			return;
			
		GUIEventHandler.instance.UnloadRuntimePanels();

		if (ResourceManager.numModel + ResourceManager.numTexture > 15)
		{
			OnOutOfMemory();
		}
	}
	
	public void ShowHideUI()
	{
		curGameMode.ShowHideUI();
	}

	public void OnCornerEnd()
	{
		curGameMode.OnCornerEnd();
	}

	public void OnMainTitleEnd()
	{
		HSPHelper.Instance.showNewsBanner(false);
		GUIEventHandler.instance.BringInMenuPanel();
	}
	
	/// <summary>
	/// Accepts only ASCII letters and digits, since any character above 127 fails even if it is a
	/// letter. "Kim9" passes and "é" fails; an empty string passes.
	/// </summary>
	public static bool IsAvailableNameFormat(string name)
	{
		foreach (char c in name)
		{
			if (!char.IsLetterOrDigit(c) || c > 127)
				return false;
		}
		
		return true;
	}
	
	// ID / Display name / Login ID / Account ID..
	public static bool IsDisplayableFormat(string str)
	{
		foreach (char c in str)
		{
			if (!char.IsLetterOrDigit(c))
				return false;
		}
		
		return true;
	}

	public void RegisterPlayerName(string name)
	{		
		// The name is lowercased before the length check and saving. Lengths from ID_MIN to ID_MAX
		// inclusive pass, and the character format is not checked here.
		name = name.ToLower();
		
		if (name.Length < Constants.ID_MIN)
		{
			GUIEventHandler.instance.OnRegisterNameTooShort();
			return;
		}

		if (name.Length > Constants.ID_MAX)
		{
			GUIEventHandler.instance.OnRegisterNameTooLong();
			return;
		}

		SaveData.SetPlayerName(name);

		instance.player.name = name;
		GUIEventHandler.instance.BringInPlayerCountrySelectPanel();
	}
	
	public void RegisterPlayerCountry(string country)
	{
		SaveData.SetPlayerCountry(country);
		instance.player.country = country;
		GUIEventHandler.instance.PopupPlayerRegisterSuccess();
	}

	/// <summary>
	/// Requires a current state that is a GameState, since the cast result is used without a check.
	/// </summary>
	public void OnAttackEnd(Athlete hitter)
	{
		GameState state = (_stateMachine.CurState as GameState);
		state.OnAttackEnd(hitter);
	}

	public void OnDown(Athlete target)
	{
		curGameMode.OnDown(target);
	}

	public void OnRage(Athlete target)
	{
		curGameMode.OnRage(target);
	}
	
	
	public void OnKnockOut(Athlete loser)
	{
		loser.ProcDownDamage();
		eventHandler.OnKnockOut(loser);
	}
	
	public void StateToFight()
	{
		_stateMachine.Input((int)StateInputID.SS_FIGHTING);
	}

	/// <summary>
	/// The hitter is stored on the state before the input, so it is already in place when the
	/// transition happens.
	/// </summary>
	public void StateToMegaReady(Athlete boxer)
	{
		MegaReadyState state = _stateMachine.GetState((int)GameStateID.MEGA_READY) as MegaReadyState;
		state.hitter = boxer;
		
		StateInput(GameStateID.MEGA_READY);
	}

	public void FsmEvent(string name)
	{
		if (null == fsm)
			return;
		
		fsm.Fsm.Event(name);
	}
	
	public string reservedCommandName
	{
		get
		{
			return _reservedCommandName;
		}
		set
		{
			_reservedCommandName = value;
		}
	}

	public int comboHitCount
	{
		get { return _comboHitCount; }
	}
	
	public int maxComboHit
	{
		get { return _maxComboHit; }
	}

	/// <summary>
	/// Cleared in Reset; this class does not add entries to it.
	/// </summary>
	protected System.Collections.Hashtable _checkedCommands = new System.Collections.Hashtable();

	/// <summary>
	/// True while the player's total upgrade points are below the overall limit; isStatusLimit is
	/// its exact opposite.
	/// </summary>
	public bool isTrainingAvailable
	{
		get 
		{
			StatUpgradeInfo before = SaveData.GetUpgrade();
			StatUpgradeInfo upgrades = instance.player.upgrades;

			return upgrades.GetTotalPoint() < Constants.instance._statusTotalPointMax;
		}
	}

	public bool isStatusLimit
	{
		get
		{
			StatUpgradeInfo upgrades = instance.player.upgrades;
			return upgrades.GetTotalPoint() >= Constants.instance._statusTotalPointMax;
		}
	}

	/// <summary>
	/// Returns true once the charge request is sent, not when it succeeds. The callback sets exp to
	/// GetMaxExp of the old level, raises the level by one and refreshes the level data and exp
	/// ratio. Cash is always used here.
	/// </summary>
	public bool PurchaseLevelUp()
	{
		UIMessageBox.instance.Begin(null,null,string.Empty,StringTable.instance.GetItem(StringTable.StringId.Shop_InAppPurchase_Waiting),UIMessageBox.MessageType.NONE);

		int curlevel = SaveData.GetLevel();

		if (curlevel >= Constants.instance.maxLevel)
		{
			GUIEventHandler.instance.OnPurchaseLevelUpMaxLimit();
			return false;
		}
		
		int cost = Constants.instance.GetLevelUpCost(curlevel);
		
		if (cost <= 0)
		{
			GUIEventHandler.instance.OnNotAvailableItem();
			return false;
		}
		
		int money = SaveData.GetMoney(true);

		{
			if (money < cost)
			{
				GUIEventHandler.instance.OnNotEnoughMoney(true);
				return false;
			}

			int exp = Constants.instance.GetMaxExp(curlevel);

			HSPHelper.Instance.RemoveMoney(true, cost,eItemCode.LEVEL_UP , delegate(long totalCoinbalance, HSPResult result) {
				
				GUIEventHandler.instance.EndPopup();
				
				if (HSPHelper.isAvailableResult(result))
				{
					SaveData.SetMoney(true, (int)totalCoinbalance);
					SaveData.SetExp(exp);
					SaveData.SetLevel(curlevel + 1);
					
					SaveData.AddEventCount("BuyLevel", 1);

					UpdateLevelExp();
					UpdateExpRatio();

					ShopData.instance.OnLevelUp();
					
					FlurryHelper.OnLevelUp();

					GUIEventHandler.instance.OnPurchaseLevelUpSuccess();
					GUIEventHandler.instance.PopupLevelUp();
				}
				else
				{
					PurchaseErrorHandler(result.GetCode());
				}
			});
		}

		return true;
	}

	/// <summary>
	/// The boost amount comes from the first effect's value, or 0 when there are no effects, and is
	/// added to the saved count only after the charge succeeds.
	/// </summary>
	public void BuyItem(eBoosterType type, ShopItemInfo item)
	{
		UIMessageBox.instance.Begin(null,null,string.Empty,StringTable.instance.GetItem(StringTable.StringId.Shop_InAppPurchase_Waiting),UIMessageBox.MessageType.NONE);

		if (item == null)
		{
			Debug.Log("No Item Info");
			return;
		}
		
		if (!item.purchasable)
		{
			GUIEventHandler.instance.OnNotAvailableItem();
			return;
		}
		
		bool isCash = item.cash;
		int money = SaveData.GetMoney(isCash);
		if (money < item.coin)
		{
			GUIEventHandler.instance.OnNotEnoughMoney(isCash);
			return;
		}

		int boostCount = 0;
		if (item.effects != null && 0 < item.effects.Length)
			boostCount = item.effects[0].GetValue();
		
		HSPHelper.Instance.RemoveMoney(true, item.coin, eItemCode.BOOST, delegate(long totalCoinBalance, HSPResult result){
				
				GUIEventHandler.instance.EndPopup();
				
				if (HSPHelper.isAvailableResult(result))
				{
					SaveData.SetBoostCount(type, SaveData.GetBoostCount(type)+boostCount);
					SaveData.SetMoney(true, (int)totalCoinBalance);
					
					FlurryHelper.OnBuyItem(item.referenceName, false);
					
					GUIEventHandler.instance.OnBoughtBoost();
				}
				else
				{
					PurchaseErrorHandler(result.GetCode());
				
				}
				
				}); 

	}
	
	/// <summary>
	/// Duplicated sets stop with a warning unless skipWarning is set; otherwise the set is bought
	/// through the general item path.
	/// </summary>
	public void BuyItem(SetItemInfo set, bool skipWarning)
	{
		if (set == null)
			return;
		
		if (!skipWarning && set.duplicated)
		{
			GUIEventHandler.instance.OnDuplicatedSetItem();
			return;
		}
		
		BuyItem(set as ShopItemInfo);
	}
	public void BuyItem(ShopItemInfo item)
	{
		BuyItem(item, false);
	}
	/// <summary>
	/// Checks run in order: null, purchasable, set-only, level lock, already owned, set
	/// recommendation (unless skipNotice), then funds. The waiting box opens only after all of them
	/// pass, and sets are charged under PACKAGE_ITEM.
	/// </summary>
	public void BuyItem(ShopItemInfo item, bool skipNotice)
	{

		if (item == null)
		{
			Debug.Log("No Item Info");
			return;
		}
		
		if (!item.purchasable)
		{
			GUIEventHandler.instance.OnNotAvailableItem();
			return;
		}
		
		if (item.itemType != ShopItemInfo.ItemType.SET && item.setOnly)
		{
			GUIEventHandler.instance.OnOnlyForSetItem();
			return;
		}
		
		if (item.locked)
		{
			GUIEventHandler.instance.OnShopItemLevelLimit(item.level);
			return;
		}
		
		if (item.purchased)
		{
			GUIEventHandler.instance.OnAlreadyPurchased();
			return;
		}
		if (!skipNotice && ShopData.instance.IsSetItem(item.itemID))
		{
			GUIEventHandler.instance.RecommendSetItem();
			return;
		}
		
		bool isCash = item.cash;
		int money = SaveData.GetMoney(isCash);

		if (money < item.coin)
		{
			GUIEventHandler.instance.OnNotEnoughMoney(isCash);
			Debug.Log("Not Enough Money");
			return;
		}
		UIMessageBox.instance.Begin(null,null,string.Empty,StringTable.instance.GetItem(StringTable.StringId.Shop_InAppPurchase_Waiting),UIMessageBox.MessageType.NONE);
		eItemCode itemCode = eItemCode.ITEM;

		if (item._itemType == ShopItemInfo.ItemType.SET)
		{
			itemCode = eItemCode.PACKAGE_ITEM;

		}
			HSPHelper.Instance.RemoveMoney(isCash, item.coin, itemCode, delegate(long totalCoinBalance, HSPResult result)
			{
				
				GUIEventHandler.instance.EndPopup();
				if (HSPHelper.isAvailableResult(result))
				{
					SaveData.SetMoney(isCash, (int)totalCoinBalance);
					item.OnBuyItem();
					eventHandler.OnBoughtItem();	
					achievementManager.OnBuyItem();
					skillManager. OnStatusChanged();
					GUIEventHandler.instance.OnBoughtItem();
					
				}
				else
				{
					PurchaseErrorHandler(result.GetCode());
				}
			});

		
	}
	
	/// <summary>
	/// Stops when the saved level equals the skill's max level or the player's upgrades lock it.
	/// The currency comes from the skill's coco flag. The analytics call gets level + 1, the level
	/// just bought.
	/// </summary>
	public void BuySkill(int id)
	{
		if (null == skillManager)
		{
			Debug.LogError("No Skill Manager");
			return;
		}
		
		SkillAttribute skill = skillManager.GetSkillAttribute(id);
		if (null == skill)
		{
			Debug.Log("No Skill Info : " + id);
			return;
		}
		
		int level = SaveData.GetSkillLevel(id);
		
		if (level == skill._MaxLevel)
		{
			GUIEventHandler.instance.OnShopSkillMaxLevel();
			return;
		}
		
		if (skill.IsLocked(player.upgrades, level))
		{
			GUIEventHandler.instance.OnShopSkillStatusLimit();
			return;
		}
		
		bool isCash = skill.coco;
		int money = SaveData.GetMoney(isCash);
		int cost = skill.GetCost(level);

		if (0 >= cost)
		{
			GUIEventHandler.instance.OnNotAvailableItem();
			return;
		}
		
		if (money < cost)
		{
			GUIEventHandler.instance.OnNotEnoughMoney(isCash);
			return;
		}
		UIMessageBox.instance.Begin(null,null,string.Empty,StringTable.instance.GetItem(StringTable.StringId.Shop_InAppPurchase_Waiting),UIMessageBox.MessageType.NONE);
			HSPHelper.Instance.RemoveMoney(isCash, cost, eItemCode.SKILL, delegate(long totalCoinBalance, HSPResult result){
				
				GUIEventHandler.instance.EndPopup();
				if (HSPHelper.isAvailableResult(result))
				{
					SaveData.SetMoney(isCash, (int)totalCoinBalance);

					skillManager.Buy(id);

					SaveData.AddEventCount("BuySkill", 1);
					
					FlurryHelper.OnBuySkill(skill, level+1);
					GUIEventHandler.instance.OnBuySkillSuccess();
				}
				else
				{
						PurchaseErrorHandler(result.GetCode());
				}
			} );
	}
	
	/// <summary>
	/// Rejects the request without any message when the points exceed the left points, the
	/// level-point cap, the per-stat cap or the overall cap. For example, a cap of 50 with 48 used
	/// rejects 3 points.
	/// </summary>
	public void UpgradeLevelStatus(StatUpgradeInfo.Type type, int point)
	{
		if (point > GameEventHandler.GetLeftStatusPoint())
			return;
		
		int maxPoint = Constants.instance.maxLevelStatusPoint;
		
		StatUpgradeInfo lvStatus = SaveData.GetLevelStatus();
		
		int totalPoint = lvStatus.GetTotalPoint();
		if (totalPoint + point > maxPoint)
			return;
		
		int data = lvStatus.GetValue(type) + point;
		int statusPoint = instance.player.upgrades.GetTotalPoint() + point;
		
		if (data > Constants.instance._statusPointMax || statusPoint > Constants.instance._statusTotalPointMax)
			return;
		
		lvStatus.SetValue(type, data);
		SaveData.SetLevelStatus(lvStatus);
		
		StatUpgradeInfo upgrades = SaveData.GetUpgrade();
		
		// After saving, the stored level stats are combined with upgrades, friend power and items
		// to refresh the live player.
		lvStatus.Add(upgrades);
		lvStatus.Add(SaveData.GetFriendPower());
		
		ShopData.ApplyItemEffect(lvStatus, SaveData.GetWearingItems());
		
		player.SetStats(lvStatus);
		ShopData.instance.UpdatePrice();
		
		GUIEventHandler.instance.OnStatusUpgrade();
		
		skillManager.OnStatusChanged();
	}
	
	/// <summary>
	/// Upgrades are trial-applied to a working object and compared with a copy. Unchanged stats
	/// mean either that the item has no positive effect or that the stats are capped, and each case
	/// gets its own message. Nothing is saved until the charge succeeds.
	/// </summary>
	public void Train(ShopItemInfo item)
	{
		if (item == null)
		{
			Debug.Log("No Item Info");
			return;
		}
		
		bool isCash = item.cash;
		int money = SaveData.GetMoney(isCash);
		if (0 >= item.coin)
		{
			GUIEventHandler.instance.OnNotAvailableItem();
			return;
		}
		
		if (money < item.coin)
		{
			GUIEventHandler.instance.OnNotEnoughMoney(isCash);
			return;
		}
		
		if (!isTrainingAvailable)
		{
			GUIEventHandler.instance.OnTrainingLimit(true);
			return;
		}

		StatUpgradeInfo upgrades = SaveData.GetUpgrade();
		StatUpgradeInfo before = upgrades.Clone();
		
		int status_limit = Constants.instance._statusPointMax;
		int total_status_limit = Constants.instance._statusTotalPointMax;

		item.ApplyItemEffect(upgrades, status_limit, total_status_limit);
		
		// not available because full statupgrade..
		if (upgrades.Compare(before))
		{
			bool notAvail = true;
			foreach (ItemEffect effect in item._effects)
			{
				if (effect.GetValue() > 0)
				{
					notAvail = false;
					break;
				}
			}
			if (notAvail)
			{
				GUIEventHandler.instance.OnTrainingNotAvailable();
			}
			else
			{
				GUIEventHandler.instance.OnTrainingLimit(false);
			}
			return;
		}

		HSPHelper.Instance.RemoveMoney(isCash, item.coin, eItemCode.TRAINING, delegate(long totalCoinBalance, HSPResult result){
				
				GUIEventHandler.instance.EndPopup();
				if (HSPHelper.isAvailableResult(result))
				{
					// The new upgrades are saved and combined with level points, friend power and
					// worn items to refresh the live player, as Start does.
					SaveData.SetUpgrade(upgrades);
					SaveData.SetMoney(isCash, (int)totalCoinBalance);
					
					StatUpgradeInfo levelstatus = SaveData.GetLevelStatus();
					StatUpgradeInfo friendpower = SaveData.GetFriendPower();
					
					levelstatus.Add(friendpower);
					levelstatus.Add(upgrades);

					ShopData.ApplyItemEffect(levelstatus, SaveData.GetWearingItems());
					
					player.SetStats(levelstatus);
					
					item.OnBuyItem();
					
					ShopData.instance.UpdatePrice();
					
					GUIEventHandler.instance.OnTrainingSuccess(before, upgrades);
					
					eventHandler.OnTrainingEnd(before, upgrades);
					skillManager.OnStatusChanged();
					
					curGameMode.CheckPopupNotice();
					
					SaveData.AddEventCount("Training", 1);
					
					FlurryHelper.OnTraining(item.referenceName);
				}
				else
				{
					PurchaseErrorHandler(result.GetCode());
				}
			}); 
	}
	
	public void RandomEnemyStats()
	{
		RandomEnemyStats(Constants.instance._statusPointMax);
	}
	
	/// <summary>
	/// The cap is clamped to 0.._statusPointMax; asking for 80 with a limit of 50 gives 50, and a
	/// negative value gives 0.
	/// </summary>
	public void RandomEnemyStats(int max)
	{
		int range = Mathf.Clamp(max, 0, Constants.instance._statusPointMax);
		enemy.SetStats(StatUpgradeInfo.Random(0, range));
	}

	/// <summary>
	/// Registers a boxer with the current enemy's upgrades, a random name from Constants and the
	/// first worn PANTS item, or -1 when none is worn. The local host variable hides the host
	/// property.
	/// </summary>
	public void RegisterBoxer(string name)
	{
		Athlete host = instance.enemy;
		string randomName = Constants.instance.GetEnemyNameByRandom();
		
		int shortsItem = -1;
		int[] items = ShopData.instance.currentWearings;
		if(null != items)
		{
			for(int i = 0; i < items.Length; i++)
			{
				ShopItemInfo item = ShopData.instance.GetItemInfo(items[i]);
				if(null != item && item.itemType == ShopItemInfo.ItemType.PANTS)
				{
					shortsItem = items[i];
					break;	
				}
			}
		}

		StatUpgradeInfo upgrades = host.upgrades.Clone();
		theAssociation.Register(name, randomName, shortsItem, upgrades);
	}
	
	/// <summary>
	/// In the tutorial the command goes to Tutorial instead; otherwise it acts only in FIGHTING and
	/// clears queued actions first.
	/// </summary>
	public void DoMegaPunch()
	{
		if (CheckGameState(GameStateID.TUTORIAL))
		{
			Tutorial.Instance.OnUserCommand(Athlete.NewActionID.MEGAPUNCH);
			return;
		}

		if (!CheckGameState(GameStateID.FIGHTING))
			return;
		
		player.ResetReservedActions();
		player.MegaPunch();
	}
	
	public void TutorialMegaPunch()
	{
		_isMegapunchTutorial = true;
	}
	
	public void DoAttack(Athlete.NewActionID command)
	{
		if (!InputManager.instance.inputEnabled)
			return;
		
		player.DoAction(command);
	}
	
	// old
	public void DoAttack(Athlete.SideType side, Athlete.ActionType attack)
	{
		if (!InputManager.instance.inputEnabled)
			return;
		if (attack == Athlete.ActionType.JAB)
		{
			if (side == Athlete.SideType.LEFT)
			{
				player.Attack(Athlete.NewActionID.DO_JAB_L);
			}
			else
			{
				player.Attack(Athlete.NewActionID.DO_JAB_R);
			}
		}
		if (attack == Athlete.ActionType.HOOK)
		{
			if (side == Athlete.SideType.LEFT)
			{
				player.Attack(Athlete.NewActionID.DO_HOOK_L);
			}
			else
			{
				player.Attack(Athlete.NewActionID.DO_HOOK_R);
			}
		}
		if (attack == Athlete.ActionType.UPPERCUT)
		{
			if (side == Athlete.SideType.LEFT)
			{
				player.Attack(Athlete.NewActionID.DO_UPPERCUT_L);
			}
			else
			{
				player.Attack(Athlete.NewActionID.DO_UPPERCUT_R);
			}
		}
	}
	
	/// <summary>
	/// Tutorial handling comes before the input check, so the tutorial gets weaving commands even
	/// while input is disabled.
	/// </summary>
	public void DoWeaving(bool left)
	{
		if (CheckGameState(GameStateID.TUTORIAL))
		{
			Tutorial.Instance.OnUserCommand(left ? Athlete.NewActionID.WEAVING_L : Athlete.NewActionID.WEAVING_R);
			return;
		}
	
		if (!CheckGameState(GameStateID.FIGHTING))
			return;
		if (!InputManager.instance.inputEnabled)
			return;
		player.ResetReservedActions();
		player.Weaving(left);
	}
	
	/// <summary>
	/// Works in both FIGHTING and TUTORIAL and ignores whether input is enabled.
	/// </summary>
	public void DoGuard()
	{
		if (!CheckGameState(GameStateID.FIGHTING) && !CheckGameState(GameStateID.TUTORIAL))
			return;
		
		player.ResetReservedActions();
		player.Guard();
		
	}
	
	public void DoRelax()
	{
		player.ResetReservedActions();
		player.Relax();
	}
	
	/// <summary>
	/// Ignored during a mega punch; otherwise handled by the mode, as in DoCeremony.
	/// </summary>
	public void DoProvoke()
	{
		if (CheckGameState(GameStateID.MEGA_PUNCH))
			return;
		
		curGameMode.DoProvoke();
	}
	
	public void DoCeremony()
	{
		if (CheckGameState(GameStateID.MEGA_PUNCH))
			return;
		
		curGameMode.DoCeremony();
	}
	
	public void DoStandUp()
	{
		TryToStandUp(player);
	}
	
	public void OnLeaveAttackState(Athlete hitter)
	{
	}

	/// <summary>
	/// During a mega punch every hit goes straight to ProcMegaPunchHit. Otherwise the hitter gains
	/// rage (except in the tutorial), the mode computes the result, and a miss, a mega punch launch
	/// or a normal hit is handled; a null result ends the method before the records are updated.
	/// </summary>
	public void TryToHit(Athlete hitter)
	{
		Athlete target = GetOpponent(hitter);
		
		if (CheckGameState(GameStateID.MEGA_PUNCH))
		{
			ProcMegaPunchHit(hitter, target);
			return;
		}

		if (!CheckGameState(GameStateID.TUTORIAL))
		{
			hitter.rageGauge += GameEventHandler.CalcRageGauge(hitter);
		}

		NewAttackResult result = curGameMode.CalcAttackResult(hitter, target);
		if (null == result)
		{
			return;
		}
		
		if(result.result == NewAttackResult.eResult.MISS)
		{
			ProcDodge(hitter, target);
		}
		else if(hitter.megaPunch)
		{
			ProcMegaPunchSuccess(hitter, target, result);
		}
		else
		{
			NewProcHit(hitter, target, result);
		}
		
		hitter.record.OnAttackResult(result);
		target.record.OnBeatResult(result);
	}
	
	/// <summary>
	/// Starting from 0, the first call gives 2; each later call adds one.
	/// </summary>
	protected void IncreaseComboCount()
	{
		if (_comboHitCount == 0)
		{
			_comboHitCount = 1;
		}

		_comboHitCount++;
	}
	
	/// <summary>
	/// A failed hit clears the chain. A new hitter starts at 1, and each hit flagged as a combo
	/// adds one. Three player hits with the last two flagged give 1, 2, 3, and the record and combo
	/// event see 2 and 3.
	/// </summary>
	protected void ProcComboHit(Athlete hitter, float hitTime, bool success, bool combo)
	{
		if (!success)
		{
			_lastHitter = null;
			_comboHitCount = 0;
			return;
		}

		if (_lastHitter != hitter)
			_comboHitCount = 1;

		if(combo)
		{
			_comboHitCount++;
			
			if (IsPlayer(hitter) && _maxComboHit < _comboHitCount)
				_maxComboHit = _comboHitCount;
			
			 
			hitter.record.OnCombo(_comboHitCount);
		
			if (IsPlayer(hitter))
				eventHandler.OnComboHit(_comboHitCount);
		}

		_lastHitter = hitter;
		_lastHitTime = hitTime;
	}
	
	/// <summary>
	/// The tutorial skips damage, combo and groggy. Jabs play hit sounds at half volume and other
	/// attacks at full. Any non-miss triggers hit stop. Hits and blocks play their reactions, a
	/// success may set the first hitter, and zero DP disables input and downs the target.
	/// </summary>
	public void NewProcHit(Athlete hitter, Athlete target, NewAttackResult result)
	{
		if (!CheckGameState(GameStateID.TUTORIAL))
		{
			if(result.attack.id == Athlete.NewActionID.JAB_L || result.attack.id == Athlete.NewActionID.JAB_R)
			{
				SoundManager.instance.HitSoundSet._Volume = 0.5f;
				SoundManager.instance.CountHitSoundSet._Volume = 0.5f;
			}
			else
			{
				SoundManager.instance.CountHitSoundSet._Volume = 1.0f;
				SoundManager.instance.HitSoundSet._Volume = 1.0f;			
			}

			ProcDamageTarget(target, result.damageDP, result.damageHP, result.damageType);
			ProcComboHit(hitter, hitter.GetHitTime(), result.success, result.combo);

			// groggy
			if (curGameMode.CheckGroggy(hitter, target))
			{
				target.Groggy(GameEventHandler.CalcGroggyTime(hitter, target));
			}
		}
		
		if (!result.miss && 0 < _HitStopTime)
		{
			hitter.PauseAnim(_HitStopTime);
		}
		
		if (result.hit)
		{
			// if dropped..
			if (target.CheckState(Athlete.StateID.WEEVING))
			{
				eventHandler.OnWeavingFail(hitter, target);
				
				target.record.OnWeavingFail();
			}

			if(!target.superArmor)
			{
				ProcGetHit(hitter, target);
			}
		}
		
		if (result.blocked)
		{
			target.PlayAnim("GuardHit");
		}

		// 1st처리..
		if(result.success)
		{
			ProcFirstHit(hitter, target);
			
			if(!result.hit)
			{
				target.Cry();
			}
		}
		
		curGameMode.OnHit(hitter, target, result);
		
		if (target.curDP == 0.0f)
		{
			InputManager.instance.inputEnabled = false;

			target.Down();
			return;
		}
			
	}
	
	/// <summary>
	/// The mega punch state gets the hitter and target before it is entered, and the launching blow
	/// counts as its first hit.
	/// </summary>
	public void ProcMegaPunchSuccess(Athlete hitter, Athlete target, NewAttackResult result)
	{
		megapunchState.hitter = hitter;
		megapunchState.target = target;
		eventHandler.OnMegaPunchSuccess(hitter, target);
		
		StateInput(GameStateID.MEGA_PUNCH);
		ProcMegaPunchHit(hitter, target);
	}
	
	/// <summary>
	/// Each call extends the combo. Once the hitter has no queued actions left, the finishing blow
	/// is dealt; otherwise the target reacts, observers are told, and the next queued action
	/// starts.
	/// </summary>
	public void ProcMegaPunchHit(Athlete hitter, Athlete target)
	{
		ProcComboHit(hitter, hitter.GetHitTime(), true, true);
		
		if (hitter.reservedActionCount == 0)
		{
			ProcMegaPunchFinish(hitter, target);
			return;
		}
		
		NewAttackResult result = new NewAttackResult();
		result.result = NewAttackResult.eResult.COUNTER;
		result.hit = true;
		result.hitter = hitter;
		result.target = target;
		result.attack = hitter.curAttack;
		
		{
			ProcGetHit(hitter, target);
		}
		eventHandler.OnMegaPunchHit(hitter, target, result);
		
		hitter.DoNextAction();
	}

	void ProcGetHit(Athlete hitter, Athlete target)
	{
		target.GetHit();
	}

	/// <summary>
	/// Only the first call after Reset records a hitter. In the tutorial the hitter is still
	/// recorded, but no event is sent.
	/// </summary>
	void ProcFirstHit(Athlete hitter, Athlete target)
	{
		// 첫공격 차지를 조사할 수는 없으나.. multiple일정도의 Animator 별 Overlap은 불가능하므로..이렇게 처리
		if (null != _firstHitter)
			return;

		_firstHitter = hitter;
		
		if (CheckGameState(GameStateID.TUTORIAL))
			return;

		 eventHandler.OnFirstHit(hitter);
	}
	
	/// <summary>
	/// Finishing damage comes from CalcMegaPunchDamage and counts as combo damage; dropping DP to
	/// zero marks a mega-punch down and downs the target.
	/// </summary>
	public void ProcMegaPunchFinish(Athlete hitter, Athlete target)
	{
		float damageDP = 0.0f;
		float damageHP = 0.0f;
		NewAttackResult result = new NewAttackResult();
		result.result = NewAttackResult.eResult.COUNTER;
		result.hit = true;
		result.hitter = hitter;
		result.target = target;
		result.attack = hitter.curAttack;
		
		GameEventHandler.CalcMegaPunchDamage(ref damageDP, ref damageHP, hitter, target);
		ProcDamageTarget(target, damageDP, damageHP, DamageType.COMBO_DAMAGE);
		eventHandler.OnMegaPunchHit(hitter, target, result);
		
		if (target.curDP == 0.0f)
		{
			_megaDown = true;
			target.Down();
		}
		else
		{
			target.GetHit();
		}
	}
}
