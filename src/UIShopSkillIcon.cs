/*
 * Keeps one skill entry's badge and level label in the shop list in line with the saved skill
 * level. RefreshItemIcon, scheduled by the panel, runs UpdateIcon and then UpdateLevel. UpdateIcon
 * picks a locked, available or gift badge and rebuilds the badge only when the state changes.
 * UpdateLevel creates, removes or sets the level text. The skill is the list item's data, so
 * entries whose data is not a skill are skipped.
 */
using UnityEngine;

public class UIShopSkillIcon : UIListItem
{
	protected enum eIconState
	{
		Hide,
		Available,			//!< 배울 수 있는 능력
		Locked,				//!< 잠긴 능력
		EventReward,            //!< 이벤트 보상 능력....
	}

	protected GameObject    _gameObj;
	protected eIconState	_state;

	protected GameObject	_level;
	protected GameObject	_icon;
    /// <summary>
    /// Starts at int.MinValue so that no saved level can match it, and the first update with a
    /// positive level writes its text.
    /// </summary>
    protected int           _curLevel = int.MinValue;

	/// <summary>
	/// 스킬의 id 정보
	/// </summary>
	public virtual int id
	{
		get
		{
			if ( null == skill )
			{
				return -1;
			}
			return skill.id;
		}
	}

	/// <summary>
	/// 스킬을 반환함.
	/// </summary>
	public SkillAttribute skill
	{
		get { return ( null != data ) ? data as SkillAttribute : null; }
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void Awake()
	{
	    base.Awake();

		_gameObj = gameObject;
	}
	
	protected void CreateLevelText()
	{
		GameObject prefab = Constants.instance.shopItemIcon._level;
		
		_level = CommonAction.CreateGameObjectAndAttach( prefab, _gameObj );
	}

    /// <summary>
    /// 이 아이콘 상태갱신
    /// </summary>
	public virtual void RefreshItemIcon()
	{
		if ( null == skill )
		{
			return;
		}
		
		UpdateIcon();
		UpdateLevel();
	}
	
	protected void UpdateIcon()
	{
		GameObject prefab = null;
		eIconState state = eIconState.Hide;
		
		StatUpgradeInfo upgrade = GameManager.instance.player.upgrades;
		int skillLevel = SaveData.GetSkillLevel( skill.id );

		// A non-event skill below max level gets the locked badge when the player's upgrades lock
		// it, and the grayed badge otherwise. At max level the state stays Hide and no badge is
		// made.
		if( skill.IsEventSkill == false )
		{
			if ( skillLevel < skill.maxLevel ) 
			{
				if ( skill.IsLocked( upgrade ) ) 
				{
					state = eIconState.Locked;
					prefab = Constants.instance.shopItemIcon._locked;
				}
				else 
				{
					state = eIconState.Available;
					prefab = Constants.instance.shopItemIcon._grayed;
				}
			}
		}
		else    //Event Skill
		{
			state = eIconState.EventReward;
			prefab = Constants.instance.shopItemIcon._gift;
		}

		// When the state is unchanged, the current badge is kept and nothing is recreated.
		if ( state == _state ) 
		{
			return;
		}

		RemoveIcon();

		if ( null != prefab ) 
		{
			_icon = CommonAction.CreateGameObjectAndAttach( prefab, _gameObj );
			_icon.transform.localPosition += Constants.instance.shopItemIcon._offset;
		}


		_state = state;
	}

	protected void UpdateLevel()
	{
		int skillLevel = SaveData.GetSkillLevel( skill.id );
		string text = string.Empty;
		
		if ( null != _level )
		{
			// A non-event skill gets a level label only if it has several levels and at least
			// level one; otherwise an existing label is destroyed.
			if ( 1 == skill.maxLevel || 0 == skillLevel )
			{
				CommonAction.SafeDestroy( _level );
				_level = null;
			}
		}
		
		if(skill.IsEventSkill == false)
		{
			if ( null == _level && 1 < skill.maxLevel && 0 < skillLevel )
			{
				CreateLevelText();
			}
			
			if ( null == _level || _curLevel == skillLevel || 0 == skillLevel )
			{
				return;
			}
			
			text = GameEventHandler.GetSkillLevelString( skillLevel );
			
			_curLevel = skillLevel;
		}
		else
		{
			// For an event skill, the label is created once and set to the event level, and later
			// calls leave it alone.
			if( _level != null )	return;

			_curLevel = skill.EventSkillLevel;

			if (null == _level)
			{
				if (1 < skill.maxLevel)
				{
					CreateLevelText();
				}
				else
				{
					return;
				}
			}

			text = GameEventHandler.GetSkillLevelString(skill.EventSkillLevel);
		}
			
		if ( null != _level ) 
		{
			SpriteText[] components = _level.GetComponentsInChildren<SpriteText>();
			if ( null != components ) 
			{
				foreach ( SpriteText com in components )
				{
					com.Text = text;
				}
			}
		}
	}

	//! 이 아이콘을 없앤다
	public void RemoveIcon()
	{
		CommonAction.SafeDestroy( _icon );
		_icon = null;
	}

}
