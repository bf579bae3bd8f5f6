/// <summary>
/// Popup describing a skill's current and next level and its upgrade effects. Begin stores the
/// skill, fills the labels through Refresh and then opens the popup. OnBuyBtn asks GameManager to
/// buy the skill, and OnPurchaseSucces refreshes so the labels show the new level. Unassigned
/// labels are skipped.
/// </summary>
public class UIPopupSkillUpgrade : UIPanel
{
	public PackedSprite				_icon		= null;
	public SpriteText				_name		= null;
	public SpriteText				_type		= null;
	public SpriteText				_curLv		= null;
	public SpriteText				_curEffect	= null;
	public SpriteText				_nextLv		= null;
	public SpriteText				_nextEffect	= null;
	
	protected SkillAttribute		skill		= null;

	//==========================================================
	// Interface for GUIEventHandler
	//==========================================================
	public void Begin(SkillAttribute s)
	{
		skill = s;

		Refresh();
		GUIEventHandler.instance.BeginPopup(this);
	}

	public void	Refresh()
	{
		if(null != _name)
		{
			_name.Text = skill.displayName;
		}
		if(null != _icon)
		{
			_icon.PlayAnim(skill.name);
		}
		if(null != _type)
		{
			_type.Text = string.Format("({0})", skill.type.ToString());
		}

		int curLevel = SaveData.GetSkillLevel(skill.id);
		if(null != _curLv)
		{
			_curLv.Text = string.Format("LV {0}", curLevel);
		}
		if(null != _nextLv)
		{
			// Example: a saved level of 2 shows LV 2 as current and LV 3 as next.
			_nextLv.Text = string.Format("LV {0}", curLevel + 1);
		}

		// Index 0 fills the current effect and index 1 the next effect.
		string[] effectStrings = GameManager.instance.skillManager.GetUpgradeEffectString(skill, curLevel);

		if(null != _curEffect)
		{
			_curEffect.Text	= effectStrings[0];
		}
		if(null != _nextEffect)
		{
			_nextEffect.Text = effectStrings[1];
		}
	}

	public void Close()
	{
		GUIEventHandler.instance.EndPopup();
	}


	public void OnBuyBtn()
	{
		// If Begin has not supplied a skill, the buy button does nothing.
		if( null == skill )
		{
			return;
		}

		GameManager.instance.BuySkill( skill.id );
	}

	public void OnPurchaseSucces()
	{
		Refresh();
	}

}
