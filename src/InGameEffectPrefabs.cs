using UnityEngine;

/// <summary>
/// Serialized in-game effect prefabs (Constants._EffectInGame).
/// </summary>
[System.Serializable]
public class InGameEffectPrefabs
{
	public GameObject _CountDown;	// the count number shown over a downed boxer
}
