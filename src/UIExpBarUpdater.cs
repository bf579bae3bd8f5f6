using UnityEngine;

/// <summary>
/// The experience bar: a progress bar on this object or below it, showing how far the player is
/// through the current level (GameManager.curExpRatio). After a level-up it fills to the end.
/// </summary>
[AddComponentMenu("Updater/Exp Bar")]
public class UIExpBarUpdater : MonoBehaviour
{
	/// <summary>
	/// Seconds an empty bar takes to fill.
	/// </summary>
	public float _FillDuration = 1f;

	protected UIProgressBar _bar;
	protected float _from;
	protected float _beginTime;
	protected float _duration;
	protected bool _animating;

	void Awake()
	{
		_bar = GetComponentInChildren<UIProgressBar>();
	}

	/// <summary>
	/// Fills the bar from where it is to the end and returns how long that takes; 0 when it is
	/// already full.
	/// </summary>
	public float LevelUp()
	{
		_from = _bar.Value;
		_duration = (1f - _from) * _FillDuration;
		_beginTime = Time.time;
		_animating = 0f < _duration;
		return _animating ? _duration : 0f;
	}

	/// <summary>
	/// An empty bar, as a new level starts.
	/// </summary>
	public void Reset()
	{
		_animating = false;
		_bar.Value = 0f;
	}

	public void RefreshImmediately()
	{
		_animating = false;
		_bar.Value = GameManager.instance.curExpRatio;
	}

	void Update()
	{
		if (!_animating)
			return;
		float t = Mathf.Clamp01((Time.time - _beginTime) / _duration);
		_bar.Value = Mathf.Lerp(_from, 1f, t);
		if (1f <= t)
			_animating = false;
	}
}
