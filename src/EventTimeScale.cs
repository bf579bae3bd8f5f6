using UnityEngine;

/// <summary>
/// Serialized time scales of fight events (Constants._EventTimeScale).
/// </summary>
[System.Serializable]
public class EventTimeScale
{
	public float _PerfectDodge = 0.3f;	// slow motion for the rest of a punch the player dodged
}
