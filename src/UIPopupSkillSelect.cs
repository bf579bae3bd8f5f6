/*
 * Popup listing the mega punch skills for selection. CreateItems adds one item per skill that has
 * an icon prefab, gives skills with a maxLevel above 1 a level label, and selects the saved skill.
 * RefreshIcons puts a lock overlay on untrained non-event skills and a gift overlay on event
 * skills. OnEnable builds the list once after startup, then refreshes overlays and labels. Update
 * rebuilds whenever the list is empty, which is how OnDisable leaves it. OnSkillSelected applies
 * the choice, sending untrained non-event skills to a separate handler. Close broadcasts
 * OnSkillChanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPopupSkillSelect : UIPanel
{
	public	GameObject		_LevelTextPrefab;
	public	UIAreaList		listItems;

	protected bool			created			= false;
	/// <summary>
	/// Maps each list item to the overlay attached to it, lock or gift; one entry per item, so an
	/// overlay is made only once.
	/// </summary>
	protected Dictionary<UIListItem, GameObject>			lockedItems		= new Dictionary<UIListItem, GameObject>();
	/// <summary>
	/// For each skill, its level label object with its sprites and texts, so UpdateLevelTexts can
	/// change them without searching again.
	/// </summary>
	protected Dictionary<SkillAttribute, LEVELTEXT_INFO>	_levels			= new Dictionary<SkillAttribute, LEVELTEXT_INFO>();

	//==============================================
	// Use this for initialization
	//==============================================
	void	OnEnable()
	{
		// Enabling before the panel has started does nothing here; Update's empty-list check then
		// builds the items.
		if(false == m_started)
		{
			return;
		}

		if(!created)
		{
			CreateItems();
		}

		RefreshIcons();
		UpdateLevelTexts();
	}

	void	Update()
	{
		// While the list is empty, a rebuild is tried every frame until CreateItems adds an item.
		if( 0 == listItems.Count )
		{
			CreateItems();
			UpdateLevelTexts();
		}
	}

	void	OnDisable()
	{
		listItems.ClearList(true);
	}

	public struct	LEVELTEXT_INFO
	{
		public GameObject	gameObject;
		public PackedSprite[]	sprites;
		public SpriteText[]	texts;
	}

	void	CreateItems()
	{
		listItems.ClearList(true);

		int				curSkillID		= SaveData.GetMegaPunchSkill();
		SkillAttribute	curSkill		= GameManager.instance.skillManager.GetSkillAttribute(curSkillID);

		// Stays -1 when the saved skill has no list entry, and then nothing is selected.
		int				curIndex		= -1;
		foreach (SkillAttribute skill in GameManager.instance.skillManager.megapunches)
		{
			GameObject	prefab	= skill.GetIconPrefab();
			if (null == prefab)
			{
				continue;
			}

			UIListItem	item	= listItems.CreateItem(prefab);
			if (null != item)
			{
				item.data	= skill;
			}

			if(skill.maxLevel > 1)
			{
				int	curLevel			= SaveData.GetSkillLevel(skill.id);
				LEVELTEXT_INFO textInfos = new LEVELTEXT_INFO();
				textInfos.gameObject	= CommonAction.CreateGameObjectAndAttach(_LevelTextPrefab, item.gameObject);
				textInfos.sprites		= textInfos.gameObject.GetComponentsInChildren<PackedSprite>();
				textInfos.texts			= textInfos.gameObject.GetComponentsInChildren<SpriteText>();

				// Level 0 deactivates and hides the label and leaves its text as it was; any other
				// level writes the formatted level string.
				bool	isZero	= (curLevel == 0);
				string	str		= isZero ? string.Empty : GameEventHandler.GetSkillLevelString(curLevel);
				textInfos.gameObject.SetActiveRecursively(!isZero);

				foreach (PackedSprite sprite in textInfos.sprites)
				{
					sprite.Hide(isZero);
				}
				foreach (SpriteText text in textInfos.texts)
				{
					text.Hide(isZero);
					if(!isZero)
					{
						text.Text	= str;
					}
				}

				_levels[skill]	= textInfos;
			}

			if (curSkill == skill)
			{
				// The item just added is the last one, so its index is Count - 1.
				curIndex	= listItems.Count - 1;
			}
		}

		if (-1 != curIndex)
		{
			listItems.SetSelectedItem(curIndex);
		}

		RefreshIcons();

		// created is true only when at least one item was made, so an empty result lets OnEnable
		// try again.
		created	= (0 < listItems.Count);
	}

	protected	void	UpdateLevelTexts()
	{
		for(int ii = 0; ii < listItems.Count; ++ii)
		{
			UIListItem	item	= listItems.GetItem(ii);
			SkillAttribute	skill	= item.data as SkillAttribute;
			if(!_levels.ContainsKey(skill))
			{
				continue;
			}

			LEVELTEXT_INFO info	= _levels[skill];

			int		level	= 0;
			// Event skills show their event level instead of the saved level.
			if (!skill.IsEventSkill)
			{
				level	= SaveData.GetSkillLevel(skill.id);
			}
			else
			{
				level	= skill.EventSkillLevel;
			}

			bool	isZero	= (level == 0);
			string	str		= isZero ? string.Empty : GameEventHandler.GetSkillLevelString(level);
			info.gameObject.SetActiveRecursively(!isZero);

			foreach(PackedSprite sprite in info.sprites)
			{
				sprite.Hide(isZero);
			}
			foreach(SpriteText text in info.texts)
			{
				text.Hide(isZero);
				if(!isZero)
				{
					text.Text	= str;
				}
			}
		}
	}
	
	public void	OnSkillSelected()
	{
		if(null == listItems.SelectedItem)
		{
			return;
		}

		SkillAttribute	skill	= listItems.SelectedItem.data as SkillAttribute;
		// A non-event skill with an entry in lockedItems counts as untrained and goes to
		// OnSelectSkillUntrained instead of being selected.
		if (!skill.IsEventSkill && lockedItems.ContainsKey(listItems.SelectedItem))
		{
			GUIEventHandler.instance.OnSelectSkillUntrained();
			return;
		}

		if( null == skill || skill.type != eSkillType.MEGAPUNCH )
		{
			return;
		}

		GameManager.instance.skillManager.Select(GameManager.instance.player, skill.id);
	}

	public void	RefreshIcons()
	{
		for(int i=0; i < listItems.Count; ++i)
		{
			GameObject lockPrefab			= Constants.instance.shopItemIcon._locked;
			Vector3    lockPosition			= Constants.instance.shopItemIcon._offset;
			UIListItem info					= listItems.GetItem(i);
			SkillAttribute	skill			= info.data as SkillAttribute;
			if (!skill.IsEventSkill)
			{
				// A saved level of 0 means untrained. The lock is added once, and it is destroyed
				// and removed when the skill later has a level.
				bool lockActive						= (SaveData.GetSkillLevel(skill.id) == 0)? true : false;

				if(lockActive) {
					if(!lockedItems.ContainsKey(info)) {
						GameObject lockObject	= CommonAction.CreateGameObjectAndAttach(lockPrefab, info.gameObject);

						if(null != lockObject) {
							lockObject.transform.localPosition += lockPosition;
						}

						lockedItems.Add(info, lockObject);
					}
				} else {
					if(lockedItems.ContainsKey(info)) {
						CommonAction.SafeDestroy(lockedItems[info]);
						lockedItems.Remove(info);
					}
				}
			}
			else
			{

				// Event skills get a gift overlay, kept in the same dictionary so it is made once.
				lockPrefab	= Constants.instance.shopItemIcon._gift;

				if(!lockedItems.ContainsKey(info)) {
					GameObject lockObject	= CommonAction.CreateGameObjectAndAttach(lockPrefab, info.gameObject);
					if(null != lockObject) {
						lockObject.transform.localPosition += lockPosition;
					}

					lockedItems.Add(info, lockObject);
				}
			}
		}
	}

	public void	Close()
	{
		GUIEventHandler.instance.EndPopup();
		// The broadcast comes after ending the popup so the panel underneath can react to the
		// changed skill.
		GUIEventHandler.instance.BroadcastMessageToCurrentPanel("OnSkillChanged");
	}

	public void	GotoStore()
	{
		GUIEventHandler.instance.GotoStore();
		GUIEventHandler.instance.BringInShopSkillPanel();
	}
}
