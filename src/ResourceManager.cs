using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the tagged prefabs set in the inspector (runtime panels, popups, photo flashes), and
/// keeps the textures TextureUtil loads from files, by path, so they can be unloaded. What it has
/// handed out counts as loaded until UnloadAll.
/// </summary>
public class ResourceManager : MonoBehaviour
{
	[Serializable]
	public class TaggedResource
	{
		public string _tag;
		public UnityEngine.Object _resource;
	}

	public TaggedResource[] _resources = new TaggedResource[0];

	protected static ResourceManager _instance;
	public static ResourceManager instance { get { return _instance; } }

	protected static Dictionary<string, Texture2D> _textures = new Dictionary<string, Texture2D>();
	protected static HashSet<UnityEngine.Object> _models = new HashSet<UnityEngine.Object>();

	/// <summary>
	/// Textures now held, loaded through TextureUtil.Load.
	/// </summary>
	public static int numTexture { get { return _textures.Count; } }
	/// <summary>
	/// Tagged resources handed out since the last UnloadAll.
	/// </summary>
	public static int numModel { get { return _models.Count; } }

	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// The first resource with the tag, or null.
	/// </summary>
	public UnityEngine.Object FindResourceWithTag(string tag)
	{
		foreach (TaggedResource res in _resources)
		{
			if (res._tag == tag)
				return Loaded(res._resource);
		}
		return null;
	}

	/// <summary>
	/// One of the resources with the tag, picked at random, or null when none has it.
	/// </summary>
	public UnityEngine.Object GetRandomResourceWithTag(string tag)
	{
		List<UnityEngine.Object> found = new List<UnityEngine.Object>();
		foreach (TaggedResource res in _resources)
		{
			if (res._tag == tag)
				found.Add(res._resource);
		}
		if (0 == found.Count)
			return null;
		return Loaded(found[UnityEngine.Random.Range(0, found.Count)]);
	}

	protected static UnityEngine.Object Loaded(UnityEngine.Object res)
	{
		if (null != res)
			_models.Add(res);
		return res;
	}

	public static Texture2D FindTexture(string path)
	{
		Texture2D tex = null;
		_textures.TryGetValue(path, out tex);
		return tex;
	}

	public static void AddTexture(string path, Texture2D tex)
	{
		_textures[path] = tex;
	}

	/// <summary>
	/// Drops the texture kept for the path, so the next load reads the file again.
	/// </summary>
	public static void UnloadTexture(string path)
	{
		Texture2D tex = FindTexture(path);
		if (null == tex)
			return;
		_textures.Remove(path);
		UnityEngine.Object.Destroy(tex);
	}

	public static void UnloadAll()
	{
		foreach (Texture2D tex in _textures.Values)
			UnityEngine.Object.Destroy(tex);
		_textures.Clear();
		_models.Clear();
	}
}
