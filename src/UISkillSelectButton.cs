using UnityEngine;

/// <summary>
/// Skills Megapunch button control script
/// need to chage skill icon base on equiped skill
/// need to update Notification display base on new skill gotcha
/// </summary>
public class UISkillSelectButton : UIButton
{
	public PackedSprite icon;
	public PackedSprite notice;
	
	protected bool dirty;

	protected override void Awake()
	{
		base.Awake();

		// Forces the first Update to fill the icon and notice.
		dirty = true;
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		// The first OnEnable comes before Start, and Awake has already set dirty, so only later
		// re-enables need this.
		if (false == m_started)
			return;

		// Skips edit-mode enables so no game data is read in the editor.
		if (false == Application.isPlaying)
			return;

		dirty = true;
	}

	void Update()
	{
		if (dirty == true)
		{
			RefreshIcon();
			RefreshNotice();

			dirty = false;
		}
	}

	void RefreshNotice()
	{
		if (null == notice)
			return;

		bool hide = true;

		// The notice shows only while no mega punch is equipped and at least one mega punch skill
		// has a level above zero.
		if (GameManager.instance.player.megaPunchData == null)
		{
			foreach (SkillAttribute skill in GameManager.instance.skillManager.megapunches)
			{
				if (0 < SaveData.GetSkillLevel(skill.id))
				{
					hide = false;
					break;
				}
			}
		}

		notice.Hide(hide);
	}

	/// <summary>
	/// need to chage skill icon base on equiped skill
	/// </summary>
	public void RefreshIcon()
	{
		if (null == icon)
			return;

		int currSkillID = SaveData.GetMegaPunchSkill();
		SkillAttribute currSkillData = GameManager.instance.skillManager.GetSkillAttribute(currSkillID);

		// -1 means no equipped skill; the icon is hidden.
		if (currSkillID == -1 || currSkillData == null)
		{
			icon.Hide(true);
			return;
		}

		MegaPunchData mpData = Constants.instance.GetMegaPunchData(currSkillData.megapunchID);
		// When there is no mega punch data the icon is left as it was.
		if (mpData == null)
			return;

		icon.Hide(false);
		icon.PlayAnim(mpData.name);
	}

	/// <summary>
	/// need to update Notification display base on new skill gotcha
	/// </summary>
	public void OnSkillChanged()
	{
		RefreshIcon();
		RefreshNotice();
	}

	private void OnClick()
	{
		// With the notice showing, the player first sees the ready message, and skill select opens
		// after OK.
		if (null == notice || notice.IsHidden())
		{
			GUIEventHandler.instance.PopupSkillSelect();
		}
		else
		{
			string title = StringTable.instance.GetItem(StringTable.StringId.Tuto_MegaPunch_Ready_Title);
			string desc = StringTable.instance.GetItem(StringTable.StringId.Tuto_MegaPunch_Ready_Desc);
			UIMessageBox.instance.Begin(OnNoticeOK, null, title, desc, UIMessageBox.MessageType.OK);
		}
	}

	private void OnNoticeOK()
	{
		GUIEventHandler.instance.PopupSkillSelect();
	}
}
