using UnityEngine;

/// <summary>
/// The skin part: besides its texture it gives the colour the other parts' masks are tinted with.
/// </summary>
public class SkinColorElement : MultipartsElement
{
	public SkinColorElement(string part, string textureFileName, string colorMask, Color skinColor)
		: base(part, textureFileName, colorMask)
	{
		_skinColor = skinColor;
	}
}
