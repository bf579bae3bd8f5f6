using UnityEngine;
using System.Collections.Generic;
using Maldives.Security;

/// <summary>
/// One boxer. It keeps HP (long-term health) and DP (the knock-down gauge, never above HP; down at
/// 0), rage, stats, skills and its match record, and plays one action at a time through its own
/// state machine: each action is a state timed from its AttackAttribute or its clip, and further
/// commands wait in a queue of up to maxActionCount. GameMode.UpdateBoxers drives it every frame;
/// at a punch's hit moment it hands the punch to the game (GameMode.TryToHit), and the game answers
/// with GetHit, Down, Groggy and the other reactions.
/// </summary>
public class Athlete : MonoBehaviour
{
	/// <summary>
	/// Actions and commands. Those below NUM_ACTION are counted by MatchRecord; NUM marks "no
	/// action". The names of the punches, GUARD, WEAVING_L/R and MEGAPUNCH are the suffixes of the
	/// tutorial lessons that wait for them (TutorialStateMachine.eTutorialState).
	/// </summary>
	public enum NewActionID
	{
		IDLE,
		JAB_L,
		JAB_R,
		HOOK_L,
		HOOK_R,
		UPPER_L,
		UPPER_R,
		UPPERCUTADVANCE_L,
		UPPERCUTADVANCE_R,
		GUARD,
		WEAVING_L,
		WEAVING_R,
		MEGAPUNCH,
		DOWN,
		GROGGY,

		NUM_ACTION,

		DO_JAB_L,
		DO_JAB_R,
		DO_HOOK_L,
		DO_HOOK_R,
		DO_UPPERCUT_L,
		DO_UPPERCUT_R,

		NUM,
	}

	/// <summary>
	/// The old action ids of AttackStats and TrainingInfo.
	/// </summary>
	public enum ActionID
	{
		IDLE,
	}

	public enum ActionType
	{
		JAB,
		HOOK,
		UPPERCUT,
	}

	public enum SideType
	{
		LEFT,
		RIGHT,
	}

	/// <summary>
	/// The states of the boxer's state machine; a state's ID is its value.
	/// </summary>
	public enum StateID
	{
		IDLE,
		ATTACK,
		GUARD,
		HIT,
		DOWN,
		MEGAPUNCH,
		WEEVING,
	}

	public enum Type
	{
		PLAYER,
		ENEMY,
	}

	// Clips every boxer's Animation has, besides the punches' own.
	protected const string ANIM_IDLE = "Idle";
	protected const string ANIM_GUARD = "Guard";
	protected const string ANIM_WEAVING_L = "WeavingL";
	protected const string ANIM_WEAVING_R = "WeavingR";
	protected const string ANIM_HIT = "Hit";
	protected const string ANIM_GROGGY = "Groggy";
	protected const string ANIM_DOWN = "Down";
	protected const string ANIM_STANDUP = "StandUp";
	protected const string ANIM_CEREMONY = "Ceremony";
	protected const string ANIM_PROVOKE = "Provoke";
	protected const string EXPRESSION_CRY = "Cry";

	public Type _type;
	public Transform _dummyHead;	// the head: punches at this boxer land here
	public Animation _Face;			// facial expressions; none when null
	public float _RageTime = 10.0f;	// seconds a rage lasts, before rageTimeExtra

	protected Transform _TM;
	protected Animation _animation;
	protected RageEffect _rageEffect;
	protected GroggyEffect _groggyEffect;
	protected BruiseEffect _bruiseEffect;
	protected BoxerAI _ai;
	protected StateMachine _stateMachine = new StateMachine();
	protected MatchRecord _record = new MatchRecord();

	protected string _displayName = string.Empty;
	protected string _country = string.Empty;
	protected bool _activeLookAt;

	// stats
	protected StatUpgradeInfo _upgrades = new StatUpgradeInfo();
	protected AttackAIStats _aiStats;
	protected float _baseHP = 100.0f;
	protected float _leagueHPRate = 1.0f;
	protected int _condition = 100;
	protected ev_int _friendShipPower;

	// health
	protected float _orgHP;
	protected float _maxHP;
	protected float _curHP;
	protected float _curDP;
	protected float[] _damages = new float[(int)GameManager.DamageType.DAMAGE_TYPE_COUNT];
	protected bool _down;
	protected bool _countdown;
	protected int _downCount;
	protected bool _perfect = true;
	protected bool _groggy;
	protected float _groggyEndTime;

	// rage
	protected float _rageGauge;
	protected bool _isRage;
	protected bool _isRagable = true;
	protected float _rageTimeExtra;
	protected float _rageStartTime;

	// actions
	protected NewActionID _curAction = NewActionID.IDLE;
	protected AttackAttribute _curAttack;
	protected float _hitTime;
	protected bool _hitDone;
	protected bool _landed;
	protected int _maxActionCount = 1;
	protected List<NewActionID> _reserved = new List<NewActionID>();
	protected List<float> _reservedTimes = new List<float>();
	protected bool _forceAction;
	protected string _curAnim;
	protected float _curAnimSpeed = 1.0f;
	protected float _pauseEndTime;
	protected bool _paused;
	protected string _idleAnim = ANIM_IDLE;
	protected string _expression = string.Empty;
	protected float _expressionEndTime;

