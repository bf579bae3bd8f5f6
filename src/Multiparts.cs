using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds a boxer's look from its parts. Rendering is a stand-in: the component keeps the parts it
/// was given, each with its texture, mask and skin colour, and whether meshes are combined.
/// </summary>
public class Multiparts : MonoBehaviour
{
	public bool _combine = true;

	protected MultipartsElement[] _parts = new MultipartsElement[0];

	public bool combine
	{
		get { return _combine; }
		set { _combine = value; }
	}

	/// <summary>
	/// Replaces the look with basePart (when given) and parts; every part is tinted with the skin
	/// colour of the skin part among them.
	/// </summary>
	public void Refresh(MultipartsElement basePart, MultipartsElement[] parts)
	{
		List<MultipartsElement> list = new List<MultipartsElement>();
		if (null != basePart)
			list.Add(basePart);
		foreach (MultipartsElement part in parts)
		{
			if (null != part)
				list.Add(part);
		}

		SkinColorElement skin = null;
		foreach (MultipartsElement part in list)
		{
			if (part is SkinColorElement)
				skin = (SkinColorElement)part;
		}
		if (null != skin)
		{
			foreach (MultipartsElement part in list)
			{
				if (part != skin)
					part.Preload(skin.skinColor);
			}
		}

		_parts = list.ToArray();
	}

	/// <summary>
	/// The parts worn, as the start prints the boxer.
	/// </summary>
	public override string ToString()
	{
		return string.Join(", ", System.Array.ConvertAll(_parts, p => p.ToString()));
	}
}
