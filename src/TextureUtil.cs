using System.IO;
using UnityEngine;

/// <summary>
/// Saves textures as PNG files and loads them back; loaded files are kept in ResourceManager by
/// path.
/// </summary>
public class TextureUtil
{
	/// <summary>
	/// The file the custom face photo is kept in.
	/// </summary>
	public static string tempCacheFilePath
	{
		get { return Application.persistentDataPath + "/customface_cache.png"; }
	}

	public static void Save(Texture2D tex, string path)
	{
		File.WriteAllBytes(path, tex.EncodeToPNG());
	}

	/// <summary>
	/// A file is read once and then kept in ResourceManager until unloaded. A path that is not a
	/// file is a Resources path. Null when neither has it.
	/// </summary>
	public static Texture2D Load(string path)
	{
		Texture2D tex = ResourceManager.FindTexture(path);
		if (null != tex)
			return tex;

		if (!File.Exists(path))
			return Resources.Load(path) as Texture2D;

		tex = new Texture2D(2, 2);
		tex.LoadImage(File.ReadAllBytes(path));
		ResourceManager.AddTexture(path, tex);
		return tex;
	}
}
