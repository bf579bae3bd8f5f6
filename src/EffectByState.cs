using UnityEngine;

/// <summary>
/// Serialized effects of one game state (Constants._EffectByState), looked up by the state.
/// </summary>
[System.Serializable]
public class EffectByState
{
	public GameManager.GameStateID state;
}