	// skills
	protected bool _feint;
	protected bool _fastBlocking;
	protected float[] _attackSpeeds = new float[] { 1.0f, 1.0f, 1.0f };
	protected List<NewActionID> _extraAttacks = new List<NewActionID>();
	protected List<float> _extraChances = new List<float>();
	protected SkillBase _updateSkill;
	protected SkillBase _megaPunchSkill;
	protected MegaPunchData _megaPunchData;
	protected int _megaPunchLevel;
	protected bool _megaPunch;

	void Awake()
	{
		_TM = transform;
		_animation = GetComponentInChildren<Animation>();
		_rageEffect = GetComponent<RageEffect>();
		_groggyEffect = GetComponent<GroggyEffect>();
		_bruiseEffect = GetComponent<BruiseEffect>();
		_ai = new BoxerAI(this);

		for (StateID id = StateID.IDLE; id <= StateID.WEEVING; ++id)
		{
			_stateMachine.AddState(new AthleteState((int)id, this));
		}
		EnterState(StateID.IDLE, NewActionID.IDLE, _idleAnim, float.MaxValue, 1.0f, false);

		if (null != _rageEffect)
			_rageEffect.InitEffect();

		_friendShipPower = SaveData.GetSavedFriendPower();
		UpdateHP();
	}

	//=============================================================================
	// Identity and scene
	//=============================================================================
	/// <summary>
	/// The name shown; a boxer given none (the player) shows its name.
	/// </summary>
	public string displayName { get { return string.IsNullOrEmpty(_displayName) ? name : _displayName; } set { _displayName = value; } }
	public string country { get { return _country; } set { _country = value; } }
	public GameObject gameObj { get { return gameObject; } }
	public Transform TM { get { return _TM; } }
	public Multiparts multiparts { get { return GetComponent<Multiparts>(); } }
	public bool activeLookAt { get { return _activeLookAt; } set { _activeLookAt = value; } }
	public StateMachine stateMachine { get { return _stateMachine; } }
	public MatchRecord record { get { return _record; } }

	/// <summary>
	/// Text id of a built-in boxer's display name, e.g. "Ghost Pirate" gives
	/// UIText_Enemy_GHOST_PIRATE.
	/// </summary>
	public static string EnemyNameToStringId(string boxerName)
	{
		return "UIText_Enemy_" + boxerName.ToUpper().Replace(' ', '_');
	}

	//=============================================================================
	// Health
	//=============================================================================
	public float curHP { get { return _curHP; } set { _curHP = value; } }
	public float curDP { get { return _curDP; } set { _curDP = value; } }
	/// <summary>
	/// The HP of the boxer's stats and league level.
	/// </summary>
	public float orgHP { get { return _orgHP; } }
	/// <summary>
	/// A new max HP (the graveyard's zombies) starts the boxer full.
	/// </summary>
	public float maxHP
	{
		get { return _maxHP; }
		set { _maxHP = _curHP = _curDP = value; }
	}
	public bool down { get { return _down; } }
	public int downCount { get { return _downCount; } }
	public bool groggy { get { return _groggy; } }
	/// <summary>
	/// No damage taken this match.
	/// </summary>
	public bool perfect { get { return _perfect; } }
	/// <summary>
	/// HP lost this match, by GameManager.DamageType.
	/// </summary>
	public float[] damages { get { return _damages; } }

	public float GetTotalDamagePoint()
	{
		float total = 0.0f;
		foreach (float damage in _damages)
			total += damage;
		return total;
	}

	public void ProcHitDamage(float dp, float hp, GameManager.DamageType type)
	{
		_curHP = Mathf.Max(0.0f, _curHP - hp);
		_curDP = Mathf.Clamp(_curDP - dp, 0.0f, _curHP);
		_damages[(int)type] += hp;
		if (0.0f < dp || 0.0f < hp)
			_perfect = false;
	}

	/// <summary>
	/// A knock-out: the HP left is lost.
	/// </summary>
	public void ProcDownDamage()
	{
		_damages[(int)GameManager.DamageType.DOWN_DAMAGE] += _curHP;
		_curHP = 0.0f;
	}

	/// <summary>
	/// The HP a count took, from the HP before it.
	/// </summary>
	public void ProcDownDamage(float startHP)
	{
		_damages[(int)GameManager.DamageType.DOWN_DAMAGE] += Mathf.Max(0.0f, startHP - _curHP);
	}

	//=============================================================================
	// Stats and skills
	//=============================================================================
	public StatUpgradeInfo upgrades { get { return _upgrades; } }
	public AttackAIStats aiStats { get { return _aiStats; } }

	/// <summary>
	/// Base HP and stats; a later SetStats(StatUpgradeInfo) replaces the stats.
	/// </summary>
	public void SetStats(CommonStats stats)
	{
		_baseHP = stats._HP;
		if (null != stats.upgrades)
			_upgrades = stats.upgrades.Clone();
		UpdateHP();
	}

	public void SetStats(StatUpgradeInfo stats)
	{
		_upgrades = stats.Clone();
		UpdateHP();
	}

	public void SetStats(AttackAIStats stats)
	{
		_aiStats = stats;
	}

	/// <summary>
	/// Scales HP by the league level's HP rate; null is no league.
	/// </summary>
	public void ApplyLeagueLevel(LeagueLevelData level)
	{
		_leagueHPRate = (null == level || null == level.handlers) ? 1.0f : level.handlers.HP;
		UpdateHP();
	}

	/// <summary>
	/// Condition 0..100; Exhaust shows it.
	/// </summary>
	public void SetCondition(int condition)
	{
		_condition = condition;
	}

