using UnityEngine;

/// <summary>
/// Keeps the object at the position of a target transform, e.g. an effect on a bone. A null target
/// unlinks it and leaves it where it is.
/// </summary>
public class PositionLinker : MonoBehaviour
{
	protected Transform _target;

	public void SetTarget(Transform target)
	{
		_target = target;
		LateUpdate();
	}

	void LateUpdate()
	{
		if (null == _target)
			return;
		transform.position = _target.position;
	}
}
