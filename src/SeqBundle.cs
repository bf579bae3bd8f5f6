using UnityEngine;

/// <summary>
/// Shared by the sequence units on one object: the target the steps act on.
/// </summary>
public class SeqBundle : MonoBehaviour
{
	protected GameObject _target;
	public GameObject target { get { return _target; } }

	public void SetTarget(GameObject target)
	{
		_target = target;
	}
}
