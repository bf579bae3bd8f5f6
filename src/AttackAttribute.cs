using UnityEngine;

/// <summary>
/// One punch a boxer can throw (an entry of AttackAttributeTable): the clip it plays, when it
/// lands and ends, and how it meets the target's action.
/// </summary>
[System.Serializable]
public class AttackAttribute
{
	/// <summary>
	/// Values run from 0 without gaps and the names are save keys (MatchRecord.SaveMatchRecord).
	/// </summary>
	public enum eCategory
	{
		JAB,
		HOOK,
		UPPERCUT,

		NUM_CATEGORY,
	}

	public Athlete.NewActionID _ID;
	public eCategory _Category;
	public string _AnimName;				// clip the boxer plays
	public float _HitTime;					// seconds from the start to the hit moment, at speed 1
	public float _Length;					// seconds the punch lasts, at speed 1; 0 uses the clip's length
	public bool _Counter;					// lands on a target that is attacking
	public bool _Blockable = true;			// a guard stops it
	public Athlete.NewActionID[] _Misses;	// target actions that dodge it
	public string _DownAnimName;			// clip of the boxer it knocks down
	public string _BlowAnimName;			// clip of a knock-down that blows the boxer away (graveyard)
	public GameObject _ExtraEffect;			// shown on a landed hit
	public GameObject[] _ExtraEffectCounter;	// shown on a counter, by the hitter's attack level

	public Athlete.NewActionID id { get { return _ID; } }
	public eCategory category { get { return _Category; } }
	public string animName { get { return _AnimName; } }
	public float hitTime { get { return _HitTime; } }
	public float length { get { return _Length; } }
	public bool counter { get { return _Counter; } }
	public bool blockable { get { return _Blockable; } }
	public string downAnimName { get { return _DownAnimName; } }
	public string blowAnimName { get { return _BlowAnimName; } }

	/// <summary>
	/// Whether the target's current action dodges this punch.
	/// </summary>
	public bool IsMiss(Athlete.NewActionID targetAction)
	{
		if (null == _Misses)
			return false;

		foreach (Athlete.NewActionID miss in _Misses)
		{
			if (miss == targetAction)
				return true;
		}
		return false;
	}
}
