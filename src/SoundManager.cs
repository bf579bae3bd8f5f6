using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays named sounds, numbered sounds on audio channels, and the background music, as the options
/// allow. Sound is not rendered: this keeps what is playing (the looping sounds with their pitch,
/// the looping sound of each channel, the last one-shot and the music).
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum SoundType
	{
		FX1,
	}

	public const string SCORING_SOUND_NAME = "scoring";

	public static SoundManager instance;

	public AudioSource _bgmAudioObj;
	public SoundPlayInfo HitSoundSet = new SoundPlayInfo();
	public SoundPlayInfo CountHitSoundSet = new SoundPlayInfo();

	protected string _bgm;
	protected string _lastSound;
	protected Dictionary<string, float> _loops = new Dictionary<string, float>();
	protected Dictionary<int, int> _channels = new Dictionary<int, int>();
	protected Dictionary<int, float> _volumes = new Dictionary<int, float>();

	void Awake()
	{
		instance = this;
		if (null == _bgmAudioObj)
			_bgmAudioObj = gameObject.AddComponent<AudioSource>();
	}

	public void PlaySound(string name)
	{
		PlaySound(name, false);
	}

	/// <summary>
	/// A looping sound plays at pitch 1 until stopped.
	/// </summary>
	public void PlaySound(string name, bool loop)
	{
		if (!Option.instance.soundON)
			return;
		if (loop)
			_loops[name] = 1f;
		else
			_lastSound = name;
	}

	/// <summary>
	/// The index-th sound of a numbered set, e.g. the count "DownCount" 0, 1, 2 ...
	/// </summary>
	public void PlaySound(string name, int index)
	{
		PlaySound(name + "/" + index, false);
	}

	public void PlaySound(SoundType type, int index)
	{
		PlaySound(type.ToString(), index);
	}

	/// <summary>
	/// Plays sound number index on the channel; a looping one stays on the channel until stopped.
	/// </summary>
	public void PlaySound(int channel, int index, bool loop)
	{
		if (!Option.instance.soundON)
			return;
		if (loop)
			_channels[channel] = index;
		else
			_lastSound = channel + "/" + index;
	}

	public void StopSound(string name)
	{
		_loops.Remove(name);
	}

	public void StopSound(int channel)
	{
		_channels.Remove(channel);
	}

	public void SetSoundPitch(string name, float pitch)
	{
		if (_loops.ContainsKey(name))
			_loops[name] = pitch;
	}

	public void SetAudioVolume(int channel, float volume)
	{
		_volumes[channel] = volume;
	}

	public void PlayBgm(string name)
	{
		if (!Option.instance.bgmON)
			return;
		_bgm = name;
	}
}
