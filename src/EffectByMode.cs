using UnityEngine;

/// <summary>
/// Serialized effects of one game mode (Constants._EffectByMode), looked up by the mode.
/// </summary>
[System.Serializable]
public class EffectByMode
{
	public GameMode mode;
}
