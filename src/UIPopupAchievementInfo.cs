/// <summary>
/// Shows one achievement's name, reward, description and progress in a popup. Begin stores the
/// data, sets the dirty flag and opens the popup through GUIEventHandler. The next Update fills
/// each label once and clears the flag, so the text is built on the frame after opening rather than
/// inside Begin. Each update helper skips its label when that reference is unassigned. Close ends
/// the popup.
/// </summary>
public class UIPopupAchievementInfo : UIPanel
{
	protected AchievementData _achievement = null;
	protected bool dirty = false;

	//==========================================================
	// Interface for GUIEventHandler
	//==========================================================
	public void	Begin(AchievementData achievement)
	{
		_achievement = achievement;

		dirty = true;
		GUIEventHandler.instance.BeginPopup(this);
	}

	void Update()
	{
		// All four updates run only while the flag is set, so the text is not rebuilt every frame;
		// a new Begin sets the flag again.
		if(dirty == true)
		{
			UpdateName();
			UpdateReward();
			UpdateDesc();
			UpdateComplete();
			
			dirty = false;
		}
	}

	void UpdateName()
	{
		if(null == _name)
		{
			return;
		}

		string data = StringTable.instance.GetItem(StringTable.StringId.Menu_PopUp_AchievementMissionNameData);
		string str = string.Format(data, _achievement.name);
		_name.Text = str;
	}

	public SpriteText _name = null;

	void UpdateReward()
	{
		if(null == _reward)
		{
			return;
		}

		StringTable.StringId stringId	= StringTable.StringId.Menu_PopUp_AchievementMissionReward;

		// A reward type other than Cash or Item keeps the generic reward string.
		switch(_achievement.rewardType)
		{
			case AchievementData.eRewardType.Cash:
			stringId	= StringTable.StringId.Menu_PopUp_AchievementMissionRewardCash;
			break;
			case AchievementData.eRewardType.Item:
			stringId	= StringTable.StringId.Menu_PopUp_AchievementMissionRewardItem;
			break;
		}

		string data = StringTable.instance.GetItem(stringId);
		string str = string.Format(data, _achievement.rewardText);
		_reward.Text = str;

		if(null != _coin)
		{
			// The coin sprite's animation index is the reward type's enum value, so the animation
			// order must follow the enum order.
			_coin.PlayAnim((int)_achievement.rewardType);
		}

	}

	public SpriteText _reward = null;
	public SpriteText _desc = null;

	void UpdateDesc()
	{
		if(null == _desc)
		{
			return;
		}

		_desc.Text	= _achievement.desc;
	}

	void UpdateComplete()
	{
		if(null == _complete)
		{
			return;
		}

		string data = StringTable.instance.GetItem(StringTable.StringId.Menu_PopUp_AchievementMissionRate);
		// The rate string gets current progress as {0} and the target count as {1}.
		string str = string.Format(data, _achievement.cur, _achievement.count);
		_complete.Text = str;
	}

	public SpriteText _complete = null;
	public PackedSprite _coin = null;

	void	Close()
	{
		GUIEventHandler.instance.EndPopup();
	}
}
