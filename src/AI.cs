using System;
using UnityEngine;

[Serializable]
public class RangeBeginEnd
{
	public int Begin;
	public int End;

	public bool Contains( int p )
	{
		// A range of 0 to 0 counts as unset and matches nothing, so 0 itself cannot be matched by
		// it.
		if ( 0 == Begin && 0 == End )
			return false;
		return Begin <= p && p <= End;
	}
}

/// <summary>
/// Time span in seconds.
/// </summary>
[Serializable]
public class TimeRange
{
	public float Begin;	
	public float End;
}

[Serializable]
public class AIStatsDefault
{
	public RangeBeginEnd _Attack;
	public RangeBeginEnd _Defend;
	public RangeBeginEnd _Idle;
}

[Serializable]
public class AIStatsAttackSuccess
{
	public RangeBeginEnd _Attack;	// 연속 공격(%)
	public RangeBeginEnd _Combo;	// 콤보 : 펀치로 공격 하는 특정 패턴. 좌/우 주먹 적당히 사용. (%)
}

[Serializable]
public class AIStatsWeevingSuccess
{
	public RangeBeginEnd _Attack;	// 공격(%)
	public RangeBeginEnd _Special;	// 특별 기술을 사용.(사용 불가시에는 기본 연속기)
}

[Serializable]
public class AttackPreference
{
	/// <summary>
	/// Preferences are relative weights, not percentages. For example, weights of 2, 2 and 1 give
	/// the jab 2 in 5.
	/// </summary>
	public int _Jab;		// 잽 공격 선호도.      상대적 수치. 5중에 2를 잡으면 된다.
	public int _Hook;		// 혹 공격 선호도.
	public int _Uppercut;	// 어퍼컷 공격 선호도.
}

[Serializable]
public class DefendPreference
{
	public RangeBeginEnd _Guard;	// 가드(%).    수치는 범위를 준다.
	public RangeBeginEnd _Weeving;	// 피하기(%).  수치는 범위를 준다.

	public RangeBeginEnd guard		{ get { return _Guard; } }
	public RangeBeginEnd weeving	{ get { return _Weeving; } }
}

[Serializable]
public class AttackAIStats
{
	public AIStatsDefault			_Default;			// 공격 기준.
	public AIStatsDefault			_HitFail;			// 공격 실패
	public AIStatsDefault			_GetHit;			// 상대 공격 검사.  가드/위빙 확률 설정.
	public AIStatsDefault			_Guard;				// 가드 중일 때.
	public AIStatsAttackSuccess		_AttackSuccess;		// 공격 성공.
	public AIStatsWeevingSuccess	_WeevingSuccess;	// 위빙 성공.

	public AttackPreference			_AttackPreference;	// 공격시 주식 기술(%)
	public DefendPreference			_DefendPreference; // 방어시 선호도(%)

	public TimeRange				_WeavingTime;		// 회피 시간(초)
	public TimeRange				_GuardTime;			// 가드 시간(초)
	public TimeRange				_IdleTime;			// 대기 시간(초)

	public int						_RecoveryProbability;	// 회복 확률(%)

	/// <summary>
	/// AI decision interval in seconds.
	/// </summary>
	public float _aiUpdateTime = 1.0f;

	public AttackPreference				attackPreference{ get { return _AttackPreference; } }
	public DefendPreference				defendPreference { get { return _DefendPreference; } }

	public int						recoveryProbability { get { return _RecoveryProbability; } }
	public TimeRange				weavingTimeRange		{ get { return _WeavingTime; } }
	public TimeRange				guardTimeRange			{ get { return _GuardTime; } }
	public TimeRange				idleTimeRange			{ get { return _IdleTime; } }
	public float					aiUpdateTime			{ get { return _aiUpdateTime; } }
}

/// <summary>
/// AI base class. Every hook is empty until a subclass overrides it.
/// </summary>
public class AI
{
	protected Athlete _athlete;
	protected Athlete _enemy;

	protected bool _enabled;
	
	protected float _UpdateTime;
	/// <summary>
	/// Update interval in seconds.
	/// </summary>
	protected float _UpdateInterval = 0.1f;
	
	public Athlete athlete { get { return _athlete; } set { _athlete = value; } }
	public Athlete enemy { get { return _enemy; } set { _enemy = value; } }
	public bool enabled { get { return _enabled; } set { _enabled = value; } }
	public float updateInterval { get { return _UpdateInterval; } set { _UpdateInterval = value; } }
	
	public virtual void Update()
	{
	}

	public virtual void OnDodge()
	{
	}
	
	public virtual void OnHit()
	{
	}
	
	public virtual void OnGurad()
	{
	}
	
	public virtual void OnGetHit()
	{
	}
	
	public virtual void OnAttack()
	{
	}

	public virtual void OnTargetAttack()
	{
	}
}
