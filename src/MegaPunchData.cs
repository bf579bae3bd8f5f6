using UnityEngine;

/// <summary>
/// Serialized mega punch (Constants._megaPunches, picked by SkillAttribute.megapunchID): the
/// punches it plays in order, the first of which has to land.
/// </summary>
[System.Serializable]
public class MegaPunchData
{
	/// <summary>
	/// Values run from 0 without gaps: SkillManager sizes a table by the member count.
	/// </summary>
	public enum eMegaPunchType
	{
		COUNTER_PUNCH,
		CROSS_COUNTER,
		DASH_PUNCH,
		SUPER_ARMOR,
	}

	public string name;		// animation name of the mega punch icons
	public eMegaPunchType type;
	public Athlete.NewActionID[] commands;
}