	/// <summary>
	/// Takes the idle clip and the expression of the condition from Constants' exhaust steps.
	/// </summary>
	public void Exhaust()
	{
		_idleAnim = GetExhaustName(Constants.instance.exhaustAnimation, ANIM_IDLE);
		_expression = GetExhaustName(Constants.instance.exhaustExpression, string.Empty);
		PlayExpression(_expression);
		if (CheckState(StateID.IDLE))
			Relax(true);
	}

	protected string GetExhaustName(ExhaustStep[] steps, string normal)
	{
		string name = normal;
		int nearest = int.MaxValue;
		if (null == steps)
			return name;

		foreach (ExhaustStep step in steps)
		{
			if (_condition <= step.condition && step.condition < nearest)
			{
				nearest = step.condition;
				name = step.name;
			}
		}
		return name;
	}

	protected void UpdateHP()
	{
		_orgHP = _baseHP * _leagueHPRate;
		maxHP = _orgHP;
	}

	public void SetSkills(SkillData[] skills)
	{
		ResetSkills();
		SkillManager manager = GameManager.instance.skillManager;
		if (null == skills || null == manager)
			return;

		foreach (SkillData skill in skills)
		{
			manager.Apply(this, skill.id, skill.level);
		}
	}

	public void ResetSkills()
	{
		_feint = false;
		_fastBlocking = false;
		_rageTimeExtra = 0.0f;
		for (int i = 0; i < _attackSpeeds.Length; ++i)
			_attackSpeeds[i] = 1.0f;
		_extraAttacks.Clear();
		_extraChances.Clear();
		_updateSkill = null;
		unEquipMegaPunch();
	}

	/// <summary>
	/// Feinting: a weave can cut short a punch or another weave.
	/// </summary>
	public void EnableFeint(bool enable)
	{
		_feint = enable;
	}

	/// <summary>
	/// Fast blocking: a guard can cut short a punch or a weave.
	/// </summary>
	public void EnableFastBlocking(bool enable)
	{
		_fastBlocking = enable;
	}

	/// <summary>
	/// A skill that runs every frame (regeneration).
	/// </summary>
	public void EnableUpdateSkill(SkillAttribute skill, int level)
	{
		_updateSkill = SkillBase.Create(skill, this);
		if (null != _updateSkill)
			_updateSkill.SetLevel(level);
	}

	public void SetAttackSpeed(AttackAttribute.eCategory category, int level)
	{
		_attackSpeeds[(int)category] = GameEventHandler.CalcAttackSpeed(level);
	}

	/// <summary>
	/// A punch that may follow each punch the boxer throws, at the skill's chance (percent).
	/// </summary>
	public void AddExtraAttack(NewActionID action, int level, int chance)
	{
		_extraAttacks.Add(action);
		_extraChances.Add(GameEventHandler.CalcExtraAttackChance(chance, level));
	}

	/// <summary>
	/// Equips the mega punch of the skill, or none for null.
	/// </summary>
	public void SetMegaPunch(SkillAttribute skill, int level)
	{
		_megaPunchData = (null == skill) ? null : Constants.instance.GetMegaPunchData(skill.megapunchID);
		_megaPunchLevel = level;
		_megaPunchSkill = (null == skill) ? null : SkillBase.Create(skill, this);
		if (null != _megaPunchSkill)
			_megaPunchSkill.SetLevel(level);
	}

	public void unEquipMegaPunch()
	{
		SetMegaPunch(null, 0);
	}

	public MegaPunchData megaPunchData { get { return _megaPunchData; } }

	/// <summary>
	/// True while the punches of a mega punch play.
	/// </summary>
	public bool megaPunch { get { return _megaPunch; } set { _megaPunch = value; } }

	public bool superArmor { get { return null != _megaPunchSkill && _megaPunchSkill.enabled; } }

	/// <summary>
	/// A mega punch can be thrown: one is equipped and the boxer rages.
	/// </summary>
	public bool isMegaPunchActive { get { return null != _megaPunchData && _isRage && !_megaPunch; } }

	protected void UpdateSkills()
	{
		if (null != _updateSkill)
			_updateSkill.Update();
		if (null != _megaPunchSkill)
			_megaPunchSkill.Update();
	}

	//=============================================================================
	// Friend power (the player's): power received from friends, spent on stats for a match
	//=============================================================================
	public ev_int FriendShipPowerCount { get { return _friendShipPower; } }

	/// <summary>
	/// One more point of power, up to the limit; returns the new count.
	/// </summary>
	public int AddFriendShipPower()
	{
		_friendShipPower = Mathf.Min(_friendShipPower + 1, Constants.instance.FriendPowerLimit);
		SaveData.SaveCurrentFriendPower();
		return _friendShipPower;
	}

