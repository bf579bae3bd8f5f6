using UnityEngine;

/// <summary>
/// Where a shop item goes on the body and how it looks there: the slot, the texture file and the
/// colour mask. A skin item also gives the skin colour.
/// </summary>
[System.Serializable]
public class PartsInfo
{
	public string _part;
	public string _textureFileName;
	public string _colorMask;
	public bool _skin;
	public Color _skinColor = Color.white;

	/// <summary>
	/// A fresh element on each call, so the caller may change it; null when no slot is set.
	/// </summary>
	public MultipartsElement ToElement()
	{
		if (string.IsNullOrEmpty(_part))
			return null;

		if (_skin)
			return new SkinColorElement(_part, _textureFileName, _colorMask, _skinColor);

		return new MultipartsElement(_part, _textureFileName, _colorMask);
	}

	public override string ToString()
	{
		return string.Format("Parts : {0} {1} {2}\n", _part, _textureFileName, _colorMask);
	}
}
