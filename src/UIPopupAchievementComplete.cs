/*
 * Achievement popup that fills its name and reward labels on the first Update after Begin, and on
 * close shows any further queued completed achievements in turn before ending the popup and
 * calling the stored callback.
 */
using UnityEngine;

public class UIPopupAchievementComplete : UIPanel 
{
	public SpriteText _name;
	public SpriteText _rewardName;
	public PackedSprite _rewardIcon;
    protected MonoBehaviour scriptWithMethodToInvoke;
    protected string methodToInvoke;
	protected AchievementData _achievement;
	protected bool dirty;
	
	public void Begin(AchievementData achievement, MonoBehaviour script, string method)
	{
        scriptWithMethodToInvoke = script;
        methodToInvoke = method;
        // The one-argument Begin leaves the callback fields as they are, so chained achievements
        // keep the first caller's callback.
        Begin(achievement);
	}
	
	public void Begin(AchievementData achievement)
	{
		dirty = true;
		_achievement = achievement;
		
		GUIEventHandler.instance.BeginPopup(this);
	}
	
	void Update()
	{
		if (dirty)
		{
			UpdateName();
			UpdateReward();
			dirty = false;
		}
	}
	
	void UpdateName()
	{
		if (null == _name)
		{
			return ;
		}

		string title = StringTable.instance.GetItem(StringTable.StringId.Menu_AchievementListName);
		string text = string.Format(title, _achievement.name);
		_name.Text = text;
	}
	
	void UpdateReward()
	{
		if (null == _rewardName)
		{
			return ;
		}
		
		// Reward types other than Cash and Item keep this generic string.
		StringTable.StringId strId = StringTable.StringId.Menu_PopUp_AchievementMissionReward;
		switch (_achievement.rewardType)
		{
			case AchievementData.eRewardType.Cash:
				strId = StringTable.StringId.Menu_PopUp_AchievementMissionRewardCash;
				break;
			case AchievementData.eRewardType.Item:
				strId = StringTable.StringId.Menu_PopUp_AchievementMissionRewardItem;
				break;
		}
		
		string strReward = StringTable.instance.GetItem(strId);
		string text = string.Format(strReward, _achievement.rewardText);
		_rewardName.Text = text;

		if (null != _rewardIcon)
		{
			// The reward type's numeric value selects the icon animation index.
			_rewardIcon.PlayAnim((int)_achievement.rewardType);
		}
	}
	
	public void OnOK()
	{
		Close();
	}

    public void Close()
    {
        // Each OK shows the next dequeued achievement in this same popup; only an empty queue ends
        // it.
        AchievementData achiev = GameManager.instance.achievementManager.DequeueComplete();
        if (null != achiev)
        {
            Begin(achiev);
        }
        else
        {
            GUIEventHandler.instance.EndPopup();
            if (null != scriptWithMethodToInvoke
                && 0 < methodToInvoke.Length)
            {
                scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
                // Cleared after use so the callback fires once per chain.
                scriptWithMethodToInvoke = null;
            }
        }
    }

}
