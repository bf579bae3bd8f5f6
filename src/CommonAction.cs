using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Shared helpers: object creation and removal, random numbers, showing and hiding, quitting,
/// vibration and the screen sleep setting.
/// </summary>
public class CommonAction
{
	protected static int _backupSleepTimeout;

	/// <summary>
	/// A clone of the prefab at the root of the scene.
	/// </summary>
	public static GameObject CreateGameObject(GameObject prefab)
	{
		return UnityEngine.Object.Instantiate(prefab) as GameObject;
	}

	/// <summary>
	/// A clone of the prefab under the parent, keeping the prefab's own local position, rotation
	/// and scale. No prefab makes nothing.
	/// </summary>
	public static GameObject CreateGameObjectAndAttach(GameObject prefab, Transform parent)
	{
		if (null == prefab)
			return null;
		return CreateGameObjectAndAttachCustomPosition(prefab, parent, prefab.transform.localPosition);
	}

	public static GameObject CreateGameObjectAndAttach(GameObject prefab, GameObject parent)
	{
		return CreateGameObjectAndAttach(prefab, parent.transform);
	}

	/// <summary>
	/// No prefab (as Constants.GetMedal gives past its medals) makes nothing.
	/// </summary>
	public static GameObject CreateGameObjectAndAttachCustomPosition(GameObject prefab, Transform parent, Vector3 localPos)
	{
		if (null == prefab)
			return null;
		GameObject go = CreateGameObject(prefab);
		Transform TM = go.transform;
		TM.parent = parent;
		TM.localPosition = localPos;
		TM.localRotation = prefab.transform.localRotation;
		TM.localScale = prefab.transform.localScale;
		return go;
	}

	/// <summary>
	/// UI prefabs such as the result screens go under the GUI camera, as the other UI effects do.
	/// </summary>
	public static GameObject CreateGameObjectAutoAttach(GameObject prefab)
	{
		return CreateGameObjectAndAttach(prefab, Constants.instance.guiCamera);
	}

	/// <summary>
	/// Destroys the object when there is one; a null object is left alone.
	/// </summary>
	public static void SafeDestroy(GameObject go)
	{
		if (null == go)
			return;
		UnityEngine.Object.Destroy(go);
	}

	public static void SafeDestroyWithTag(string tag)
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
			SafeDestroy(go);
	}

	/// <summary>
	/// Both bounds are included: RandomValue(0, 2) gives 0, 1 or 2.
	/// </summary>
	public static int RandomValue(int min, int max)
	{
		return UnityEngine.Random.Range(min, max + 1);
	}

	/// <summary>
	/// Hides by scaling to nothing, as the panels' own hiding does: the object stays active, so a
	/// parent's activation does not show it again.
	/// </summary>
	public static void Show(GameObject go, bool show)
	{
		go.transform.localScale = show ? Vector3.one : Vector3.zero;
	}

	public static void Show(Transform TM, bool show)
	{
		Show(TM.gameObject, show);
	}

	public static void Quit()
	{
		Application.Quit();
	}

	/// <summary>
	/// Only phones vibrate; the desktop player has nothing to shake.
	/// </summary>
	public static bool isVibratable
	{
		get
		{
			return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
		}
	}

	/// <summary>
	/// Vibrates once when the device can and the player left vibration on in the options.
	/// </summary>
	public static void Vibrate()
	{
		if (!isVibratable || !Option.instance.vibrationON)
			return;
		Handheld.Vibrate();
	}

	public static string ToBase64Enc(string text, Encoding encoding)
	{
		return Convert.ToBase64String(encoding.GetBytes(text));
	}

	/// <summary>
	/// Keeps the engine settings the game changes at start-up so they can be put back.
	/// </summary>
	public static void BackUpGlobalValues()
	{
		_backupSleepTimeout = Screen.sleepTimeout;
	}

	public static void SetScreenSleepTime(float seconds)
	{
		Screen.sleepTimeout = (int)seconds;
	}

	public static void RestoreScreenSleepTime()
	{
		Screen.sleepTimeout = _backupSleepTimeout;
	}
}
