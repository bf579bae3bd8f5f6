using UnityEngine;

/// <summary>
/// Serialized lengths in seconds of the timed game states (Constants._GameStateTimeTable).
/// </summary>
[System.Serializable]
public class GameStateTimeTable
{
	public float _CornerTime = 5.0f;
	public float _DecisionTime = 3.0f;
	public float _FightTime = 60.0f;	// one round

	public float cornerTime { get { return _CornerTime; } }
	public float decisionTime { get { return _DecisionTime; } }
	public float fightTime { get { return _FightTime; } }
}