	/// <summary>
	/// Spends up to Constants._friendShipMaxPower power, at least _friendShipMinPower, on as many
	/// stat points given to random stats (within the stat limits) until the next match ends.
	/// Returns null when the power is short, else the power spent and the points gained.
	/// </summary>
	public string[] UseFriendShipPower()
	{
		Constants constants = Constants.instance;
		if (_friendShipPower < constants._friendShipMinPower)
			return null;

		int spend = Mathf.Min(_friendShipPower, constants._friendShipMaxPower);
		StatUpgradeInfo friend = SaveData.GetFriendPower();
		StatUpgradeInfo stats = _upgrades.Clone();
		int gained = 0;
		for (int i = 0; i < spend && stats.GetTotalPoint() < constants._statusTotalPointMax; ++i)
		{
			StatUpgradeInfo.Type type = (StatUpgradeInfo.Type)Random.Range(0, (int)StatUpgradeInfo.Type.TOTAL_COUNT);
			if (stats.GetValue(type) >= constants._statusPointMax)
				continue;
			stats.SetValue(type, stats.GetValue(type) + 1);
			friend.SetValue(type, friend.GetValue(type) + 1);
			++gained;
		}

		_friendShipPower = _friendShipPower - spend;
		SaveData.SaveCurrentFriendPower();
		SaveData.SetFriendPower(friend);
		ApplySavedStats();
		return new string[] { spend.ToString(), gained.ToString() };
	}

	/// <summary>
	/// The stats bought with friend power end with the match.
	/// </summary>
	public void ResetFriendShipPower()
	{
		if (0 == SaveData.GetFriendPower().GetTotalPoint())
			return;

		SaveData.SetFriendPower(StatUpgradeInfo.zero);
		ApplySavedStats();
	}

	/// <summary>
	/// The player's stats as GameManager sums them: level, training, friend power and worn items.
	/// </summary>
	protected void ApplySavedStats()
	{
		StatUpgradeInfo stats = SaveData.GetLevelStatus();
		stats.Add(SaveData.GetUpgrade());
		stats.Add(SaveData.GetFriendPower());
		ShopData.ApplyItemEffect(stats, SaveData.GetWearingItems());
		SetStats(stats);
	}

	//=============================================================================
	// Rage: a full gauge starts it; it drains over its time in the fight
	//=============================================================================
	public float rageGauge
	{
		get { return _rageGauge; }
		set
		{
			_rageGauge = Mathf.Clamp01(value);
			if (!_isRage && _isRagable && 1.0f <= _rageGauge)
				StartRage();
			if (null != GUIEventHandler.instance)
				GUIEventHandler.instance.UpdateRageGauge(this);
		}
	}

	public bool isRage { get { return _isRage; } set { _isRage = value; } }

	/// <summary>
	/// False once a mega punch has used the rage up.
	/// </summary>
	public bool isRagable { get { return _isRagable; } }

	public float rageTimeExtra { get { return _rageTimeExtra; } set { _rageTimeExtra = value; } }

	public void ConsumeRage(float elapsedMatchTime)
	{
		if (!_isRage)
			return;

		float left = 1.0f - (elapsedMatchTime - _rageStartTime) / (_RageTime + _rageTimeExtra);
		if (0.0f >= left)
		{
			EndRage();
			return;
		}
		_rageGauge = left;
		if (null != GUIEventHandler.instance)
			GUIEventHandler.instance.UpdateRageGauge(this);
	}

	/// <summary>
	/// Rage can start again (also a rage going on, at the next full gauge).
	/// </summary>
	public void ReactivateRage()
	{
		_isRagable = true;
		_isRage = false;
	}

	public void RageEffectStop()
	{
		if (null != _rageEffect)
			_rageEffect.rageEffectStop();
	}

	public void RageEffectResume()
	{
		if (null != _rageEffect)
			_rageEffect.rageEffectResume();
	}

	protected void StartRage()
	{
		_isRage = true;
		_rageStartTime = GameManager.instance.elapsedMatchTime;
		if (null != _rageEffect)
			_rageEffect.OnRageStart(this);
		if (null != GUIEventHandler.instance)
			GUIEventHandler.instance.UpdateRage(this);
		GameManager.instance.OnRage(this);
	}

	protected void EndRage()
	{
		_isRage = false;
		_rageGauge = 0.0f;
		if (null != _rageEffect)
			_rageEffect.OnRageEnd(this);
		if (null != GUIEventHandler.instance)
		{
			GUIEventHandler.instance.UpdateRageGauge(this);
			GUIEventHandler.instance.UpdateRage(this);
		}
	}

	//=============================================================================
	// Commands and the action queue
	//=============================================================================
	public NewActionID curAction { get { return _curAction; } }
	public AttackAttribute curAttack { get { return _curAttack; } }

	/// <summary>
	/// Power level of the punch thrown: a mega punch's skill level, 1 in rage, else 0.
	/// </summary>
	public int curAttackLevel { get { return _megaPunch ? _megaPunchLevel : (_isRage ? 1 : 0); } }

	public int maxActionCount { get { return _maxActionCount; } set { _maxActionCount = value; } }
	public int reservedActionCount { get { return _reserved.Count; } }

	/// <summary>
	/// A command: done now when the boxer is free for it, else queued behind the punch, weave or
	/// hit going on. Ignored while down or in a mega punch.
	/// </summary>
	public void DoAction(NewActionID action)
	{
		if (_forceAction || CanStart(action))
		{
			Act(action, true);
			return;
		}

		if (CheckState(StateID.ATTACK) || CheckState(StateID.WEEVING) || CheckState(StateID.HIT))
			ReserveAction(action);
	}

	/// <summary>
	/// Throws the punch at once, whatever the boxer is doing, unless it is down.
	/// </summary>
	public void Attack(NewActionID action)
	{
		AttackAttribute attack = Constants.GetAttackAttribute(action);
		if (null == attack || _down)
			return;

		StartAttack(attack, true);
	}

	public void Guard()
	{
		DoAction(NewActionID.GUARD);
	}

	public void Weaving(bool left)
	{
		DoAction(left ? NewActionID.WEAVING_L : NewActionID.WEAVING_R);
	}

