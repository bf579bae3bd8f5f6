/*
 * Fills the skill description panel for one skill: the name with its level, then either the price
 * and coin, a max-level label, or for event skills an expiry countdown, plus the description text
 * for the level. Refresh with a list item unpacks the item's data as a skill and falls back to
 * Reset for null. For event skills, a self-scheduled one-second timer runs until a new Refresh or
 * OnDisable cancels it.
 */
using System;
using UnityEngine;

[AddComponentMenu("Updater/Skill Desc")]
public class UIShopSkillDescUpdater : UIShopItemDescUpdater
{
	protected SkillAttribute _curSkill = null;

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		
		UpdateRequires( null );
	}
	
	/// <summary>
	/// 리스트 아이템의 스킬 정보로 갱신한다.
	/// </summary>
	public override void Refresh( UIListItem item )
	{
        SkillAttribute skill = null;
		if ( null != item && null != item.data )
		{
			skill = (SkillAttribute)item.data;
		}
		
		Refresh( skill );
	}

	/// <summary>
	/// 스킬 정보를 갱신한다.
	/// </summary>
	public void Refresh( SkillAttribute skill )
	{
		if ( null == skill )
		{
			Reset();
			return;
		}

		_curSkill = skill;
		
		// Stops any countdown started for the previous skill before one may start for this skill.
		CancelInvoke();

		int skillLevel = SaveData.GetSkillLevel( skill.id );

		UpdateName( skill );
		// Scales the expiry text in and the price and coin out for event skills, or the reverse,
		// so only one of the two shows.
		AutoTuneDesc( skill );
		
		if( skill.IsEventSkill == false )	//! Not Event Skill
		{
			// Below max level, the coin animation and the cost at the current level show. At max
			// level, the coin hides and the price label shows the max-level string at the
			// alternate position.
			if ( skillLevel < skill.maxLevel ) 
			{
                if( null != _coin ) 
				{
					_coin.Hide(false);
					_coin.PlayAnim( GetCoinAnimIndex( true, skill.coco ) );
				}
					
				if ( null != _price ) 
				{
					_price.Text = skill.GetCost( skillLevel ).ToString();
					_price.transform.localPosition = _pricePos;
				}
			}
			else
			{
				if ( null != _coin ) 
				{
					_coin.Hide(true);
				}

				if ( null != _price ) 
				{
					_price.Text = StringTable.instance.GetItem( StringTable.StringId.Shop_Skill_MaxLevel );
					_price.transform.localPosition = _priceAlterPos; 
				}
			}
		}
		else
		{
			Timer_ExpiredSkill();
		}

		if ( null != _desc ) 
		{
			_desc.Text = skill.GetSkillDescString( skillLevel );
		}
	}

	void OnDisable()
	{
		CancelInvoke();
	}
	
	private void Timer_ExpiredSkill()
	{
		// The remaining time is expiry minus last use, shown as hours, minutes and seconds. Once
		// last use reaches expiry, the parent is asked to refresh; otherwise the check runs again
		// in one second.
		TimeSpan expireTime = _curSkill.ExpiredTime - _curSkill.LastUsingTime;
		string time = string.Format(StringTable.instance.GetItem( StringTable.StringId.EventService_RewardSkill_ExpiredTime_Message ),
				expireTime.Hours, expireTime.Minutes, expireTime.Seconds);
		_expired.Text = time;

		if (_curSkill.LastUsingTime.CompareTo(_curSkill.ExpiredTime) >= 0)
		{
			transform.parent.SendMessage("Refresh");
		}
		else
		{
			Invoke("Timer_ExpiredSkill", 1.0f);
		}
		
	}

	
	// 스킬이름 처리
	protected void UpdateName( SkillAttribute skill ) 
	{
		string strName = string.Empty;
		if ( null != skill ) 
		{
			int skillLevel = SaveData.GetSkillLevel( skill.id );
			strName = GameEventHandler.GetSkillNameString(skill.displayName, skillLevel, skill.maxLevel );
		}
		
		if ( null != _name ) 
		{
			_name.Text = strName;
		}
	}
	
	// 기본 스탯 요구치 표시
	protected void UpdateRequires( SkillAttribute skill ) 
	{
		string text = string.Empty;
		int requires = 0;
		int value = 0;
		if ( null != skill ) 
		{
			int skillLevel = SaveData.GetSkillLevel( skill.id );
			StatUpgradeInfo statusInfo = skill.GetRequireStatus( skillLevel );
			if ( null != statusInfo )
			{
				// Walks every stat type from HEALTH up to TOTAL_COUNT and appends each positive
				// requirement. A requirement of 5 on HEALTH alone gives Required : HEALTH5;
				// further requirements are joined with commas.
				for ( StatUpgradeInfo.Type n = StatUpgradeInfo.Type.HEALTH; n < StatUpgradeInfo.Type.TOTAL_COUNT; n++ )
				{
					value = statusInfo.GetValue( n );
					if ( 0 < value )
					{
						if ( 0 == text.Length )
						{
							text += string.Format( "Required : {0}{1}", n.ToString(), value );
						}
						else
						{
							text += string.Format( ",{0}{1}", n.ToString(), value );
						}
						requires++;
					}
				}
			}
		}

		// No requirements give None. Requirements in every type collapse to All, followed by the
		// last value read.
		if ( 0 == requires ) 
		{
			text = string.Format( "Required : None" );
		}
		else if ( (int)StatUpgradeInfo.Type.TOTAL_COUNT == requires ) 
		{
			text = string.Format( "Required : All{0}", value );
		}
	}

    private void AutoTuneDesc(SkillAttribute skill) 
	{
        if (skill.IsEventSkill) 
		{
            _expired.transform.localScale = Vector3.one;
            _price.transform.localScale = Vector3.zero;
            _coin.transform.localScale = Vector3.zero;
        }
        else 
		{
            _expired.transform.localScale = Vector3.zero;
            _price.transform.localScale = Vector3.one;
            _coin.transform.localScale = Vector3.one;
        }
    }
}
