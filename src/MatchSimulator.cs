using UnityEngine;

/// <summary>
/// Created by GameManager at start-up and kept as GameManager.theSimulator; nothing asks it for a
/// simulated result yet.
/// </summary>
public class MatchSimulator
{
	public MatchSimulator()
	{
	}
}