	/// <summary>
	/// Uses the rage up on the equipped mega punch: its punches are queued and thrown one after
	/// another; the first has to land, and each landed one throws the next at once.
	/// </summary>
	public void MegaPunch()
	{
		if (!isMegaPunchActive || _down)
			return;

		EndRage();
		_isRagable = false;
		if (null != GUIEventHandler.instance)
			GUIEventHandler.instance.ShowRageGauge(this, false);

		ResetReservedActions();
		_megaPunch = true;
		foreach (NewActionID command in _megaPunchData.commands)
		{
			_reserved.Add(command);
			_reservedTimes.Add(0.0f);
		}

		if (null != _megaPunchSkill)
			_megaPunchSkill.Activate(true);

		DoNextAction();
	}

	/// <summary>
	/// Queues an action for when the current one ends; a full queue drops it.
	/// </summary>
	public void ReserveAction(NewActionID action)
	{
		ReserveAction(action, 0.0f);
	}

	/// <summary>
	/// Queues an action for when the current one ends and the time (Time.time) has come.
	/// </summary>
	public void ReserveAction(NewActionID action, float time)
	{
		if (_reserved.Count >= _maxActionCount)
			return;

		_reserved.Add(action);
		_reservedTimes.Add(time);
	}

	public void DoNextAction()
	{
		if (0 == _reserved.Count)
			return;

		NewActionID action = _reserved[0];
		_reserved.RemoveAt(0);
		_reservedTimes.RemoveAt(0);
		Act(action, false);
	}

	/// <summary>
	/// Drops the queue, and with it the rest of a mega punch.
	/// </summary>
	public void ResetReservedActions()
	{
		_reserved.Clear();
		_reservedTimes.Clear();
		_megaPunch = false;
	}

	/// <summary>
	/// Forced: commands and timed queued actions cut short whatever the boxer does (shop previews).
	/// </summary>
	public void EnableForceAction(bool enable)
	{
		_forceAction = enable;
	}

	protected bool isFree
	{
		get { return CheckState(StateID.IDLE) || CheckState(StateID.GUARD) || isFinished; }
	}

	/// <summary>
	/// The current action ended before this frame. It is left a frame after its end, so that
	/// whoever checks AthleteState.IsFinished in the frame it ends sees it.
	/// </summary>
	protected bool isFinished
	{
		get { return curState.endTime + Time.deltaTime <= Time.time; }
	}

	/// <summary>
	/// A queued action starts once the boxer is free and its time has come; forced, a timed one
	/// starts at its time whatever the boxer does.
	/// </summary>
	protected bool IsDue(float time)
	{
		if (Time.time < time)
			return false;
		return isFree || (_forceAction && 0.0f < time);
	}

	protected bool CanStart(NewActionID action)
	{
		if (isFree)
			return true;
		if (!CheckState(StateID.ATTACK) && !CheckState(StateID.WEEVING))
			return false;
		if (NewActionID.GUARD == action)
			return _fastBlocking;
		if (NewActionID.WEAVING_L == action || NewActionID.WEAVING_R == action)
			return _feint;
		return false;
	}

	protected void Act(NewActionID action, bool command)
	{
		switch (action)
		{
		case NewActionID.IDLE:
			Relax();
			break;
		case NewActionID.GUARD:
			EnterState(StateID.GUARD, action, ANIM_GUARD, float.MaxValue, 1.0f, true);
			break;
		case NewActionID.WEAVING_L:
		case NewActionID.WEAVING_R:
			string anim = (NewActionID.WEAVING_L == action) ? ANIM_WEAVING_L : ANIM_WEAVING_R;
			EnterState(StateID.WEEVING, action, anim, GetClipLength(anim), 1.0f, true);
			break;
		case NewActionID.MEGAPUNCH:
			MegaPunch();
			break;
		default:
			AttackAttribute attack = Constants.GetAttackAttribute(action);
			if (null != attack)
				StartAttack(attack, command);
			break;
		}
	}

	/// <summary>
	/// A punch is timed from its attribute at the speed of its category; a thrown punch (not one
	/// from the queue) may bring an extra one.
	/// </summary>
	protected void StartAttack(AttackAttribute attack, bool rollExtra)
	{
		float speed = _attackSpeeds[(int)attack.category];
		float length = (0.0f < attack.length) ? attack.length : GetClipLength(attack.animName);
		EnterState(_megaPunch ? StateID.MEGAPUNCH : StateID.ATTACK, attack.id, attack.animName, length / speed, speed, true);
		_curAttack = attack;
		_hitTime = Time.time + attack.hitTime / speed;
		_hitDone = false;
		_record.OnAttack(attack);

		if (rollExtra && !_megaPunch)
		{
			for (int i = 0; i < _extraAttacks.Count; ++i)
			{
				if (Random.Range(0.0f, 100.0f) < _extraChances[i])
				{
					ReserveAction(_extraAttacks[i]);
					break;
				}
			}
		}

		GameManager.instance.curGameMode.OnAttackBegin(this);
	}

	//=============================================================================
	// State
	//=============================================================================
	protected AthleteState curState { get { return _stateMachine.CurState as AthleteState; } }

	public bool CheckState(StateID id)
	{
		return null != curState && curState.ID == (int)id;
	}

	/// <summary>
	/// Seconds left of the current action; none for a held one (idle, guard, lying down).
	/// </summary>
	public float GetLeftTime()
	{
		return (float.MaxValue == curState.endTime) ? 0.0f : curState.leftTime;
	}

