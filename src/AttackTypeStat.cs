using UnityEngine;

/// <summary>
/// Serialized value for each punch type (Constants._HealthDamage: the share of a punch's damage
/// taken from HP).
/// </summary>
[System.Serializable]
public class AttackTypeStat
{
	public float _Jab;
	public float _Hook;
	public float _Uppercut;

	public float GetValue(Athlete.ActionType type)
	{
		switch (type)
		{
		case Athlete.ActionType.JAB:		return _Jab;
		case Athlete.ActionType.HOOK:		return _Hook;
		case Athlete.ActionType.UPPERCUT:	return _Uppercut;
		}
		return 0.0f;
	}
}
