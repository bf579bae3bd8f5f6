/*
 * Serializable sound entry with a name and a min/max replay interval, exposed read-only;
 * isAvailable needs a non-empty name and a maximum interval above zero.
 */
using UnityEngine;

[System.Serializable]
public class EnvSoundData
{
	public string _SoundName;
	public float _PlayTermMin;
	public float _PlayTermMax;

	public string soundName { get{ return _SoundName; } }
	public float playTermMin { get{ return _PlayTermMin; } }
	public float playTermMax { get{ return _PlayTermMax; } }

	public bool isAvailable
	{
		get
		{
			return ( false == string.IsNullOrEmpty(soundName) && 0.0f < playTermMax );
		}
	}
}
