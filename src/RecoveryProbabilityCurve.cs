using UnityEngine;

/// <summary>
/// Serialized chance of standing up from a knockdown by the share of HP left
/// (Constants._recoveryProbabilities, picked by AttackAIStats.recoveryProbability).
/// </summary>
[System.Serializable]
public class RecoveryProbabilityCurve
{
	public AnimationCurve _curve;
}
