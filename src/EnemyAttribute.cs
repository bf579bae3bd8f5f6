/*
 * Defines the serialized records and runtime helpers of a boxing match: opponent records with
 * stats, skills and unlock rules; per-match tallies of thrown and received attacks that feed saved
 * totals and best success rates; two timed skills built by a factory and ticked against the game
 * clocks; five-value upgrade bundles stored as int arrays in player prefs; attack timing and hit
 * rules; and a crowd of bobbing spectators with camera flashes. MatchRecord is meant to be Reset,
 * fed through its On... callbacks during a fight, then read or saved. A skill comes from
 * SkillBase.Create, gets SetLevel, then Update each frame. AudienceManager registers itself in
 * Awake and builds the crowd in Start.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
////////////////////////////////////////////////////////////////////////////////
//
// Boxer Enemy Data Base Class Section
//
////////////////////////////////////////////////////////////////////////////////

[System.Serializable]
public class CommonStats {
	/// <summary>
	/// Exposed read-only through upgrades; serialized together with the two float stats below.
	/// </summary>
	public StatUpgradeInfo _Upgrades;

	/// <summary>
	/// Both start at 100 until serialized data replaces them.
	/// </summary>
	public float _HP = 100.0f;
	public float _Stamina = 100.0f;

	//=============================================================================
	// Constructor
	//=============================================================================
	public CommonStats() { }

	public StatUpgradeInfo upgrades
    {
		get { return _Upgrades; }
	}
}

/// <summary>
/// Serializable opponent record; every field is public for the serializer and mirrored by a
/// read-only property below, except _rankingFactor, which has none.
/// </summary>
[System.Serializable]
public class EnemyAttribute {
	public string _Name;
	public int _RankingPoint;
	public string _Country;
	public bool _Hide;
	public bool _Retire;
	public int []_Items;
	public int _rankingFactor;
	public CommonStats _Common;
	public AttackAIStats _AI;
	public BoxerUnlockCondition _UnlockCondition;
	public SkillData[] _Skills;

	//=============================================================================
	// Constructor
	//=============================================================================
	public EnemyAttribute() { }
	
	/// <summary>
	/// The array properties hand out the stored arrays themselves, so writing to their elements
	/// changes this record.
	/// </summary>
	public string name { get { return _Name; } }
	public int rankingPoint { get { return _RankingPoint; } }
	public bool hide { get { return _Hide; } }
	public bool retired { get { return _Retire; } }
	public string country { get { return _Country; } }
	public int []items { get { return _Items; } }
	public CommonStats commonStats { get { return _Common; } }
	public AttackAIStats aiStats { get { return _AI; } }
	public SkillData[] skills { get { return _Skills; } }
	public BoxerUnlockCondition unlockCondition { get { return _UnlockCondition; } }
}

/// <summary>
/// Adds hit animations, damage and critical settings to the hit frames and action lists inherited
/// from AttackStats.
/// </summary>
[System.Serializable]
public class FoulAttribute : AttackStats {
	public string _AnimOnHit;
	public string _AnimGetHit;
	public float  _Damage;
	public float  _CriticalChance;
	public float  _CriticalPower;
	public bool   _GroggyOnHit;

	public FoulAttribute() : base() { }
}


public class MatchRecord
{
	/// <summary>
	/// Table sizes come from the NUM_ sentinel values of each enum, so every enum value placed
	/// before its sentinel gets a slot; all tables are indexed by casting the enum to int.
	/// </summary>
	private static readonly int NUM_ATTACK_TYPE = (int)AttackAttribute.eCategory.NUM_CATEGORY;
	private static readonly int NUM_ATTACK_RESULT_TYPE = (int)NewAttackResult.eResult.NUM_RESULT;
	private static readonly int NUM_ACTION_TYPE = (int)Athlete.NewActionID.NUM_ACTION;

	protected NewAttackResult _finish;
	protected int _combo;
	protected int _weavingFailCount;
	/// <summary>
	/// _hits[category, result] counts outcomes of this side's attacks, _attacks counts attacks
	/// thrown per category, _beatend counts results reported through OnBeatResult, which the
	/// weaving and guard totals read as blows received, and _actions counts actions such as down
	/// and groggy.
	/// </summary>
	protected int[,] _hits = new int[NUM_ATTACK_TYPE,NUM_ATTACK_RESULT_TYPE];
	protected int[] _attacks = new int[NUM_ATTACK_TYPE];
	protected int[] _beatend = new int[NUM_ATTACK_RESULT_TYPE];
	protected int[] _actions = new int[NUM_ACTION_TYPE];

	public int down { get { return _actions[(int)Athlete.NewActionID.DOWN]; } }
	public int groggy { get { return _actions[(int)Athlete.NewActionID.GROGGY]; } }
	public int combo { get { return _combo; } }
	public NewAttackResult finish { get { return _finish; } }
	
	/// <summary>
	/// Landed punches are the HIT plus DAMAGE2 cells of JAB, UPPERCUT and HOOK only; any other
	/// category is left out.
	/// </summary>
	public int calcTotalSuccessAttackCount
    {
		get {
			return GetHitCount(AttackAttribute.eCategory.JAB)
				+ GetHitCount(AttackAttribute.eCategory.UPPERCUT)
				+ GetHitCount(AttackAttribute.eCategory.HOOK);
		}
	}
	
	/// <summary>
	/// Total attempts are guarded and missed attacks of every category, plus counters taken from
	/// _beatend, plus landed punches. Example: 3 landed jabs, 2 guarded, 1 missed and 1 counter
	/// give 2 + 1 + 1 + 3 = 7.
	/// </summary>
	public int calcTotalAttackCount
    {
		get {
			int count = 0;
			for ( int i = 0; i < NUM_ATTACK_TYPE; i++ ) {
				count += _hits[i,(int)NewAttackResult.eResult.GUARD] + _hits[i,(int)NewAttackResult.eResult.MISS];
			}
			count += _beatend[(int)NewAttackResult.eResult.COUNTER];
			count += calcTotalSuccessAttackCount;
			return count;
		}
	}
	
	/// <summary>
	/// A received attack that missed counts as a successful weave; failed weaves come only from
	/// OnWeavingFail.
	/// </summary>
	public int calcTotalSuccessWeavingCount { get { return _beatend[(int)NewAttackResult.eResult.MISS]; } }
	public int calcTotalWeavingCount { get { return calcTotalSuccessWeavingCount + _weavingFailCount; } }
	
	/// <summary>
	/// Each received HIT or DAMAGE2 counts as a failed guard. Example: 4 guards, 2 hits and 1
	/// DAMAGE2 give 7 attempts, a 4/7 ≈ 57.1% rate.
	/// </summary>
	public int calcTotalGuardCount { get {
		return calcTotalSuccessGuardCount
			+ (_beatend[(int)NewAttackResult.eResult.HIT] + _beatend[(int)NewAttackResult.eResult.DAMAGE2]);
	} }
	public int calcTotalSuccessGuardCount { get { return _beatend[(int)NewAttackResult.eResult.GUARD]; } }

	/// <summary>
	/// Zeroes every table and counter and clears the finishing blow so one instance can be reused
	/// across matches; new arrays already start at zero.
	/// </summary>
	public void Reset()
    {
		for ( int atk = 0; atk < NUM_ATTACK_TYPE; atk++ )
        {
			for ( int result = 0; result < NUM_ATTACK_RESULT_TYPE; result++ ) {
				_hits[atk,result] = 0;
			}
			_attacks[atk] = 0;
		}
		
		for ( int i = 0; i < NUM_ACTION_TYPE; i++ ) {
			_actions[i] = 0;
		}
		
		for ( int result = 0; result < NUM_ATTACK_RESULT_TYPE; result++ ) {
			_beatend[result] = 0;
		}
		
		_combo = 0;
		_finish = null;
		_weavingFailCount = 0;
	}

	/// <summary>
	/// A null attack is ignored; the category is used as an index without a range test.
	/// </summary>
	public void OnAttack(AttackAttribute attack)
    {
		if ( attack == null ) { return; }
		
		int i = (int)attack.category;
		_attacks[i]++;
	}
	
	protected void IncreaseActionCount(Athlete.NewActionID action) {
		_actions[(int)action]++;
	}

	/// <summary>
	/// Results at or past NUM_RESULT are dropped.
	/// </summary>
	public void OnBeatResult(NewAttackResult result)
    {
		int rst = (int)result.result;
		
		if ( rst >= NUM_ATTACK_RESULT_TYPE ) { return; }
		
		_beatend[rst]++;
	}
	
	/// <summary>
	/// Both indices are range-tested before counting. When the target is down after this blow it
	/// becomes the finishing result, and a later knockdown blow replaces it.
	/// </summary>
	public void OnAttackResult(NewAttackResult result)
    {
		int atk = (int)result.attack.category;
		int rst = (int)result.result;
		
		if ( atk < 0 || rst < 0 || atk >= NUM_ATTACK_TYPE || rst >= NUM_ATTACK_RESULT_TYPE ) { return; }
		
		_hits[atk,rst]++;
		
		if ( result.target.down ) {
			_finish = result;
		}
	}

	public void OnDown() {
		IncreaseActionCount(Athlete.NewActionID.DOWN);
	}
	
	public void OnGroggy() {
		IncreaseActionCount(Athlete.NewActionID.GROGGY);
	}
	
	public void OnWeavingFail() {
		_weavingFailCount++;
	}

	/// <summary>
	/// Keeps the longest combo seen: calls with 3, 5, then 2 leave 5.
	/// </summary>
	public void OnCombo(int count) {
		_combo = Mathf.Max(_combo, count);
	}

	public int GetActionCount(Athlete.NewActionID action) {
		return _actions[(int)action];
	}
	
	/// <summary>
	/// type is a raw index into the per-category attack counts.
	/// </summary>
	public int GetAttackCount(int type) {
		return _attacks[type];
	}

	/// <summary>
	/// Adds this match's landed hits per category to the stored lifetime totals, keyed by the
	/// category name, then stores each success rate only when it beats the stored best. The loop
	/// runs from JAB up to NUM_CATEGORY, so a category ordered before JAB would be skipped.
	/// </summary>
	public void SaveMatchRecord()
    {
		const string ATTACK_SUCCESS = "AttackSuccess";
		const string WEAVING_SUCCESS = "WeavingSuccess";
		const string GUARD_SUCCESS = "GuardSuccess";

		for ( AttackAttribute.eCategory cat = AttackAttribute.eCategory.JAB; cat < AttackAttribute.eCategory.NUM_CATEGORY; cat++ )
        {
			int hit = SaveData.GetHitCount(cat.ToString());
			hit += GetHitCount(cat);
			SaveData.SetHitCount(cat.ToString(), hit);
		}		
		
		// With no attempts the division is 0f/0f, which gives NaN; NaN compares false, so the
		// stored best stays unchanged.
		float attackSuccessPercent = GetAttackSuccessPercent();
		float weavingSuccessPercent = GetWeavingSuccessPercent();
		float guardSuccessPercent = GetGuardSuccessPercent();

		if ( attackSuccessPercent > SaveData.GetSuccessPercent(ATTACK_SUCCESS) ) {
			SaveData.SetSuccessPercent(ATTACK_SUCCESS, attackSuccessPercent);
		}
		if ( weavingSuccessPercent > SaveData.GetSuccessPercent(WEAVING_SUCCESS) ) {
			SaveData.SetSuccessPercent(WEAVING_SUCCESS, weavingSuccessPercent);
		}
		if ( guardSuccessPercent > SaveData.GetSuccessPercent(GUARD_SUCCESS) ) {
			SaveData.SetSuccessPercent(GUARD_SUCCESS, guardSuccessPercent);
		}
	}

	/// <summary>
	/// Landed hits for one category are the sum of its HIT and DAMAGE2 cells; a null table gives 0.
	/// </summary>
	public int GetHitCount(AttackAttribute.eCategory type)
    {
		int index = (int)type;
		if ( _hits == null || index >= _hits.Length ) {
			return 0;
		}

		int result = 0;

		int HIT = (int)NewAttackResult.eResult.HIT;
		int DAMAGE2 = (int)NewAttackResult.eResult.DAMAGE2;
		result += _hits[index,HIT];
		result += _hits[index,DAMAGE2];
		return result;
	}
	
	public float GetAttackSuccessPercent() {
		// Example: 3 landed of 7 attempts gives 100 × 3 / 7 ≈ 42.86.
		float percent = 100.0f * (float)calcTotalSuccessAttackCount / (float)calcTotalAttackCount;
		return percent;
	}
	
	public float GetWeavingSuccessPercent() {
		float percent = 100.0f * (float)calcTotalSuccessWeavingCount / (float)calcTotalWeavingCount;
		return percent;
	}
	
	public float GetGuardSuccessPercent() {
		float percent = 100.0f * (float)calcTotalSuccessGuardCount / (float)calcTotalGuardCount;
		return percent;
	}
	
	/// <summary>
	/// The label starts at MISS and is stepped along with n, so each row names the result whose
	/// value is MISS plus n, followed by that result's jab, hook and uppercut counts.
	/// </summary>
	public override string ToString() {
		string result = string.Empty;
		NewAttackResult.eResult type = NewAttackResult.eResult.MISS;
		for ( int n = 0; n < NUM_ATTACK_RESULT_TYPE; n++ ) {
			result += string.Format("{0} : Jab({1}), Hook({2}), Uppercut({3})\n",
					type.ToString(),
					this._hits[(int)AttackAttribute.eCategory.JAB, n],
					this._hits[(int)AttackAttribute.eCategory.HOOK, n],
					this._hits[(int)AttackAttribute.eCategory.UPPERCUT, n]
			);
			type++;
		}
		return result;
	}
}

/// <summary>
/// During FIGHTING, adds _point to curDP each time _timeTerm seconds of round time pass, capped at
/// curHP. Defaults are 1 point every 5 seconds until SetLevel replaces them.
/// </summary>
public class Regeneration : SkillBase
{
	protected float _lastUpdatedTime;
	/// <summary>
	/// Starts at 0, so the first fighting update finds the countdown already spent and recovers at
	/// once.
	/// </summary>
	protected float _leftTime;
	protected float _point = 1.0f;
	protected float _timeTerm = 5.0f;

	public Regeneration(Athlete athlete) : base(athlete) {
	}

	public override void SetLevel(int level) {
		_point = GameEventHandler.CalcRegenerationPoint(level);
		_timeTerm = GameEventHandler.CalcRegenerationTerm(level);
	}

	public override void Update() {
		if ( !GameManager.instance.CheckGameState(GameManager.GameStateID.FIGHTING) ) {
			return ;
		}
		
		float elapsedTime = GameManager.instance.elapsedRoundTime;
		// The round clock moving backwards means the fight restarted; the clock is resynced and
		// the countdown restarted without recovering.
		if ( _lastUpdatedTime > elapsedTime ) {
			_lastUpdatedTime = elapsedTime; //Retry To Fight
			Reset();
			return ;
		}
		
		// Example: a Reset at 2.0 with a term of 5 leaves 5; an update at 4.0 leaves 3; one at 7.5
		// leaves -0.5, so it recovers and resets to a full 5, dropping the 0.5 overshoot.
		float deltaTime = elapsedTime - _lastUpdatedTime;
		_leftTime -= deltaTime;
		_lastUpdatedTime = elapsedTime;

		if ( _leftTime > 0.0f ) {
			return ;
		}
		
		Recover();
		Reset();
	}

	protected void Reset() {
		_leftTime = _timeTerm;
	}

	protected void Recover() {
		// curDP stays between 0 and the current HP, and the health gauge is refreshed after each
		// recovery.
		_athlete.curDP = Mathf.Clamp(_athlete.curDP + _point, 0, _athlete.curHP);
		GUIEventHandler.instance.UpdateHealthGauge(_athlete);
	}
	
	/// <summary>
	/// A knockdown restarts the full countdown.
	/// </summary>
	public override void OnDown() {
		Reset();
	}
}

/// <summary>
/// Base skill whose virtual members do nothing; subclasses override the ones they need and keep the
/// owning athlete.
/// </summary>
public class SkillBase
{
	protected Athlete _athlete;
	
	public SkillBase(Athlete athlete) {
		_athlete = athlete;
	}

	virtual public bool enabled { get; set; }

	virtual public void SetLevel(int level) { }
	virtual public void Activate(bool activate) { }
	virtual public void Update() { }

	/// <summary>
	/// Returns Regeneration for a passive REGENERATION skill and SuperArmor for a mega punch whose
	/// data is SUPER_ARMOR; every other type, and a mega punch id with no data, gives null, so
	/// callers must test the result. Constructors set no level values, so SetLevel is expected
	/// next.
	/// </summary>
	public static SkillBase Create(SkillAttribute attr, Athlete athlete) {
		switch ( attr.type )
        {
		case eSkillType.PASSIVE:
			switch ( attr._PassiveType )
            {
			case ePassiveSkillType.REGENERATION:
				return new Regeneration(athlete);
			}
			break;
		case eSkillType.MEGAPUNCH:
			MegaPunchData megapunch = Constants.instance.GetMegaPunchData(attr.megapunchID);
			if ( megapunch == null ) {
				return null;
			}
			switch ( megapunch.type )
            {
			case MegaPunchData.eMegaPunchType.SUPER_ARMOR:
				return new SuperArmor(athlete);
			}
			break;
		}
		return null;
	}

	virtual public void OnDown() { }
}

[System.Serializable]
public class StatUpgradeInfo
{
	/// <summary>
	/// This order fixes the layout of the int arrays saved and loaded below; TOTAL_COUNT is the
	/// sentinel that sizes them.
	/// </summary>
	public enum Type {
		HEALTH,
		MENTAL,
		JAB,
		HOOK,
		UPPERCUT,
		TOTAL_COUNT,
	}
	
	public int _Jab;
	public int _Hook;
	public int _Uppercut;
	/// <summary>
	/// Backs both stamina and mental, and Type.MENTAL maps to it, so the two names are one value.
	/// </summary>
	public int _Stamina;
	public int _Health;

	public StatUpgradeInfo()
    {
		_Health  = 0;
		_Stamina = 0;

		_Jab     = 0;
		_Hook    = 0;
		_Uppercut= 0;
	}
	
	public StatUpgradeInfo(int health, int stamina, int jab, int hook, int uppercut)
    {
		_Health   = health;
		_Stamina  = stamina;

		_Jab      = jab;
		_Hook     = hook;
		_Uppercut = uppercut;
	}

	/// <summary>
	/// Suffix of the prefs key: a keyRoot of "A" stores under "A/Upgrades".
	/// </summary>
	protected static string keyValues = "Upgrades";

	/// <summary>
	/// Builds a new instance on each read, so callers may change it freely.
	/// </summary>
	static public StatUpgradeInfo zero { get { return new StatUpgradeInfo(0, 0, 0, 0, 0); } }
	
	public int jab       { get { return _Jab;        } set { _Jab        = value; } }
	public int hook      { get { return _Hook;       } set { _Hook       = value; } }
	public int uppercut  { get { return _Uppercut;   } set { _Uppercut   = value; } }
	public int stamina   { get { return _Stamina;    } set { _Stamina    = value; } }
	public int mental    { get { return _Stamina;    } set { _Stamina    = value; } }
	public int health    { get { return _Health;     } set { _Health     = value; } }

	public void RandomValues()
    {
		// Each value comes from CommonAction.RandomValue between 0 and 100.
		health   = CommonAction.RandomValue(0, 100);
		stamina  = CommonAction.RandomValue(0, 100);
		jab      = CommonAction.RandomValue(0, 100);
		hook     = CommonAction.RandomValue(0, 100);
		uppercut = CommonAction.RandomValue(0, 100);
	}

	static public StatUpgradeInfo Random(int min, int max) {
		int health   = CommonAction.RandomValue(min, max);
		int stamina  = CommonAction.RandomValue(min, max);
		int jab      = CommonAction.RandomValue(min, max);
		int hook     = CommonAction.RandomValue(min, max);
		int uppercut = CommonAction.RandomValue(min, max);
		return new StatUpgradeInfo(health, stamina, jab, hook, uppercut);
	}
	
	/// <summary>
	/// Types with no case, such as TOTAL_COUNT, give 0.
	/// </summary>
	public int GetValue(StatUpgradeInfo.Type type) {
		switch ( type ) {
		case Type.HEALTH:   return health;
		case Type.MENTAL:   return stamina;
		case Type.JAB:      return jab;
		case Type.HOOK:     return hook;
		case Type.UPPERCUT: return uppercut;
		}
		return 0;
	}

	/// <summary>
	/// Only JAB, HOOK and UPPERCUT have values; other categories give 0.
	/// </summary>
	public int GetValue(AttackAttribute.eCategory type)
    {
		switch ( type ) {
		case AttackAttribute.eCategory.JAB:      return jab;
		case AttackAttribute.eCategory.HOOK:     return hook;
		case AttackAttribute.eCategory.UPPERCUT: return uppercut;
		}
		return 0;
	}

	public void SetValue(StatUpgradeInfo.Type type, int value) {
		switch ( type ) {
		case Type.HEALTH:   health   = value; break;
		case Type.MENTAL:   stamina  = value; break;
		case Type.JAB:      jab      = value; break;
		case Type.HOOK:     hook     = value; break;
		case Type.UPPERCUT: uppercut = value; break;
		}
	}
	
	/// <summary>
	/// Example: health 10, mental 5, jab 3, hook 2 and uppercut 1 total 21.
	/// </summary>
	public int GetTotalPoint()
    {
		int intSize = (int)Type.TOTAL_COUNT;
		int sum = 0;
		for ( int i = 0; i < intSize; i++ ) {
			sum += GetValue((Type)i);
		}
		return sum;
	}

	/// <summary>
	/// Array order follows Type: health, mental, jab, hook, uppercut.
	/// </summary>
	protected int[] ToIntArray()
    {
		int intSize = (int)Type.TOTAL_COUNT;
		int[] values = new int[intSize];

		for ( int i = 0; i < intSize; i++ ) {
			values[i] = GetValue((Type)i);
		}
		return values;
	}

	public void Save(string keyRoot) 
    {
		int [] values = ToIntArray();
		PlayerPrefsX.SetIntArray(keyRoot + "/" + keyValues, values);
	}
	
	/// <summary>
	/// Builds the same key as Save and Load.
	/// </summary>
	static public void Delete(string keyRoot) {
		PlayerPrefsX.DeleteKey(string.Format("{0}/{1}", keyRoot, keyValues));
	}
	
	/// <summary>
	/// Element n goes to Type n. A shorter array leaves the remaining values as they were; extra
	/// elements fall outside SetValue's cases and are ignored.
	/// </summary>
	public void Load(string keyRoot)
	{
		int [] values = PlayerPrefsX.GetIntArray(keyRoot + "/" + keyValues);
		
		for( int n = 0; n < values.Length; n++ )  {
			SetValue((Type)n, values[n]);
		}
	}
	
	/// <summary>
	/// Every instance field is an int, so the memberwise copy shares nothing with the source.
	/// </summary>
	public StatUpgradeInfo Clone() {
		return (StatUpgradeInfo)MemberwiseClone();
	}

	public override string ToString()
	{
		return string.Format(
			"[StatUpgradeInfo: jab={0}, hook={1}, uppercut={2}, stamina={3}, health={4}]",
			jab, hook, uppercut, stamina, health);
	}
	
	/// <summary>
	/// Compares all five stored values; stamina also covers mental.
	/// </summary>
	public bool Compare(StatUpgradeInfo info)
    {
		if ( info.jab != jab ) {
			return false;
		}
		if ( info.hook != hook ) {
			return false;
		}
		if ( info.uppercut != uppercut ) {
			return false;
		}
		if ( info.health != health ) {
			return false;
		}
		if ( info.stamina != stamina ) {
			return false;
		}
		return true;
	}
	
	public void Add(StatUpgradeInfo add) 
	{
		jab      += add.jab;
		hook     += add.hook;
		uppercut += add.uppercut;
		
		health   += add.health;
		// mental writes _Stamina, so this adds the stamina value.
		mental   += add.mental;
	}
	
	public void Subtract(StatUpgradeInfo subtract)
	{
		jab      -= subtract.jab;
		hook     -= subtract.hook;
		uppercut -= subtract.uppercut;
		
		health   -= subtract.health;
		mental   -= subtract.mental;
	}
	
	public void Reset() {
		// Zeroes all five values, since mental is stamina.
		jab = hook = uppercut = health = mental = 0;
	}
	
	/// <summary>
	/// Works on a clone of c1, so neither operand changes.
	/// </summary>
	static public StatUpgradeInfo operator+(StatUpgradeInfo c1, StatUpgradeInfo c2) {
		StatUpgradeInfo sum = c1.Clone();
		sum.Add(c2);
		return sum;
	}
}

/// <summary>
/// Timed armor state measured on the match clock. Activate(true) uses the level duration from
/// SetLevel; Activate(float) takes an explicit one.
/// </summary>
public class SuperArmor : SkillBase
{
	protected float _duration;
	protected float _leftTime;
	protected bool _enabled;
	
	protected float lastUpdateTime;
	
	public SuperArmor(Athlete athlete) : base(athlete) {
		_leftTime = 0;
	}
	
	/// <summary>
	/// Reads _enabled, which the Activate overloads set.
	/// </summary>
	public override bool enabled { get { return _enabled; } }

	/// <summary>
	/// Turning on relaxes the athlete, starts the countdown at the level duration and clears the
	/// mega punch flag. Either way the update clock is resynced, so time before the call is not
	/// subtracted, and the gauge is shown or hidden.
	/// </summary>
	public override void Activate(bool activate) {
		if ( activate )
        {
			_enabled = true;
			_athlete.Relax(true);
			_leftTime = _duration;
			_athlete.megaPunch = false;
		}
		else
        {
			_enabled = false;
			_leftTime = 0.0f;
		}
		lastUpdateTime = GameManager.instance.elapsedMatchTime;
		GUIEventHandler.instance.ShowSuperArmorGauge(_athlete, _enabled);
	}

	/// <summary>
	/// A duration of 0 or less leaves the armor off. This path neither relaxes the athlete nor
	/// clears the mega punch flag.
	/// </summary>
	public void Activate(float duration) {
		_leftTime = duration;
		_enabled = duration > 0;
		
		lastUpdateTime = GameManager.instance.elapsedMatchTime;
		GUIEventHandler.instance.ShowSuperArmorGauge(_athlete, _enabled);
	}

	/// <summary>
	/// Example: 2.0 left, last update at 10.0, now 10.5 leaves 1.5. Reaching 0 turns the armor off
	/// through Activate(false), which also hides the gauge.
	/// </summary>
	public override void Update() {
		if ( !enabled ) {
			return ;
		}

		float now = GameManager.instance.elapsedMatchTime;
		float delta = now - lastUpdateTime;
		
		_leftTime = Mathf.Max(0, _leftTime - delta);

		if ( _leftTime <= 0 ) {
			Activate(false);
		}

		lastUpdateTime = now;
	}

	public override void OnDown() {
		Activate(false);
	}
	
	/// <summary>
	/// _duration stays 0 until this runs; Activate(true) before it turns the armor on with nothing
	/// left, and the next Update turns it off.
	/// </summary>
	public override void SetLevel(int level) {
		_duration = GameEventHandler.CalcSuperArmorTime(level);
	}
}

////////////////////////////////////////////////////////////////////////////////
//
// NEW Attack Data Attribute
//
////////////////////////////////////////////////////////////////////////////////
[System.Serializable]
public class AttackStats {
	/// <summary>
	/// Frame numbers at 30 frames per second: a begin frame of 9 gives a hitTime of 0.3 seconds.
	/// </summary>
	public int					_HitBeginFrame;
	public int					_HitEndFrame;
	public Athlete.ActionID		_Type;
	public Athlete.ActionID[]	_Hitables;
	public Athlete.ActionID[]	_Cancels;
	public Athlete.ActionID[]	_Weaks;

	//=============================================================================
	// Attack info for the custom attack mode
	//=============================================================================
	protected List<Athlete.ActionID>  _Combos = new List<Athlete.ActionID>();

	//=============================================================================
	// Constructor
	//=============================================================================
	public AttackStats() { }
	
	//=============================================================================
	// Properties
	//=============================================================================

	// HitTime = (Hit Frame) / 30
	public float hitTime {
		get {
			return _HitBeginFrame / 30f;
		}
	}
	
	// CancelTime = (Hit End Frame) / 30
	public float cancelTime {
		get {
			return _HitEndFrame / 30f;
		}
	}

	// get attack type 
	public Athlete.ActionID attackType {
		get {
			return _Type;
		}
	}

	/// <summary>
	/// Empties the combo candidates.
	/// </summary>
	public void Start() {
		_Combos.Clear();
	}

	/// <summary>
	/// Linear membership test over the enemy actions this attack can hit; CanCancel and IsWeak
	/// search their own lists the same way.
	/// </summary>
	public bool CanHit(Athlete.ActionID enemyAction) {
	    for ( int n = 0; n < _Hitables.Length; n++ ) {
			if ( _Hitables[n] == enemyAction ) {
				return true;
			}
		}
		return false;
	}
	
	public bool CanCancel(Athlete.ActionID myAction) {
	    for ( int n = 0; n < _Cancels.Length; n++ ) {
			if ( _Cancels[n] == myAction ) {
				return true;
			}
		}
		return false;
	}

	//=============================================================================
	// Selects a random action for the next combo
	//=============================================================================
	public Athlete.ActionID GetRandomCombo()
    {
		// No candidates gives IDLE and one gives that entry without a random draw; otherwise an
		// index comes from CommonAction.RandomValue over 0 to Count − 1.
		if ( _Combos.Count == 0 ) {
			return Athlete.ActionID.IDLE;
		}
		if ( _Combos.Count == 1 ) {
			return _Combos[0];
		}
		
		int index = CommonAction.RandomValue(0, _Combos.Count - 1);
		return _Combos[index];
	}
	
	//=============================================================================
	// is this attack weak against the enemy action?
	//=============================================================================
	public bool IsWeak(Athlete.ActionID enemyAction) {
	    for ( int n = 0; n < _Weaks.Length; n++ ) {
			if ( _Weaks[n] == enemyAction ) {
				return true;
			}
		}
		return false;
	}

}

////////////////////////////////////////////////////////////////////////////////

public class Audience
{
	/// <summary>
	/// Wraps one spawned spectator and bobs it between _minY and _maxY, switching between the up
	/// and down tween types on each leg. SetAnim must run before Update so the duration is set.
	/// </summary>
	protected GameObject _gameObj;
	protected Transform _TM;
	protected float _orgY;
	
	protected float _minY;
	protected float _maxY;
	protected int _upTweenType;
	protected int _downTweenType;
	protected float _animDuration;

	protected float _startY;
	protected float _deltaY;
	protected int _curTweenType;
	protected float _animStartTime;
	protected bool _isUp = true;
	
	public Audience(GameObject gameObj) {
		_gameObj = gameObj;
		_TM = gameObj.transform;
	}
	
	public GameObject gameObj { get { return _gameObj; } }
	public Transform TM { get { return _TM; } }

	public float orgY { get { return _orgY; } set { _orgY = value; } }
	
	public void Update()
    {
		// t is the progress of the current leg. Past 1 the direction flips and the next leg starts
		// from the current height, without moving the object on that call.
		float t = (Time.time - _animStartTime) / _animDuration;

		if ( t > 1.0f ) {
			_isUp = !_isUp;
			StartAnim();
			return ;
		}

		Vector3 current = _TM.position;
		current.y = MotionTweener.TweenMotion(_curTweenType, t, _startY, _deltaY, _animDuration);
		_TM.position = current;
	}

	public void SetAnim(float minY, float maxY, int upTweenType, int downTweenType, float animDuration) {
		_minY = minY;
		_maxY = maxY;
		_upTweenType = upTweenType;
		_downTweenType = downTweenType;
		_animDuration = animDuration;

		StartAnim();
	}
	
	protected void StartAnim()
    {
		// Each leg heads from the current height to its target: a start of 0.2 and a maxY of 0.35
		// give a delta of 0.15.
		_startY = _TM.position.y;
		if ( _isUp ) {
			_deltaY = _maxY - _startY;
			_curTweenType = _upTweenType;
		} else {
			_deltaY = _minY - _startY;
			_curTweenType = _downTweenType;
		}
		_animStartTime = Time.time;
	}
}

////////////////////////////////////////////////////////////////////////////////

public class AudienceManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other code can reach the one manager.
	/// </summary>
	public static AudienceManager instance;

	/// <summary>
	/// One seat in a stand: which prefab to spawn, its world position and its rotation about Y.
	/// </summary>
	public class DeployInfo
    {
		public int _prefabIndex;
		public Vector3 _vPos;
		public Vector3 _angles;
	}
	
	public GameObject[] _audiencePrefabs;
	public int _defaultAudienceCount = 100;
	public Vector3 _FlashOffset;
	public int _MaxFlashCount = 5;
	
	protected List<Audience> _audienceList = new List<Audience>();
	protected List<Audience> _visibleList = new List<Audience>();
	protected float _visibleUpdated;
	protected GameObject _parent;

	/// <summary>
	/// Times at which flashes are due. Each PhotoFlashes call enqueues non-decreasing times, and
	/// UpdatePhotoFlash stops at the first time still in the future.
	/// </summary>
	protected Queue<float> _flashes = new Queue<float>();
	protected GameObject _flashRoot;

	public void Awake() {
		instance = this;
		MotionTweener.Init();
	}

	public void Start()
    {
		// The parent must exist before deploying, because every spawned spectator is attached to
		// it; StartRandomAnim runs after deploying because it walks the spawned list.
		_parent = new GameObject("Audiences");
		DeployAudiences(_defaultAudienceCount);

		_flashRoot = new GameObject("PhotoFlashes");
		_flashRoot.transform.parent = Constants.instance.guiCamera.transform;
		_flashRoot.transform.localPosition = _FlashOffset;

		StartRandomAnim(13, 3, 0.06f, 0.1f, 0.13f, 0.3f, 0.5f);
	}

	/// <summary>
	/// Switching the component off as well stops FixedUpdate from animating and spawning flashes.
	/// </summary>
	public void Show(bool _show)
    {
		_parent.SetActiveRecursively(_show); 
		enabled = _show;
	}

	/// <summary>
	/// Dequeues every due flash. One is spawned at a random point of _FlashArea at the flash depth
	/// only while fewer than _MaxFlashCount flashes are attached; otherwise the due flash is
	/// dropped. At most one sound plays per call, and none during KNOCK_OUT or WAITING.
	/// </summary>
	protected void UpdatePhotoFlash()
    {
		bool playFlashSound = false;
		Rect flashArea = Constants.instance._FlashArea;
		float flashDepth = Constants.instance._FlashDepth;
		
		while ( 0 < _flashes.Count )
        {
			float time = _flashes.Peek();
			if ( time > Time.time ) {
				break;
			}
			
			if ( _flashRoot.transform.childCount < _MaxFlashCount ) {
				GameObject prefab = (GameObject)ResourceManager.instance.GetRandomResourceWithTag("photoflash");
				GameObject newGuiObject = CommonAction.CreateGameObjectAndAttach(prefab, _flashRoot);

				Vector3 pos = new Vector3(0, 0, flashDepth);
				pos.x = UnityEngine.Random.Range(flashArea.xMin, flashArea.xMax);
				pos.y = UnityEngine.Random.Range(flashArea.yMin, flashArea.yMax);
				newGuiObject.transform.localPosition = pos;
				
				playFlashSound = true;
			}
			_flashes.Dequeue();
		}

		if ( playFlashSound && null != SoundManager.instance
			&& GameManager.instance.curStateID != GameManager.GameStateID.KNOCK_OUT
			&& GameManager.instance.curStateID != GameManager.GameStateID.WAITING ) {
			SoundManager.instance.PlaySound("PhotoFlash");
		}
	}

	/// <summary>
	/// Only visible spectators animate. A hidden one keeps its leg start time, so when seen again
	/// its t is usually past 1 and it starts a new leg.
	/// </summary>
	public void FixedUpdate() {
		foreach ( Audience audience in _audienceList ) {
			if ( audience.gameObj.renderer.isVisible ) {
				audience.Update();
			}
		}
		UpdatePhotoFlash();
	}

	/// <summary>
	/// Rebuilds the visible list at most once per Time.time value, skipping spectators whose object
	/// or renderer is missing.
	/// </summary>
	protected void UpdateVisibleList()
    {
		if ( _visibleUpdated >= Time.time ) {
			return ;
		}

		_visibleList.Clear();
		foreach ( Audience audience in _audienceList ) {
			if ( null == audience.gameObj || null == audience.gameObj.renderer || !audience
				.gameObj.renderer.isVisible ) {
				continue ;
			}

			_visibleList.Add(audience);
		}

		_visibleUpdated = Time.time;
	}
	
	public void StartRandomAnim(
			int upTweenType, int downTweenType, float minYOffset, float maxY1, float maxY2,
			float animDurationMin, float animDurationMax
	) {
		foreach ( Audience animal in _audienceList ) {
			// maxY is an absolute height chosen between maxY1 and maxY2, while the low point is
			// the seat height plus minYOffset; the duration is drawn between the two bounds.
			float maxY = maxY1 + UnityEngine.Random.value * (maxY2 - maxY1);
			float animDuration = animDurationMin + UnityEngine.Random.value * (animDurationMax - animDurationMin);
			
			animal.SetAnim(animal.orgY + minYOffset, maxY, upTweenType, downTweenType, animDuration);
		}
	}
	
	/// <summary>
	/// Builds four stands of rows with 12, 14, 16 and 18 seats, 60 per stand and 240 in all. Each
	/// row further back starts 0.125 further out, sits 0.2 further away and 0.05 higher: the first
	/// row runs from x -0.672 to 0.703, the second from -0.797 to 0.828. The opposite stand mirrors
	/// z and turns 180 degrees. The side stands swap axes and turn 90 and -90 degrees. The list is
	/// shuffled and the first audienceCount seats are filled, so 100 seats are scattered over all
	/// 240.
	/// </summary>
	public void DeployAudiences(int audienceCount)
    {
		List<DeployInfo> deployInfoList = new List<DeployInfo>();
		
		float startX = -0.672f;		// Left Boundary
		float startZ =  1.014422f;	// Initial Position 

		float incrementX = 0.125f;
		float incrementZ = 0.2f;
		
		float incrementY = 0.05f;
		
		//=============================================================================
		// Addition Method
		//=============================================================================
		AddDeployInfoRow(deployInfoList, 12, startX, incrementX, startZ, 0, 0, 0);
		AddDeployInfoRow(deployInfoList, 14, startX - incrementX, incrementX, startZ + incrementZ, 0, incrementY, 0);
		AddDeployInfoRow(deployInfoList, 16, startX - incrementX * 2, incrementX, startZ + incrementZ * 2, 0, incrementY * 2, 0);
		AddDeployInfoRow(deployInfoList, 18, startX - incrementX * 3, incrementX, startZ + incrementZ * 3, 0, incrementY * 3, 0);

		float startZ2 = -startZ;
		AddDeployInfoRow(deployInfoList, 12, startX, incrementX, startZ2, 0, 0, 180);
		AddDeployInfoRow(deployInfoList, 14, startX - incrementX, incrementX, startZ2 - incrementZ, 0, incrementY, 180);
		AddDeployInfoRow(deployInfoList, 16, startX - incrementX * 2, incrementX, startZ2 - incrementZ * 2, 0, incrementY * 2, 180);
		AddDeployInfoRow(deployInfoList, 18, startX - incrementX * 3, incrementX, startZ2 - incrementZ * 3, 0, incrementY * 3, 180);

		float startX3 = startZ;
		float startZ3 = startX;
		float incrementX3 = incrementZ;
		float incrementZ3 = incrementX;
		float incrementY3 = incrementY;
		AddDeployInfoRow(deployInfoList, 12, startX3, 0, startZ3, incrementZ3, 0, 90);
		AddDeployInfoRow(deployInfoList, 14, startX3 + incrementX3, 0, startZ3 - incrementZ3, incrementZ3, incrementY3, 90);
		AddDeployInfoRow(deployInfoList, 16, startX3 + incrementX3 * 2, 0, startZ3 - incrementZ3 * 2, incrementZ3, incrementY3 * 2, 90);
		AddDeployInfoRow(deployInfoList, 18, startX3 + incrementX3 * 3, 0, startZ3 - incrementZ3 * 3, incrementZ3, incrementY3 * 3, 90);
		
		float startX4 = -startX3;
		AddDeployInfoRow(deployInfoList, 12, startX4, 0, startZ3, incrementZ3, 0, -90);
		AddDeployInfoRow(deployInfoList, 14, startX4 - incrementX3, 0, startZ3 - incrementZ3, incrementZ3, incrementY3, -90);
		AddDeployInfoRow(deployInfoList, 16, startX4 - incrementX3 * 2, 0, startZ3 - incrementZ3 * 2, incrementZ3, incrementY3 * 2, -90);
		AddDeployInfoRow(deployInfoList, 18, startX4 - incrementX3 * 3, 0, startZ3 - incrementZ3 * 3, incrementZ3, incrementY3 * 3, -90);
		
		MixDeployInfos(deployInfoList, deployInfoList.Count * 2);
		
		DeployAudiences(deployInfoList, audienceCount);
	}

	/// <summary>
	/// The first flash is due now and each later one adds a random delay up to gap. Example: a
	/// count of 3 gives now, now + r1 and now + r1 + r2.
	/// </summary>
	public void PhotoFlashes(int count, float gap)
    {
		if ( count < 1 ) {
			return;
		}

		float startTime = Time.time;
		for ( int n = 0; n < count; n++ ) {
			_flashes.Enqueue(startTime);
			
			if ( gap > 0 ) {
				startTime += UnityEngine.Random.Range(0, gap);
			}
		}
	}
	
	public void StopFlashes() {
		_flashes.Clear();
	}

	protected void AddDeployInfoRow(
			List<DeployInfo> deployInfoList, int count, float startX, float incrementX, 
			float startZ, float incrementZ, float yPos, float yAngle
	) {
		float x = startX;
		// Stepped by incrementZ for the side stands.
		float z = startZ;

		for ( int n = 0; n < count; n++ )
        {
			DeployInfo deployInfo = new DeployInfo();
			deployInfoList.Add(deployInfo);

			// The integer Range excludes its upper bound; with no prefabs it yields 0, which
			// DeployAudiences then skips.
			deployInfo._prefabIndex = UnityEngine.Random.Range(0, _audiencePrefabs.Length);
			deployInfo._vPos = new Vector3(x, yPos, z);
			deployInfo._angles = new Vector3(0, yAngle, 0); // CCW
			
			x += incrementX;
			z += incrementZ;
		}
	}
	
	/// <summary>
	/// Performs mixCount random swaps; when both picks match, the next entry is used instead,
	/// wrapping to the start.
	/// </summary>
	protected void MixDeployInfos(List<DeployInfo> deployInfoList, int mixCount)
    {
		for ( int n = 0; n < mixCount; n++ )
        {
			// exchange
			int i = UnityEngine.Random.Range(0, deployInfoList.Count);
			int j = UnityEngine.Random.Range(0, deployInfoList.Count);
			if ( i == j ) {
				j = (i + 1) % deployInfoList.Count;
			}
			
			DeployInfo temp = deployInfoList[i];
			deployInfoList[i] = deployInfoList[j];
			deployInfoList[j] = temp;
		}
	}
	
	protected void DeployAudiences(List<DeployInfo> deployInfoList, int audienceCount)
    {
		// Never spawns more spectators than there are seats.
		audienceCount = Mathf.Min(audienceCount, deployInfoList.Count);
		
		for ( int n = 0; n < audienceCount; n++ )
        {
			DeployInfo deployInfo = deployInfoList[n];
			if ( deployInfo._prefabIndex >= _audiencePrefabs.Length ) {
				continue;
			}

			GameObject prefab = _audiencePrefabs[deployInfo._prefabIndex];			

			GameObject newObject = (GameObject)Instantiate(prefab);
			if ( null == newObject ) {
				continue;
			}
			
			Audience newAnimal = new Audience(newObject);
			_audienceList.Add(newAnimal);
			
			Transform newTM = newAnimal.TM;
			// Position is set after parenting, so it stays in world space. orgY records the seat
			// height that StartRandomAnim uses as the base of the bob.
			newTM.parent = _parent.transform;
			newTM.position = deployInfo._vPos;
			newTM.localEulerAngles = deployInfo._angles;
			
			newAnimal.orgY = deployInfo._vPos.y;
		}
	}
	
	/// <summary>
	/// Destroys every spawned spectator and empties the list so DeployAudiences can start again.
	/// </summary>
	public void ClearAll()
    {
		foreach ( Audience audience in _audienceList ) {
			CommonAction.SafeDestroy(audience.gameObj);
		}
		_audienceList.Clear();
	}
}

////////////////////////////////////////////////////////////////////////////////
//
// Boxer Unlock Condition
//
////////////////////////////////////////////////////////////////////////////////

[Serializable]
public class BoxerUnlockCondition
{
	/// <summary>
	/// Unlock rule for a boxer: beat the opponent named in defeat, and own every listed item.
	/// </summary>
	public string	defeat;
	public int[]	items;

	/// <summary>
	/// The name must match defeat ignoring case, and every listed item must be purchased; with an
	/// empty list the name alone decides.
	/// </summary>
	public bool Check(string name)
    {
		if ( !name.Equals(defeat, System.StringComparison.OrdinalIgnoreCase) ) {
			return false;
		}
		
		foreach ( int itemId in items )
        {
			if ( !SaveData.IsItemPurchased(itemId) ) {
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Gives an empty string when defeat is empty. Otherwise it fills the localized description
	/// with the opponent's display name; when items are listed it uses the item version and appends
	/// each known item's reference name followed by a space, skipping unknown ids, or all items
	/// when no shop data exists.
	/// </summary>
	public override string ToString()
    {
		string result = string.Empty;

		string nameStringId = Athlete.EnemyNameToStringId(defeat);
		string name = StringTable.instance.GetItem(nameStringId);

		if ( defeat.Length == 0 ) {
			return result;
		}

		if ( items == null || items.Length == 0 ) {
			string format = StringTable.instance.GetItem(StringTable.StringId.Exhibition_UnlockCondition_Desc);
			result = string.Format(format, name);
		}
		else {
			string format = StringTable.instance.GetItem(StringTable.StringId.Exhibition_UnlockCondition_ItemDesc);
			result = string.Format(format, name);
			
			ShopData shop = ShopData.instance;
			if ( null != shop ) {
				foreach ( int itemId in items ) {
					ShopItemInfo item = shop.GetItemInfo(itemId);
					if ( item == null ) {
						continue;
					}
					result += string.Format("{0} ", item.referenceName);
				}
			}
		}
		return result;
	}
}