	/// <summary>
	/// Time (Time.time) of the current punch's hit moment.
	/// </summary>
	public float GetHitTime()
	{
		return _hitTime;
	}

	/// <summary>
	/// Time of the next thing the boxer's state does: the hit moment, else the action's end.
	/// </summary>
	public float GetStateEventTime()
	{
		if (!_hitDone && (CheckState(StateID.ATTACK) || CheckState(StateID.MEGAPUNCH)))
			return _hitTime;
		return curState.endTime;
	}

	protected void EnterState(StateID id, NewActionID action, string anim, float length, float speed, bool crossFade)
	{
		bool attacking = CheckState(StateID.ATTACK) || CheckState(StateID.MEGAPUNCH);

		_stateMachine.ChangeState(_stateMachine.GetState((int)id));
		curState.endTime = (float.MaxValue == length) ? float.MaxValue : Time.time + length;
		_curAction = action;
		_curAttack = null;
		_paused = false;
		PlayClip(anim, speed, crossFade);

		if (attacking)
			GameManager.instance.OnLeaveAttackState(this);
	}

	/// <summary>
	/// Every frame: the skills, the hit moment of a punch, the end of the action and the queue.
	/// </summary>
	public void UpdateState()
	{
		UpdateSkills();

		if (_paused && Time.time >= _pauseEndTime)
		{
			_paused = false;
			SetClipSpeed(_curAnimSpeed);
		}
		if (_groggy && Time.time >= _groggyEndTime)
			_groggy = false;
		if (0.0f < _expressionEndTime && Time.time >= _expressionEndTime)
		{
			_expressionEndTime = 0.0f;
			PlayExpression(_expression);
		}

		bool attacking = CheckState(StateID.ATTACK) || CheckState(StateID.MEGAPUNCH);
		if (attacking && !_hitDone && Time.time >= _hitTime)
		{
			OnHitMoment();
			return;
		}

		if (CheckState(StateID.DOWN))
		{
			UpdateDown();
			return;
		}

		bool finished = isFinished;
		if (finished && attacking)
		{
			GameManager.instance.OnAttackEnd(this);
			if (0 == _reserved.Count)
				_megaPunch = false;
		}

		if (0 < _reserved.Count && IsDue(_reservedTimes[0]))
		{
			DoNextAction();
			return;
		}

		if (finished)
			Relax();
	}

	/// <summary>
	/// The punch meets the target. A mega punch whose first punch missed ends.
	/// </summary>
	protected void OnHitMoment()
	{
		_hitDone = true;
		_landed = false;

		Athlete target = GameManager.instance.GetOpponent(this);
		bool guarding = target.CheckState(StateID.GUARD);

		GameManager.instance.curGameMode.TryToHit(this);

		if (_megaPunch && !_landed && !target._down)
			ResetReservedActions();

		if (_landed)
			_ai.OnHit();
		else
			_ai.OnHitFail();
		if (guarding && !target._down)
			target._ai.OnGurad();
	}

	/// <summary>
	/// A downed boxer asks for the count once the fall has played; after Recover it stands up.
	/// </summary>
	protected void UpdateDown()
	{
		if (!isFinished)
			return;

		if (_countdown)
		{
			_countdown = false;
			curState.endTime = float.MaxValue;
			GameManager.instance.TryToCountdown(this);
		}
		else if (!_down)
		{
			Relax();
		}
	}

	//=============================================================================
	// Reactions
	//=============================================================================
	public void GetHit()
	{
		if (_down)
			return;

		ResetReservedActions();
		if (_groggy)
			EnterState(StateID.HIT, NewActionID.GROGGY, ANIM_GROGGY, _groggyEndTime - Time.time, 1.0f, false);
		else
			EnterState(StateID.HIT, NewActionID.IDLE, ANIM_HIT, GetClipLength(ANIM_HIT), 1.0f, false);

		GameManager.instance.GetOpponent(this)._landed = true;
		_ai.OnGetHit();
	}

	/// <summary>
	/// Dazed for the time: no actions until it passes.
	/// </summary>
	public void Groggy(float time)
	{
		if (_down)
			return;

		_groggy = true;
		_groggyEndTime = Time.time + time;
		_record.OnGroggy();
		if (null != _groggyEffect)
			_groggyEffect.Show(true);

		ResetReservedActions();
		EnterState(StateID.HIT, NewActionID.GROGGY, ANIM_GROGGY, time, 1.0f, false);
	}

	/// <summary>
	/// Knocked down (DP 0): falls as the opponent's punch says, then asks for the count.
	/// </summary>
	public void Down()
	{
		if (_down)
			return;

		_down = true;
		_countdown = true;
		_groggy = false;
		++_downCount;
		ResetReservedActions();

		string anim = GameManager.instance.curGameMode.GetDownAnimName(GameManager.instance.GetOpponent(this));
		if (string.IsNullOrEmpty(anim))
			anim = ANIM_DOWN;
		EnterState(StateID.DOWN, NewActionID.DOWN, anim, GetClipLength(anim), 1.0f, false);

		_record.OnDown();
		if (null != _updateSkill)
			_updateSkill.OnDown();
		if (null != _megaPunchSkill)
			_megaPunchSkill.OnDown();

		GameManager.instance.OnDown(this);
	}

