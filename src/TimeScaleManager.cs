using UnityEngine;

/// <summary>
/// Pauses and slows the game through Time.timeScale. A slow-down given a duration ends by itself
/// after that much game time; unpausing returns to normal speed and ends any slow-down.
/// </summary>
public class TimeScaleManager : MonoBehaviour
{
	public static TimeScaleManager instance;

	/// <summary>
	/// Game time at which a timed slow-down ends; 0 when none is running.
	/// </summary>
	protected float _endTime;

	void Awake()
	{
		instance = this;
	}

	public void Pause(bool pause)
	{
		_endTime = 0f;
		Time.timeScale = pause ? 0f : 1f;
	}

	public void SetTimeScale(float scale)
	{
		_endTime = 0f;
		Time.timeScale = scale;
	}

	public void SetTimeScale(float scale, float duration)
	{
		Time.timeScale = scale;
		_endTime = Time.time + duration;
	}

	void Update()
	{
		if (0f < _endTime && Time.time >= _endTime)
		{
			_endTime = 0f;
			Time.timeScale = 1f;
		}
	}
}
