using UnityEngine;
using Smart.Service;

/// <summary>
/// ui panel boxer skin.
/// </summary>
public class UIPanelBoxerSkin : UIShopItemPanel 
{
	#region 구매 화면 Interface
    /// <summary>
    /// Init this instance.
    /// </summary>
	protected override void Init ()
	{
		base.Init();
		
		CreateItems();
	}
	
	/// <summary>
	/// Refresh this instance.
	/// </summary>
	public override void Refresh()
	{
		// 공격력 방어력 업데이트 적용
		if( null != _status )
		{
			// The enemy's upgrades are passed for all three slots.
			StatUpgradeInfo info = GameManager.instance.enemy.upgrades;
			
			_status.Reset();
			_status.Refresh( info, info, info );
		}
		
		if(_ShowItemIcon) RefreshItemIcons();
		
		// property는 currentselection이 없어도 업데이트 되야 한다.
		UIShopItem item = (UIShopItem) _ListItems.SelectedItem;

		// Properties update even without a selection, passing null.
		UpdateItemProperty( item ? item.itemInfo : null );		
	}
	
	/// <summary>
	/// raises the select shop item event.
	/// </summary>
	public override void OnSelectShopItem()
	{
		UIShopItem item = (UIShopItem) _ListItems.SelectedItem;
		
		UpdateItemProperty( item ? item.itemInfo : null );

	}

    /// <summary>
    /// Updates the item property.
    /// </summary>
    /// <param name='itemInfo'>
    /// Item info.
    /// </param>
	public override void UpdateItemProperty(ShopItemInfo itemInfo)
	{
		if( null == _desc )  return;
		
		string fee = StringTable.instance.GetItem( StringTable.StringId.Menu_Main_NewBoxer_Fee );

		int amount = GameManager.theAssociation.registrationFee;
  
        // A fee of 0 shows the free text in place of an amount.
        if( 0 == amount )
        { 
            string forFree = StringTable.instance.GetItem(     
                                StringTable.StringId.Menu_Main_NewBoxer_ForFree );

             _desc.Refresh( fee, forFree, false, false, string.Empty);
        }
        else
        {
             _desc.Refresh( fee, amount.ToString(), true, true, string.Empty );
        }
	}
	#endregion
	
	void OnRegister()
    {
        HSPHelper.Instance.CheckServiceProperties(delegate(HSPServiceProperties.HSPLaunchingState? service_state) {
                    // Registration proceeds only once the service reports Available; otherwise a
                    // message returns to the main menu.
                    if(service_state.HasValue == true && service_state.Value == HSPServiceProperties.HSPLaunchingState.Available )
                    {
                        GUIEventHandler.instance.OnRegisterBoxer();
                    }
                    else
                    {
                        UIMessageBox.instance.Begin(GUIEventHandler.instance.GotoMainMenu, GUIEventHandler.instance.GotoMainMenu, 
                            string.Empty, 
                            StringTable.instance.GetItem(StringTable.StringId.EventService_Common_Failed_Connect_Message), 
                            UIMessageBox.MessageType.OK);
                    }
                          
                });        
    }
	
	void OnBack()
    {
        GUIEventHandler.instance.BringInBoxerNamePanel();
    }
}
