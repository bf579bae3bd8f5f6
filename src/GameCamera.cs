using UnityEngine;

/// <summary>
/// The fight camera: whether it follows the player, and its shake. The camera moves themselves
/// are not rendered, so this keeps the state only.
/// </summary>
public class GameCamera : MonoBehaviour
{
	public static GameCamera instance;

	protected bool _followToPlayer;
	protected float _shakeRange;
	/// <summary>
	/// Game time at which the shake stops.
	/// </summary>
	protected float _shakeEndTime;

	public bool followToPlayer { get { return _followToPlayer; } set { _followToPlayer = value; } }

	void Awake()
	{
		instance = this;
	}

	public void Shake(float time, float range)
	{
		_shakeEndTime = Time.time + time;
		_shakeRange = range;
	}

	void Update()
	{
		if (0f < _shakeRange && Time.time >= _shakeEndTime)
			_shakeRange = 0f;
	}
}
