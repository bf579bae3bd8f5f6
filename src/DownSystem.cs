using UnityEngine;

/// <summary>
/// Serialized knockdown tuning (Constants._DownSystem).
/// </summary>
[System.Serializable]
public class DownSystem
{
	/// <summary>
	/// Share of HP a downed boxer keeps, by the count over ten (0..1).
	/// </summary>
	public AnimationCurve _HealthCurve;
}
