// Stand-in for the EZGUI UI library: the sprite classes (SpriteRoot, AutoSpriteBase, PackedSprite,
// UVAnimation_Auto) and SpriteText. Nothing is drawn: a sprite keeps whether it is hidden and which
// animation it plays, a text keeps its string; the start prints that text in place of rendering.
using System;
using UnityEngine;

/// <summary>
/// The sprite base under every sprite and control: its size, whether it is hidden, and the start-up
/// (Start marks it started and runs Init).
/// </summary>
public class SpriteRoot : MonoBehaviour
{
	public float width;
	public float height;

	protected bool m_started;
	[SerializeField]
	protected bool m_hidden;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
		m_started = true;
		Init();
	}

	protected virtual void Init()
	{
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	public virtual void Hide(bool tf)
	{
		m_hidden = tf;
	}

	public bool IsHidden()
	{
		return m_hidden;
	}
}

/// <summary>
/// One named animation of a sprite (state only: no frames are shown).
/// </summary>
[Serializable]
public class UVAnimation_Auto
{
	public string name;
}

/// <summary>
/// A sprite with named animations; PlayAnim starts one (by index or name), StopAnim stops it.
/// An animation plays until it is stopped or another one starts.
/// </summary>
public class AutoSpriteBase : SpriteRoot
{
	public UVAnimation_Auto[] animations = new UVAnimation_Auto[0];
	public int defaultAnim;

	protected UVAnimation_Auto curAnim;
	protected bool animating;

	/// <summary>An index outside the animations plays nothing.</summary>
	public virtual void PlayAnim(int index)
	{
		if (index < 0 || index >= animations.Length)
			return;

		curAnim = animations[index];
		animating = true;
	}

	/// <summary>A name no animation has plays nothing.</summary>
	public virtual void PlayAnim(string name)
	{
		for (int i = 0; i < animations.Length; ++i)
		{
			if (null != animations[i] && animations[i].name == name)
			{
				PlayAnim(i);
				return;
			}
		}
	}

	public void StopAnim()
	{
		animating = false;
	}

	public bool IsAnimating()
	{
		return animating;
	}
}

public class PackedSprite : AutoSpriteBase
{
}

/// <summary>
/// A text label. Text sets the string and lays it out into displayString (the text as shown);
/// nothing is drawn, so the layout only copies the string.
/// </summary>
public class SpriteText : MonoBehaviour
{
	public enum Anchor_Pos
	{
		Upper_Left,
		Upper_Center,
		Upper_Right,
		Middle_Left,
		Middle_Center,
		Middle_Right,
		Lower_Left,
		Lower_Center,
		Lower_Right
	}

	public enum Alignment_Type
	{
		Left,
		Center,
		Right
	}

	public string text = "";
	public Color color = Color.white;
	public float characterSize = 1f;
	public float maxWidth;

	protected string displayString = "";
	protected Vector3 topLeft;
	protected Vector3 bottomRight;
	/// <summary>The font's glyph data; no font is loaded here, so it stays null.</summary>
	protected object spriteFont;
	[SerializeField]
	protected bool m_hidden;

	public string Text
	{
		get { return text; }
		set
		{
			text = value;
			ProcessString(value);
		}
	}

	protected virtual void ProcessString(string str)
	{
		displayString = str;
	}

	public virtual void Hide(bool tf)
	{
		m_hidden = tf;
	}

	public bool IsHidden()
	{
		return m_hidden;
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	/// <summary>
	/// Whether the font can show every character of s. The text is shown by printing it, which
	/// shows any character, so every string is supported.
	/// </summary>
	public bool IsSupportedString(string s)
	{
		return true;
	}
}
