using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The component of Constants._AttackAttributePrefab: every punch by its action id, and the hit
/// effects by result and attack level. A level past the end of a list uses its last entry.
/// </summary>
public class AttackAttributeTable : MonoBehaviour
{
	public AttackAttribute[] _Attacks;
	public GameObject[] _HitEffects;		// a landed punch, by attack level
	public GameObject[] _CounterEffects;	// a counter, by attack level
	public GameObject[] _GuardEffects;		// a guarded punch, by attack level

	protected Dictionary<Athlete.NewActionID, AttackAttribute> _search;

	public AttackAttribute GetAttribute(Athlete.NewActionID id)
	{
		if (null == _search)
		{
			_search = new Dictionary<Athlete.NewActionID, AttackAttribute>();
			foreach (AttackAttribute attack in _Attacks)
			{
				_search[attack.id] = attack;
			}
		}

		AttackAttribute found = null;
		_search.TryGetValue(id, out found);
		return found;
	}

	public GameObject GetHitEffect(int level)
	{
		return GetByLevel(_HitEffects, level);
	}

	public GameObject GetHitEffect(NewAttackResult result, int level)
	{
		if (result.miss)
			return null;
		if (result.blocked)
			return GetByLevel(_GuardEffects, level);
		if (result.counter)
			return GetByLevel(_CounterEffects, level);
		return GetHitEffect(level);
	}

	/// <summary>
	/// The effects of a result, for the loop of a caller; empty when there is none.
	/// </summary>
	public GameObject[] GetHitEffects(Athlete.NewActionID id, int level, NewAttackResult result)
	{
		GameObject effect = GetHitEffect(result, level);
		return null == effect ? new GameObject[0] : new GameObject[] { effect };
	}

	/// <summary>
	/// The punch's own effect, shown only when it lands.
	/// </summary>
	public GameObject GetExtraEffect(Athlete.NewActionID id, NewAttackResult result)
	{
		AttackAttribute attack = GetAttribute(id);
		if (null == attack || !result.hit)
			return null;
		return attack._ExtraEffect;
	}

	public GameObject GetExtraEffectCounter(Athlete.NewActionID id, int level)
	{
		AttackAttribute attack = GetAttribute(id);
		if (null == attack)
			return null;
		return GetByLevel(attack._ExtraEffectCounter, level);
	}

	protected static GameObject GetByLevel(GameObject[] list, int level)
	{
		if (null == list || 0 == list.Length)
			return null;
		return list[Mathf.Clamp(level, 0, list.Length - 1)];
	}
}
