/*
 * A toggle button that also recolours child SpriteTexts to match its state. Start sorts the child
 * texts into groups by name substring, and each SetToggleState call recolours every group with
 * that group's colour for the new state index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 버튼 눌렀을 때 
/// 특정 SpriteText 가지고 있는 오브젝트의 찾아서
/// SpriteText 의 Color를 변경하는 UIStateToggleBtn
/// Example : UniqueMemberAddDeleteUI, LanguageItemUI
/// </summary>
public class UISpriteTextStateToggleBtn : UIStateToggleBtn
{
	[Serializable]
	public class SpriteTextColorParam
	{
		public string NameContains;
		public Color[] Colors;

		// 내부 데이터
		[NonSerialized]
		protected List<SpriteText> _Sprites = new List<SpriteText>();

		public List<SpriteText> sprites
		{
			get { return _Sprites; }
		}

		public void AddSprite(SpriteText s)
		{
			sprites.Add(s);
		}

		public void SetToggleState(int s)
		{
			// A state index with no matching colour leaves this group's texts unchanged. Negative
			// indices are not checked here.
			if (s >= Colors.Length)
				return;

			Color c = Colors[s];

			foreach(SpriteText sprite in sprites)
			{
				sprite.SetColor(c);
			}
		}
	}


	public SpriteTextColorParam[] _params;

	protected override void Start()
	{
		base.Start();

		if (_params == null)
			return;
		// Texts are gathered only once, in Start, so SpriteTexts added to the hierarchy later are
		// never recoloured.
		SpriteText[] spriteTexts = GetComponentsInChildren<SpriteText>();
		foreach (SpriteText spt in spriteTexts)
		{
			foreach (SpriteTextColorParam sp in _params)
			{
				if (spt.name.Contains(sp.NameContains))
				{
					sp.AddSprite(spt);
					// Each text joins only the first param whose NameContains matches, so the
					// order of _params decides overlaps.
					break;
				}
			}
		}
	}

	public override void SetToggleState(int s)
	{
		base.SetToggleState(s);

		if (null == _params)
			return;

		foreach (SpriteTextColorParam sp in _params)
		{
			sp.SetToggleState(s);
		}

	}
}
