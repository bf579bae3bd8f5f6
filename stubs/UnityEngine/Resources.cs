// Stand-in for the Unity engine (UnityEngine): Resources, served from the folder Engine.resourcesPath (files become
// TextAssets) and from the objects the host registers (Engine.RegisterResource: prefabs, textures ...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		internal static Dictionary<string, Object> _registered = new Dictionary<string, Object>();

		/// <summary>The registered object at path, else the file path.* in Engine.resourcesPath as a TextAsset.</summary>
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		/// <summary>As Load(path), or null when what is there is not of that type (a Texture2D is made from an
		/// image file when one is asked for).</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object obj;
			if (_registered.TryGetValue(path, out obj) && systemTypeInstance.IsInstanceOfType(obj) && obj)
				return obj;
			string file = FindFile(path);
			if (null == file)
				return null;
			byte[] bytes = File.ReadAllBytes(file);
			if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture))
			{
				Texture2D tex = new Texture2D(2, 2);
				if (!tex.LoadImage(bytes))
					return null;
				tex.name = Path.GetFileName(path);
				return tex;
			}
			TextAsset asset = new TextAsset(bytes);
			asset.name = Path.GetFileName(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(Engine.resourcesPath, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
				return null;
			string name = Path.GetFileName(full);
			foreach (string f in Directory.GetFiles(dir, name + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == name)
					return f;
			return null;
		}

		/// <summary>Nothing to unload: done at once.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op._isDone = true;
			return op;
		}
	}

	/// <summary>A file's bytes; text reads them as UTF-8.</summary>
	public class TextAsset : Object
	{
		byte[] _bytes;

		public TextAsset(byte[] bytes) { _bytes = bytes; }

		public byte[] bytes { get { return _bytes; } }
		public string text { get { return Encoding.UTF8.GetString(_bytes); } }
	}
}