	/// <summary>
	/// Stands up from a knock-down.
	/// </summary>
	public void Recover()
	{
		_down = false;
		_countdown = false;
		EnterState(StateID.DOWN, NewActionID.DOWN, ANIM_STANDUP, GetClipLength(ANIM_STANDUP), 1.0f, false);
	}

	public void Bruise()
	{
		if (null != _bruiseEffect)
			_bruiseEffect.Bruise();
	}

	/// <summary>
	/// A pained face for a while, over whatever the boxer does.
	/// </summary>
	public void Cry()
	{
		PlayExpression(EXPRESSION_CRY);
		_expressionEndTime = Time.time + Constants.instance.expressionTime;
	}

	/// <summary>
	/// This boxer dodged a punch.
	/// </summary>
	public void OnDodge()
	{
		_ai.OnDodge();
	}

	/// <summary>
	/// This boxer starts a punch.
	/// </summary>
	public void OnAttack()
	{
		_ai.OnAttack();
	}

	/// <summary>
	/// The opponent starts a punch at this boxer.
	/// </summary>
	public void OnTargetAttack()
	{
		_ai.OnTargetAttack();
	}

	//=============================================================================
	// Life-cycle and presentation
	//=============================================================================
	/// <summary>
	/// Fresh for a match: full health, no rage, no record.
	/// </summary>
	public void Reset()
	{
		_maxHP = _curHP = _curDP = _orgHP;
		for (int i = 0; i < _damages.Length; ++i)
			_damages[i] = 0.0f;
		_down = false;
		_countdown = false;
		_downCount = 0;
		_perfect = true;
		_groggy = false;
		_rageGauge = 0.0f;
		_isRage = false;
		_isRagable = true;
		ResetReservedActions();
		_record.Reset();

		if (superArmor)
			_megaPunchSkill.Activate(false);
		if (null != _rageEffect)
			_rageEffect.InitEffect();
		if (null != _groggyEffect)
			_groggyEffect.Show(false);
		if (null != _bruiseEffect)
			_bruiseEffect.Reset();
	}

	public void Show(bool show)
	{
		gameObject.SetActiveRecursively(show);
		if (!show)
			return;

		if (null != _groggyEffect)
			_groggyEffect.Show(_groggy);
		if (null != _bruiseEffect)
			_bruiseEffect.Reset();
	}

	public void Relax()
	{
		Relax(false);
	}

	/// <summary>
	/// Back to idle from anything, standing up if down; immediately skips the blend.
	/// </summary>
	public void Relax(bool immediately)
	{
		_down = false;
		_countdown = false;
		_groggy = false;
		EnterState(StateID.IDLE, NewActionID.IDLE, _idleAnim, float.MaxValue, 1.0f, !immediately);
	}

	public void Ceremony()
	{
		PlayAction(ANIM_CEREMONY);
	}

	public void Provoke()
	{
		PlayAction(ANIM_PROVOKE);
	}

	/// <summary>
	/// A clip of its own (win pose, provoke) played as idle, then back to idle.
	/// </summary>
	protected void PlayAction(string anim)
	{
		ResetReservedActions();
		EnterState(StateID.IDLE, NewActionID.IDLE, anim, GetClipLength(anim), 1.0f, true);
	}

	/// <summary>
	/// Plays a clip over the current action without changing it.
	/// </summary>
	public void PlayAnim(string anim)
	{
		PlayClip(anim, 1.0f, false);
	}

	/// <summary>
	/// Holds the clip still for the time (hit stop); the action ends that much later.
	/// </summary>
	public void PauseAnim(float time)
	{
		_paused = true;
		_pauseEndTime = Time.time + time;
		if (float.MaxValue != curState.endTime)
			curState.endTime += time;
		SetClipSpeed(0.0f);
	}

	public void LookAt(Vector3 position)
	{
		position.y = _TM.position.y;
		_TM.LookAt(position);
	}

	/// <summary>
	/// Where this boxer's punches land: the opponent's head.
	/// </summary>
	public Transform GetHitTargetTransform()
	{
		Athlete target = GameManager.instance.GetOpponent(this);
		return (null != target._dummyHead) ? target._dummyHead : target.TM;
	}

	/// <summary>
	/// After a change of clothes (ShopData.DressUp): old bruises go.
	/// </summary>
	public void OnDressUp()
	{
		if (null != _bruiseEffect)
			_bruiseEffect.Reset();
	}

	protected void PlayClip(string anim, float speed, bool crossFade)
	{
		_curAnim = anim;
		_curAnimSpeed = speed;
		if (null == _animation || string.IsNullOrEmpty(anim))
			return;

		SetClipSpeed(speed);
		if (crossFade)
			_animation.CrossFade(anim);
		else
			_animation.Play(anim);
	}

	protected void SetClipSpeed(float speed)
	{
		AnimationState clip = (null == _animation || string.IsNullOrEmpty(_curAnim)) ? null : _animation[_curAnim];
		if (null != clip)
			clip.speed = speed;
	}

	protected float GetClipLength(string anim)
	{
		AnimationState clip = (null == _animation || string.IsNullOrEmpty(anim)) ? null : _animation[anim];
		return (null == clip) ? 0.0f : clip.length;
	}

	protected void PlayExpression(string expression)
	{
		if (null != _Face && !string.IsNullOrEmpty(expression))
			_Face.Play(expression);
	}

