using UnityEngine;

/// <summary>
/// Keeps the object turned the way the main camera looks, so a flat effect always faces the view.
/// </summary>
public class Billboard : MonoBehaviour
{
	protected Transform _TM;

	protected virtual void Awake()
	{
		_TM = transform;
	}

	void LateUpdate()
	{
		Camera cam = Camera.main;
		if (null == cam)
			return;
		_TM.rotation = cam.transform.rotation;
	}
}
