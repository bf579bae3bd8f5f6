// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, persisted to Engine.dataPath/PlayerPrefs.txt
// (read at first use, written after every change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>key -> value (int, float or string); null until first use.</summary>
		internal static Dictionary<string, object> _prefs;

		static string FilePath { get { return Path.Combine(Engine.dataPath, "PlayerPrefs.txt"); } }

		/// <summary>One line a key: type letter (i, f, s), tab, escaped key, tab, escaped value.</summary>
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (null != _prefs)
					return _prefs;
				_prefs = new Dictionary<string, object>();
				if (!File.Exists(FilePath))
					return _prefs;
				foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
				{
					string[] parts = line.Split('\t');
					if (parts.Length != 3)
						continue;
					string key = Unescape(parts[1]), value = Unescape(parts[2]);
					if ("i" == parts[0])
						_prefs[key] = int.Parse(value, CultureInfo.InvariantCulture);
					else if ("f" == parts[0])
						_prefs[key] = float.Parse(value, CultureInfo.InvariantCulture);
					else
						_prefs[key] = value;
				}
				return _prefs;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if ('\\' == c && i + 1 < s.Length)
				{
					c = s[++i];
					c = 't' == c ? '\t' : 'n' == c ? '\n' : 'r' == c ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>Writes every key to the file.</summary>
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Prefs)
			{
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string value = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetFullPath(Engine.dataPath));
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		static void Set(string key, object value)
		{
			Prefs[key] = value;
			// Every set rewrites the whole file at once, whereas Unity keeps changes in memory
			// until Save is called or the application quits.
			Save();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		/// <summary>The stored value, or the default when the key is missing or holds another type.</summary>
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Prefs.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}
	}
}
