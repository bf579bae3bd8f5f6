using System;
using UnityEngine;

/// <summary>
/// Typed saved settings over PlayerPrefs, each under its own key: bools as 0/1 ints, longs and int
/// arrays as text (an array as comma-separated numbers). Save writes the preferences to disk.
/// </summary>
public class PlayerPrefsX
{
	protected static PlayerPrefsX _instance = new PlayerPrefsX();
	public static PlayerPrefsX instance { get { return _instance; } }

	public void Save()
	{
		PlayerPrefs.Save();
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}

	/// <summary>
	/// Wipes every saved preference.
	/// </summary>
	public static void Reset()
	{
		PlayerPrefs.DeleteAll();
	}

	public static int GetInt(string key)
	{
		return GetInt(key, 0);
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static float GetFloat(string key, float defaultValue)
	{
		return PlayerPrefs.GetFloat(key, defaultValue);
	}

	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
	}

	public static string GetString(string key)
	{
		return GetString(key, string.Empty);
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static bool GetBool(string key)
	{
		return GetBool(key, false);
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		return 0 != PlayerPrefs.GetInt(key, defaultValue ? 1 : 0);
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static long GetLong(string key, long defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
			return defaultValue;
		return long.Parse(PlayerPrefs.GetString(key));
	}

	public static void SetLong(string key, long value)
	{
		PlayerPrefs.SetString(key, value.ToString());
	}

	/// <summary>
	/// A missing key gives an empty array.
	/// </summary>
	public static int[] GetIntArray(string key)
	{
		return GetIntArray(key, 0, 0);
	}

	/// <summary>
	/// A missing key gives defaultSize entries of defaultValue.
	/// </summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			int[] defaults = new int[defaultSize];
			for (int i = 0; i < defaultSize; ++i)
				defaults[i] = defaultValue;
			return defaults;
		}

		string text = PlayerPrefs.GetString(key);
		if (0 == text.Length)
			return new int[0];

		string[] parts = text.Split(',');
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; ++i)
			values[i] = int.Parse(parts[i]);
		return values;
	}

	public static void SetIntArray(string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(values, v => v.ToString())));
	}
}
