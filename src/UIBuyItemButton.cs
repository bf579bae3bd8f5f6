/*
 * A shop button for one booster item, identified by boost type and item ID. On the first Update
 * after start, it looks up the ShopItemInfo and writes its price and name into child SpriteTexts.
 * A click checks the service launching state through HSPHelper. When the service is available, it
 * shows a yes/no confirmation built from the booster name and the item's first effect value, or a
 * max-level notice for XP boosters once the level cap is reached. Yes buys through GameManager and
 * No reopens the matching boost popup; an unavailable service shows a connection-failure box that
 * leads to the main menu.
 */
using UnityEngine;

public class UIBuyItemButton : UIButton
{
	public eBoosterType _BoostType;
	public int _ItemID;

	public GameObject _NameTextRoot;
	public GameObject _PriceTextRoot;

    /// <summary>
    /// Null until Update finds the shop entry.
    /// </summary>
    protected ShopItemInfo item;
	
	/// <summary>
	/// Marks the lookup as done even when ShopData or the item is missing, so it is never retried.
	/// </summary>
	protected bool _updated;

	private void UpdateText(GameObject parent, string str)
	{
		if (null == parent)
			return;
		
		SpriteText[] texts = parent.GetComponentsInChildren<SpriteText>();
		foreach (SpriteText txt in texts)
		{
			txt.Text = str;
		}
	}
	private void Update()
	{
		if (!m_started)
			return;
		
		if (!_updated)
		{
			if (null != ShopData.instance)
            {
                item = ShopData.instance.GetItemInfo(_BoostType, _ItemID);
                if (item != null)
                {
                    UpdateText(_PriceTextRoot, item.priceText);
                    UpdateText(_NameTextRoot, item.displayName);
                }
            }
			
			_updated = true;
		}
	}

