using UnityEngine;

/// <summary>
/// Serialized tuning of the graveyard's next-opponent regen (Constants._regenParams).
/// </summary>
[System.Serializable]
public class RegenParameter
{
	public float GaugeUpdateDelayTime = 1.0f;	// seconds before the new opponent's gauges show
}