	//=============================================================================
	// AI
	//=============================================================================
	/// <summary>
	/// Turns the enemy's AI on against the opponent (Constants._enableAI can keep it off).
	/// </summary>
	public void EnableAI(bool enable)
	{
		_ai.enemy = GameManager.instance.GetOpponent(this);
		_ai.enabled = enable && Constants.instance._enableAI;
	}

	public void UpdateAI()
	{
		_ai.Update();
	}

	/// <summary>
	/// The enemy's fighting from its AttackAIStats. While free it decides every aiUpdateTime
	/// seconds, rolling 0..99 against the attack, defend and idle ranges of the table that fits
	/// what happened last (default, guarding, failed punch); it answers an opponent's punch
	/// (_GetHit), its own landed punch (_AttackSuccess) and dodge (_WeevingSuccess) at once.
	/// </summary>
	protected class BoxerAI : AI
	{
		protected AIStatsDefault _next;

		public BoxerAI(Athlete boxer)
		{
			_athlete = boxer;
		}

		protected AttackAIStats stats { get { return _athlete.aiStats; } }

		protected bool active { get { return enabled && null != stats && !_athlete._down && !_athlete._megaPunch; } }

		public override void Update()
		{
			if (!active || !_athlete.isFree || Time.time < _UpdateTime)
				return;

			AIStatsDefault table = _next;
			if (null == table)
				table = _athlete.CheckState(StateID.GUARD) ? stats._Guard : stats._Default;
			_next = null;
			Decide(table);
		}

		public override void OnTargetAttack()
		{
			if (active && _athlete.isFree)
				Decide(stats._GetHit);
		}

		public override void OnHit()
		{
			if (!active)
				return;

			int roll = Random.Range(0, 100);
			if (stats._AttackSuccess._Attack.Contains(roll))
				_athlete.ReserveAction(GetPunch());
			else if (stats._AttackSuccess._Combo.Contains(roll))
				_athlete.ReserveAction(GetOtherHand(_athlete.curAction));
		}

		public void OnHitFail()
		{
			if (active)
				_next = stats._HitFail;
		}

		public override void OnGurad()
		{
			if (active)
				_next = stats._Guard;
		}

		public override void OnGetHit()
		{
			_next = null;
		}

		public override void OnDodge()
		{
			if (!active)
				return;

			int roll = Random.Range(0, 100);
			if (stats._WeevingSuccess._Attack.Contains(roll))
				_athlete.DoAction(GetPunch());
			else if (stats._WeevingSuccess._Special.Contains(roll))
				_athlete.DoAction(_athlete.isMegaPunchActive ? NewActionID.MEGAPUNCH : GetPunch());
		}

		protected void Decide(AIStatsDefault table)
		{
			_UpdateTime = Time.time + stats.aiUpdateTime;
			if (null == table)
				return;

			int roll = Random.Range(0, 100);
			if (table._Attack.Contains(roll))
				_athlete.DoAction(GetPunch());
			else if (table._Defend.Contains(roll))
				Defend();
			else if (table._Idle.Contains(roll))
				Rest();
		}

		/// <summary>
		/// Guards for a guard time, or weaves after a weaving time to the side that dodges the
		/// opponent's punch.
		/// </summary>
		protected void Defend()
		{
			int roll = Random.Range(0, 100);
			if (stats.defendPreference.guard.Contains(roll))
			{
				_athlete.Guard();
				_athlete.ReserveAction(NewActionID.IDLE, Time.time + GetTime(stats.guardTimeRange));
			}
			else if (stats.defendPreference.weeving.Contains(roll))
			{
				AttackAttribute attack = (null == _enemy) ? null : _enemy.curAttack;
				bool left = (null != attack) ? attack.IsMiss(NewActionID.WEAVING_L) : (Random.value < 0.5f);
				_athlete.ReserveAction(left ? NewActionID.WEAVING_L : NewActionID.WEAVING_R, Time.time + GetTime(stats.weavingTimeRange));
			}
		}

		protected void Rest()
		{
			_athlete.Relax();
			_UpdateTime = Time.time + GetTime(stats.idleTimeRange);
		}

		/// <summary>
		/// A punch by the attack preferences (relative weights), from either hand.
		/// </summary>
		protected NewActionID GetPunch()
		{
			AttackPreference preference = stats.attackPreference;
			int roll = Random.Range(0, Mathf.Max(1, preference._Jab + preference._Hook + preference._Uppercut));
			bool left = Random.value < 0.5f;
			if (roll < preference._Jab)
				return left ? NewActionID.JAB_L : NewActionID.JAB_R;
			if (roll < preference._Jab + preference._Hook)
				return left ? NewActionID.HOOK_L : NewActionID.HOOK_R;
			return left ? NewActionID.UPPER_L : NewActionID.UPPER_R;
		}

		/// <summary>
		/// The same punch from the other hand (a combo).
		/// </summary>
		protected NewActionID GetOtherHand(NewActionID punch)
		{
			switch (punch)
			{
			case NewActionID.JAB_L:		return NewActionID.JAB_R;
			case NewActionID.JAB_R:		return NewActionID.JAB_L;
			case NewActionID.HOOK_L:	return NewActionID.HOOK_R;
			case NewActionID.HOOK_R:	return NewActionID.HOOK_L;
			case NewActionID.UPPER_L:	return NewActionID.UPPER_R;
			case NewActionID.UPPER_R:	return NewActionID.UPPER_L;
			}
			return GetPunch();
		}

		protected static float GetTime(TimeRange range)
		{
			return (null == range) ? 0.0f : Random.Range(range.Begin, range.End);
		}
	}
}