	public override void OnInput( POINTER_INFO ptr )
	{
		if( !m_controlIsEnabled ) return;
		if( inputDelegate != null ) inputDelegate(ref ptr);

		switch( ptr.evt )
		{
		case POINTER_INFO.INPUT_EVENT.MOVE :
			if (m_ctrlState != CONTROL_STATE.OVER)
			{
				SetControlState(CONTROL_STATE.OVER);
				if (soundOnOver != null)
					soundOnOver.PlayOneShot(soundOnOver.clip);
			}
			break;
		case POINTER_INFO.INPUT_EVENT.PRESS :
		case POINTER_INFO.INPUT_EVENT.DRAG :
			SetControlState(CONTROL_STATE.ACTIVE);
			break;
		case POINTER_INFO.INPUT_EVENT.RELEASE :
		case POINTER_INFO.INPUT_EVENT.TAP :
			if (UIManager.instance.pointerType != UIManager.POINTER_TYPE.TOUCHPAD)
				SetControlState(CONTROL_STATE.OVER);
			else
				SetControlState(CONTROL_STATE.NORMAL);
			break;
		case POINTER_INFO.INPUT_EVENT.RELEASE_OFF :
			SetControlState(CONTROL_STATE.NORMAL);
			break;
		}

		base.OnInput( ptr );

		if ( repeat ? (m_ctrlState == CONTROL_STATE.ACTIVE) : (ptr.evt == whenToInvoke) )
		{
            if (ptr.evt == whenToInvoke)
            {
                if (soundOnClick != null)
                    soundOnClick.PlayOneShot(soundOnClick.clip);
            }
            // Without an item, a click only plays the sound and fires the change delegate.
            if (item != null)
            {
                HSPHelper.Instance.CheckServiceProperties(delegate(HSPServiceProperties.HSPLaunchingState? service_state){
                    // A null state counts as unavailable and goes to the failure branch.
                    if( ( service_state != null ) && ( service_state == HSPServiceProperties.HSPLaunchingState.Available ) )
                    {
                        // XP boosters are refused once the saved level reaches maxLevel, for
                        // example level 50 with a maximum of 50.
                        if (Constants.instance.maxLevel <= SaveData.GetLevel() && _BoostType == eBoosterType.XP)
                        {
                            UIMessageBox.instance.Begin(StringTable.StringId.Shop_MaxLevelLimit);
                        }
                        else
                        {
                            string message = StringTable.instance.GetItem(StringTable.StringId.UIText_Purchase_Check_Message);
                            // Only the first effect's value appears in the message; an item with
                            // no effects throws here.
                            var value = item.effects[0].GetValue();
                            string boostname = string.Empty;
                            // Types other than COIN and XP leave the name empty.
                            switch (_BoostType)
                            {
                                case eBoosterType.COIN:
                                    boostname = StringTable.instance.GetItem(StringTable.StringId.Item_BoostTypeName_COIN);
                                    break;
                                case eBoosterType.XP:
                                    boostname = StringTable.instance.GetItem(StringTable.StringId.Item_BoostTypeName_XP);
                                    break;
                            }
                            // The booster name fills slot 0 and the effect value fills slot 1 of
                            // the check message.
                            message = string.Format(message, boostname, value);
                            UIMessageBox.instance.Begin(OnBuy, OnCancel, string.Empty, message, UIMessageBox.MessageType.YESNO);
                        
                        }
                    }
                    else // Blocking 상태일때 아이템구입 On/Off
                    {
                        // Both buttons of this OK box go to the main menu.
                        UIMessageBox.instance.Begin(GUIEventHandler.instance.GotoMainMenu, GUIEventHandler.instance.GotoMainMenu,
						string.Empty, StringTable.instance.GetItem(StringTable.StringId.EventService_Common_Failed_Connect_Message), UIMessageBox.MessageType.OK);
                        return;
                    }
                });
            }

			// Fires whether or not an item was found, once the service check has been requested.
			if (changeDelegate != null)
				changeDelegate(this);
		}
	}
	private void OnBuy()
	{
		// Passes the booster type and the item found in Update to GameManager.BuyItem.
		GameManager.instance.BuyItem(_BoostType, item);
	}
	private void OnCancel()
	{
		// A No answer reopens the buy popup for the same booster type.
		switch (_BoostType)
		{
		case eBoosterType.COIN:
			GUIEventHandler.instance.PopupBuyCoinBoost();
			break;
		case eBoosterType.XP:
			GUIEventHandler.instance.PopupBuyXpBoost();
			break;
		}
	}


    void OnServiceStateChecked(HSPServiceProperties.HSPLaunchingState? service_state)
    {
        if( ( service_state != null ) && ( service_state == HSPServiceProperties.HSPLaunchingState.Available ) )
        {
            if (Constants.instance.maxLevel <= SaveData.GetLevel() && _BoostType == eBoosterType.XP)
            {
                UIMessageBox.instance.Begin(StringTable.StringId.Shop_MaxLevelLimit);
            }
            else
            {
                string message = StringTable.instance.GetItem(StringTable.StringId.UIText_Purchase_Check_Message);
                var value = item.effects[0].GetValue();
                string boostname = string.Empty;
                switch (_BoostType)
                {
                    case eBoosterType.COIN:
                        boostname = StringTable.instance.GetItem(StringTable.StringId.Item_BoostTypeName_COIN);
                        break;
                    case eBoosterType.XP:
                        boostname = StringTable.instance.GetItem(StringTable.StringId.Item_BoostTypeName_XP);
                        break;
                }
                message = string.Format(message, boostname, value);
                UIMessageBox.instance.Begin(OnBuy, OnCancel, string.Empty, message, UIMessageBox.MessageType.YESNO);
            
            }
        }
        else // Blocking 상태일때 아이템구입 On/Off
        {
            UIMessageBox.instance.Begin(GUIEventHandler.instance.GotoMainMenu, GUIEventHandler.instance.GotoMainMenu,
			string.Empty, StringTable.instance.GetItem(StringTable.StringId.EventService_Common_Failed_Connect_Message), UIMessageBox.MessageType.OK);
            return;
        }

    }
}
