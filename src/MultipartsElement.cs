using UnityEngine;

/// <summary>
/// One part of a boxer's body look: the slot it covers, its texture file and the colour mask laid
/// over it. Rendering is not rebuilt, so the element only keeps this state.
/// </summary>
public class MultipartsElement
{
	protected string _part;
	protected string _textureFileName;
	protected string _colorMask;
	protected Color _skinColor = Color.white;

	public MultipartsElement(string part, string textureFileName, string colorMask)
	{
		_part = part;
		_textureFileName = textureFileName;
		_colorMask = colorMask;
	}

	public Color skinColor { get { return _skinColor; } }

	public void SetTextureFileName(string fileName)
	{
		_textureFileName = fileName;
	}

	/// <summary>
	/// An empty mask shows the texture as it is.
	/// </summary>
	public void SetColorMask(string colorMask)
	{
		_colorMask = colorMask;
	}

	/// <summary>
	/// Prepares the part for the given skin colour, the colour its mask is tinted with.
	/// </summary>
	public void Preload(Color skinColor)
	{
		_skinColor = skinColor;
	}

	public override string ToString()
	{
		return string.Format("{0}={1}{2}", _part, _textureFileName,
			string.IsNullOrEmpty(_colorMask) ? string.Empty : "[" + _colorMask + "]");
	}
}
