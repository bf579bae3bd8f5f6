/*
 * Specialises the item panel for skills. The list is built from a sorted copy of the skill
 * manager's skills. Selection, refresh and purchase drive the skill description, the
 * buy-or-upgrade button, the preview button and a live preview on the player. Selecting a skill
 * plays its preview unless that skill is already playing with reserved actions left, and disabling
 * the panel stops the preview and restores the player. Buying passes the same service-state check
 * as the base panel, then buys level one or opens the upgrade popup.
 */
using System;
using UnityEngine;

/// <summary>
/// 스킬 패널
/// </summary>
public class UIShopSkillPanel : UIShopItemPanel
{
	public GameObject       _LevelTextPrefab;

	public struct LEVELTEXT_INFO 
	{
		public GameObject	gameObject;
		public PackedSprite[] sprites;
		public SpriteText[]	texts;
	};

	protected UIShopSkillDescUpdater	_skillDesc;
	protected UIButton					_btnPreview;
	protected SpriteTextHelper _helperBuyBtn;
	protected SkillAttribute			_previewSkill;
	public UIStatusUpdater status;

	protected override void Awake()
	{
		// The first button whose name contains Preview becomes the preview button. The buy
		// button's text helper is kept so its label can switch between Buy and Upgrade.
		base.Awake();

		_skillDesc = GetComponentInChildren<UIShopSkillDescUpdater>();
		UIButton[] buttons = GetComponentsInChildren<UIButton>();
		
		foreach ( UIButton button in buttons )
		{
			if ( button.name.Contains( "Preview" ) )
			{
				_btnPreview = button;
				break;
			}
		}

		if ( null != _btnBuy )
		{
			_helperBuyBtn = _btnBuy.GetComponentInChildren<SpriteTextHelper>();
		}
	}

	protected override void CreateItems()
	{
		if ( _created ) 
		{
			return;
		}

		SkillManager skillManager = GameManager.instance.skillManager;
		// Sorts a copy so the manager's own array keeps its order; Array.Sort uses the skills' own
		// comparison.
		SkillAttribute[] skills = new SkillAttribute[skillManager._skills.Length];
		skillManager._skills.CopyTo( skills, 0 );
		Array.Sort( skills );

		foreach ( SkillAttribute skill in skills )
		{
			if ( skill.hide )
			{
				continue;
			}
			GameObject prefab = skill.GetIconPrefab();
			if ( null == prefab )
			{
				continue;
			}
			UIListItem item = _ListItems.CreateItem( prefab );
			item.data = skill;

			// Removes an STH_SkillName child from each created entry.
			Transform skillName = item.transform.FindChild("STH_SkillName");
			if ( null != skillName )
			{
				CommonAction.SafeDestroy( skillName.gameObject );
			}
		}
		
		_created = true;
	}

	protected override void UpdateBuyBtn()
	{
		bool show = false;
		StringTable.StringId btnStrId = StringTable.StringId.Menu_Button_Buy;

		if ( null != _ListItems.SelectedItem ) 
		{
			SkillAttribute skill = (SkillAttribute)_ListItems.SelectedItem.data;
			// Event skills never show Buy. Other skills show it below _MaxLevel, labelled Buy at
			// level 0 and Upgrade above that, so level 2 of 3 shows Upgrade.
			if(skill.IsEventSkill == false)
			{
				int skillLevel = SaveData.GetSkillLevel( skill.id );
				show = ( skillLevel < skill._MaxLevel );

				if( 0 < skillLevel )
				{
					btnStrId = StringTable.StringId.Menu_Button_Upgrade;
				}
			}
		}

		HideButton( _btnBuy, show );

		if( show && (null != _helperBuyBtn) )
		{
			_helperBuyBtn.stringId = btnStrId;
			_helperBuyBtn.Refresh();
		}
	}

    protected override void OnEnable()
    {
		base.OnEnable();

		// Selects the first skill when the base enable left nothing selected, because this class's
		// Refresh does not select one.
		if( null == _ListItems.SelectedItem )
		{
			_ListItems.SetSelectedItem ( 0 );
			OnSelectShopItem();
		}        
    }

	protected void UpdatePreviewBtn()
	{
		if ( null == _btnPreview )
		{
			return;
		}

		bool show = false;
		SkillAttribute skill = GetSelectedSkill();
		if ( null != skill )
		{
			show = skill.preview;
		}

		_btnPreview.gameObject.SetActiveRecursively( show );		
		_btnPreview.controlIsEnabled = show;
	}

	/// <summary>
	/// Left empty so the base description updater is not used; UpdateSkillDesc handles the skill
	/// text instead.
	/// </summary>
	public override void UpdateItemProperty( ShopItemInfo itemInfo )
	{
	}	

	/// <summary>
	/// Replaces the base stat computation: only the icons, the description, both buttons and the
	/// public status updater are refreshed.
	/// </summary>
	public override void Refresh()
	{
		RefreshItemIcons();  
		UpdateSkillDesc( GetSelectedSkill() );
		UpdateBuyBtn();
		UpdatePreviewBtn();

		if ( null != status )
		{
			status.Refresh();
		}
	}
	
	/// <summary>
	/// 스킬 아이콘 상태 새로 갱신
	/// </summary>
	public override void RefreshItemIcons()
	{
		for ( int i = 0; i < _ListItems.Count; ++i )
		{
			UIListItem item = _ListItems.GetItem(i);
			if ( null != item ) 
			{
				item.Invoke( "RefreshItemIcon", 0.0f );
			}
		}
	}
	
	public void UpdateSkillDesc( SkillAttribute skill )
	{
		if ( null == _skillDesc )
		{
			return;
		}

		_skillDesc.Refresh( skill );
	}
	
	public override void Back()
	{
        // Clears the Skill new-notice flag, then returns to the shop item menu without the base
        // panel's shop-mode handling.
        SaveData.SetNoticeNew("Skill", false);
		GUIEventHandler.instance.OnShopItemBack();
	}
	
	public override void OnSelectShopItem()
	{
		// Unlike the base version there is no duplicate check, so every selection event updates
		// the panel and may replay the preview.
		SkillAttribute skill = GetSelectedSkill();

		UpdateSkillDesc( skill );
		UpdateBuyBtn();
		UpdatePreviewBtn();
		
		PlayPreview( skill );
	}

	public void OnBuyBtn()
	{
		SkillAttribute skill = GetSelectedSkill();
		if ( null == skill )
		{
			return;
		}

		HSPHelper.Instance.CheckServiceProperties( ( HSPServiceProperties.HSPLaunchingState? service_state ) =>
												   {
													   if ( service_state != null && service_state.Value == HSPServiceProperties.HSPLaunchingState.Available )
													   {
														   // The level is read inside the callback, so it
														   // reflects the state when the check returns.
														   int skillLevel = SaveData.GetSkillLevel( skill.id );
														   
														   if ( 0 == skillLevel ) 
														   {
															   GameManager.instance.BuySkill( skill.id );
														   }
														   else 
														   {
															   GUIEventHandler.instance.PopupSkillUpgrade( skill );
														   }
													   }
													   else 
													   {
														   UIMessageBox.instance.Begin( GUIEventHandler.instance.GotoMainMenu, GUIEventHandler.instance.GotoMainMenu,
																						string.Empty, StringTable.instance.GetItem( StringTable.StringId.EventService_Common_Failed_Connect_Message ), UIMessageBox.MessageType.OK );
													   }
												   } );
	}

	public void OnPreviewBtn()
	{
		SkillAttribute skill = GetSelectedSkill();
		if ( null == skill )
		{
			return;
		}
		
		GameManager.instance.skillManager.Preview( skill );
	}

	protected SkillAttribute GetSelectedSkill()
	{
		if ( null == _ListItems.SelectedItem )
		{
			return null;
		}
		
		SkillAttribute skill = (SkillAttribute)_ListItems.SelectedItem.data;
		return skill;
	}
	
	/// <summary>
	/// Replaces the base cleanup entirely, so item icons are not removed and the base selection
	/// cache is kept; only the preview is stopped.
	/// </summary>
	protected override void OnDisable()
	{
		if ( !m_started )
		{
			return;
		}

		StopPreview();
	}
	
	protected void PlayPreview( SkillAttribute skill )
	{
		Athlete player = GameManager.instance.player;
		
		// The same skill with actions still queued keeps playing. Otherwise the queued actions are
		// cleared and the player relaxes before the new preview starts.
		if ( _previewSkill == skill && 0 < player.reservedActionCount )
		{
			return;
		}
		
		player.ResetReservedActions();
		player.Relax( true );
		
		GameManager.instance.skillManager.Preview( skill );
		
		_previewSkill = skill;
	}
	
	protected void StopPreview()
	{
		Athlete player = GameManager.instance.player;
		player.ResetReservedActions();
		player.maxActionCount = 1;
		player.Relax( true );
		player.EnableForceAction(false);
		
		_previewSkill = null;
	}	

	public override void OnPurchaseSuccess()
	{
		// The base call already refreshes the icons and the buy button; the description is then
		// refreshed for the new level.
		base.OnPurchaseSuccess();
		
		SkillAttribute skill = GetSelectedSkill();
		UpdateSkillDesc( skill );
		UpdateBuyBtn();

        RefreshItemIcons();
	}
}
