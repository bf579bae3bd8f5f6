/*
 * Drives a shop panel that lists items of one type in a scroll list. It shows the selected item's
 * stats, description and buy button, and places the player and main camera at markers under the
 * shop root. Awake wires the list's select callback and the child buttons to this panel. Init or
 * Show then builds the list entries from shop data. OnEnable and Refresh recompute the status
 * display, select the first entry when nothing is selected and refresh the icons. Selection
 * changes arrive in OnSelectShopItem, which caches the chosen info in _selectedItem so that
 * repeated notifications for the same item do nothing.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 내부에 UIScrollList를 Child로 가지고 있으며 관련된 버튼들을 제어합니다.
/// </summary>
public class UIShopItemPanel : UIPanel
{
	/// <summary>
	/// Which item category the list holds. Show compares against it to decide whether the list must
	/// be rebuilt, and several switches use it to give TRAINING its own behaviour.
	/// </summary>
	public ShopItemInfo.ItemType _ItemType;									//!< 보여줄 아이템 타입

    public UIScrollList _ListItems;												//!< 아이템들 보여줄 리스트

    public bool _ShowItemIcon = true;											//!< 아이템의 아이콘을 생성함.


    /// <summary>
    /// Guards CreateItems so the list is built only once; DeleteItems clears it so the next
    /// CreateItems rebuilds the list for a new type.
    /// </summary>
    protected bool					_created = false;							//!< 생성됨.
	protected UIStatusUpdater		_status;									//!< 스탯 표시
    protected UIShopItemDescUpdater _desc;										//!< 설명 표시.

	/// <summary>
	/// Every text updater under the panel, collected in Awake; they receive the training-success
	/// and purchase-success messages.
	/// </summary>
	protected UITextUpdater[]		_texts;

    /// <summary>
    /// The last info handled by OnSelectShopItem. It is cleared on disable and by DeleteItems, so
    /// the next Refresh selects the first entry again.
    /// </summary>
    protected ShopItemInfo			_selectedItem = null;						//!< 현재 선택된 아이템
	protected UIButton				_btnBuy;

	protected bool                  dirty = false;

    /// <summary> 패널을 초기화합니다. </summary>
    protected override void Init()
    {
        // The list is built before Refresh because Refresh selects index 0 and reads the selected
        // entry.
        base.Init();
        CreateItems();

		Refresh();
    }

    /// <summary>
    /// Awake
    /// </summary>
	protected virtual void Awake() 
	{
		_status = GetComponentInChildren<UIStatusUpdater>();
		if ( null != _status )
		{
			// Turns off the status updater's own refresh on enable; Refresh here feeds it the
			// level, upgrade and applied values instead.
			_status.refreshOnEnable = false;
		}

		_texts = GetComponentsInChildren<UITextUpdater>();
		_desc = GetComponentInChildren<UIShopItemDescUpdater>();


		if ( null != _ListItems )
		{
			// Routes list selection to OnSelectShopItem by its name, so renaming that method stops
			// selection from reaching this panel.
			_ListItems.scriptWithMethodToInvoke = this;
			_ListItems.methodToInvokeOnSelect = "OnSelectShopItem";
		}


		// Buttons that name a method get this panel as their target. The first button whose name
		// contains Buy becomes _btnBuy, which UpdateBuyBtn shows or hides.
		UIButton[] buttons = GetComponentsInChildren<UIButton>();
		foreach ( UIButton button in buttons )
		{
			if ( !string.IsNullOrEmpty( button.methodToInvoke ) )
			{
				button.scriptWithMethodToInvoke = this;
			}

			if ( null == _btnBuy && button.name.Contains( "Buy" ) )
			{
				_btnBuy = button;
			}
		}
	}

	// 어느방에서는 장비창 보여줄때마다 이 함수콜
	public void Show( ShopItemInfo.ItemType type )
	{
		// The list is rebuilt only when the type changes. DeleteItems must run before _ItemType
		// changes and CreateItems after it, because CreateItems reads _ItemType and does nothing
		// while _created is set.
		if ( type != _ItemType ) 
		{
			DeleteItems();

			_ItemType = type;	
			CreateItems();
		}

		UpdateTransforms(type);
		
		// start bring in 
		UIPanelManager.instance.BringIn(this);
	}

	/// <summary>
	/// Moves the player to the shared Player_Common marker and the main camera to a marker named
	/// Camera_ plus the type name, for example Camera_GLOVES for GLOVES, so each type needs a
	/// matching child under the shop root.
	/// </summary>
	protected void UpdateTransforms( ShopItemInfo.ItemType type )
	{
		// set start position
		Transform parent = Constants.instance.ShopTM;
		
		Transform childPlayer = parent.FindChild("Player_Common" );
		Transform transformPlayer = GameManager.instance.player.transform;
		transformPlayer.position = childPlayer.position;
		transformPlayer.rotation = childPlayer.rotation;
		
		Transform childCamera = parent.FindChild(string.Format("Camera_{0}", type.ToString() ) );
		Transform transformCamera= Camera.mainCamera.transform;
		transformCamera.position = childCamera.position;
		transformCamera.rotation = childCamera.rotation;
	}

	protected virtual void OnEnable()
	{
		// Until the panel has started, the handler re-invokes itself by name after 0.1 seconds
		// instead of running, so the state from Awake and Init is ready when it goes on.
		if ( !m_started )
		{
			Invoke( "OnEnable", 0.1f );
			return;
		}

		// Clears the globally selected shop item, then scrolls the list to the top, repositions
		// the player and camera, and refreshes.
		if ( null != GUIEventHandler.instance ) 
		{
			GUIEventHandler.instance.selectedShopItem = null;
		}

		_ListItems.ScrollListTo( 0.0f );
		
		UpdateTransforms( _ItemType ); 

		Refresh();

        AudienceManager.instance.Show(true);
	}

	protected virtual void OnDisable()
	{
		// A panel disabled before it started skips all cleanup.
		if ( !m_started )
		{
			return;
		}

		switch ( _ItemType ) 
		{
		// For the gloves type, the player's reserved actions are cleared, the action cap is set to
		// 1 and the player relaxes before the panel goes away.
		case ShopItemInfo.ItemType.GLOVES:
			GameManager.instance.player.ResetReservedActions();
			GameManager.instance.player.maxActionCount = 1;
			GameManager.instance.player.Relax(true);
			break;
		}

		RemoveItemIcons();
		// Clearing the cached selection makes the next Refresh select the first entry again.
		_selectedItem = null;
	}

	/// <summary>
	/// Status 갱신, 선택 시작
	/// </summary>
	public virtual void Refresh()
	{
		if ( null != _status )
		{
			StatUpgradeInfo status = SaveData.GetLevelStatus();
			StatUpgradeInfo upgrade = SaveData.GetUpgrade();
			StatUpgradeInfo friendPower = SaveData.GetFriendPower();
            // The base value is upgrades plus level stats plus friend power; applied is a copy with
            // the worn items added, so the display can show base, upgrade and total apart.
            upgrade.Add(status);
            upgrade.Add(friendPower);//友達レベルの計算
			StatUpgradeInfo applied = upgrade.Clone();

			// Training uses the saved worn items, while every other type uses the shop data's
			// current wearings.
			int[] wearings = null;

			switch ( _ItemType ) 
			{
			case ShopItemInfo.ItemType.TRAINING:
				wearings = SaveData.GetWearingItems();
				break;
			default:
				wearings = ShopData.instance.currentWearings;
                    break;
			}

			if ( null != wearings ) 
			{
				ShopData.ApplyItemEffect( applied, wearings );
			}

			// The status display is reset, then given the level stats, the upgrade total and the
			// total with worn items applied.
			_status.Reset();
			_status.Refresh( status, upgrade, applied );
		}
		
		if ( null == _selectedItem )
        {
			_ListItems.SetSelectedItem(0);

            // 선택 이벤트 대신 OnSelectShopItem 호출로 Refresh Icon 대응
			OnSelectShopItem();
        }
		
		// The cast assumes every list entry is a UIShopItem. An empty selection passes null on,
		// which clears the description.
		UIShopItem item = (UIShopItem)_ListItems.SelectedItem;
		UpdateItemProperty( ( null != item ) ? item.itemInfo : null );
		UpdateBuyBtn();
		
		if ( _ShowItemIcon )
		{
			RefreshItemIcons();
		}
		
	}

	/// <summary>
	/// 아이템들(UIShopItem) 생성
	/// </summary>
	protected virtual void CreateItems()
	{
		// Entries with no icon prefab or with hide set are skipped. Each created list entry keeps
		// its ShopItemInfo in data, which selection and the set shortcut later read back.
		if ( _created )
		{
			return;
		}

		ShopData data = ShopData.instance;
		// Returning here without setting _created lets a later call try again.
		if ( null == data )
		{
			Debug.Log("We don't have the shop info");
			return;
		}

		ArrayList itemList = data.GetItemsByType( _ItemType );
		if ( null == itemList ) 
		{
			Debug.Log("There is no " + _ItemType.ToString() + " type items" );
			return;
		}

		foreach ( ShopItemInfo item in itemList )
		{
			GameObject prefab = item.GetIconPrefab();
			if ( null == prefab || item.hide )
			{
				continue;
			}

			UIListItem scrollItem = _ListItems.CreateItem( prefab );
			if ( null == scrollItem ) 
			{
				Debug.Log("Why me break!!!");
				continue;
			}

			scrollItem.data = item;
		}
		
		_created = true;
	}

	private void DeleteItems()
	{
		_selectedItem = null;
		
		// ClearList(true) removes every entry; _created is reset so that CreateItems can run
		// again.
		_ListItems.ClearList( true );
		
		_created = false;
	}

	/// <summary>
	/// 착용상태 새로 갱신
	/// </summary>
	public virtual void RefreshItemIcons()
	{
		// Each entry's RefreshItemIcon is scheduled by name with zero delay rather than called
		// directly, so list entries need a method of that name.
		for ( int i = 0; i < _ListItems.Count; ++i )
		{
			UIListItem item = _ListItems.GetItem(i);
			if ( null != item ) 
			{
				item.Invoke( "RefreshItemIcon", 0.0f );
			}
		}
	}

	public void RemoveItemIcons()
	{
		for ( int i = 0; i < _ListItems.Count; ++i )
		{
			UIListItem item = _ListItems.GetItem(i);
			if ( null != item ) 
			{
				// Schedules each entry's RemoveIcon by name in the same way.
				item.Invoke( "RemoveIcon", 0.0f );
			}
		}
	}

	protected virtual void UpdateBuyBtn()
	{
		bool show = false;

                UIShopItem item = (UIShopItem)_ListItems.SelectedItem;
		if ( null != item )
		{
                    ShopItemInfo info = item.itemInfo;

			// Training shows Buy whenever it is purchasable, so it can be bought again. Other
			// types also need purchased to be false: an owned, purchasable glove hides the button,
			// while a purchasable training still shows it.
			switch ( _ItemType ) 
			{
			case ShopItemInfo.ItemType.TRAINING: // 훈련
				show = info.purchasable;
				break;
			default:
				if ( !info.purchased ) 
				{
                            show = info.purchasable;
				}
				break;
			}
		}

		HideButton( _btnBuy, show );
	}

	/// <summary>
	/// Shows or hides a button in three ways at once: active state, input enabling, and a scale of
	/// one or zero. A null button is ignored.
	/// </summary>
	protected void HideButton( UIButton button, bool show )
	{
		if ( null == button )
		{
			return;
		}

		button.gameObject.SetActiveRecursively( show );
		button.controlIsEnabled = show;
		button.transform.localScale = show ? Vector3.one : Vector3.zero;
	}

	public virtual void UpdateItemProperty( ShopItemInfo itemInfo )
	{
		if ( null == _desc )
		{
			return;
		}

		_desc.Refresh( itemInfo );
	}

	/// <summary>
	/// 아이템 구입함.
	/// </summary>
 	public virtual void Buy()
	{
		// A waiting message opens first. The service-state callback then dispatches by item type:
		// training goes to Train, sets go to BuyItem with the set info and false, and everything
		// else goes to BuyItem. Any other state, including null, shows a connection-failed box
		// whose OK and close both go to the main menu.
		var item = _ListItems.SelectedItem as UIShopItem;
		if ( null == item || null == item.itemInfo )
		{
			return;
		}

		UIMessageBox.instance.Begin( null, null, string.Empty, StringTable.instance.GetItem( StringTable.StringId.Shop_InAppPurchase_Waiting ), UIMessageBox.MessageType.NONE );

		HSPHelper.Instance.CheckServiceProperties( ( HSPServiceProperties.HSPLaunchingState? service_state ) =>
												   {
													   if ( service_state != null && service_state.Value == HSPServiceProperties.HSPLaunchingState.Available )
													   {
														   switch ( item.itemInfo.itemType )
														   {
														   case ShopItemInfo.ItemType.TRAINING:
															   GameManager.instance.Train( item.itemInfo );
															   break;
														   case ShopItemInfo.ItemType.SET:
															   GameManager.instance.BuyItem( item.itemInfo as SetItemInfo, false );
															   break;
														   default:
															   GameManager.instance.BuyItem( item.itemInfo );
															   break;
														   }
													   }
													   else 
													   {
														   UIMessageBox.instance.Begin( GUIEventHandler.instance.GotoMainMenu, GUIEventHandler.instance.GotoMainMenu,
																						string.Empty, StringTable.instance.GetItem( StringTable.StringId.EventService_Common_Failed_Connect_Message ), UIMessageBox.MessageType.OK );
													   }
												   } );
	}

	/// <summary>
	/// 뒤로
	/// </summary>
	public virtual void Back()
	{
		// Outside register mode, the shop data checks this type's items. Then the current shop
		// mode, if there is one, handles back, and the shop panel is brought in.
		if ( !GameManager.instance.CheckGameMode( GameModeID.REGISTER ) )
		{
			ShopData.instance.OnCheckItems( _ItemType );
		}

		ShopMode mode = GameManager.instance.curGameMode as ShopMode;
		if ( null != mode )
		{
			mode.OnBack();
		}

        GUIEventHandler.instance.BringInShopPanel();
	}

    /// <summary>
    /// Jumps from the selected item to the set that contains it. It looks up the set by the item's
    /// id, switches the list to SET, then finds, selects and scrolls to the entry whose data is
    /// that same set object.
    /// </summary>
    private void OnShortcutSetItem()
    {
        if(null == _ListItems.SelectedItem)
        {
            return;
        }

        // The selected item is read before Show because Show can rebuild the list and drop the old
        // selection.
        var item = _ListItems.SelectedItem.data as ShopItemInfo;
        if(null == item)
        {
            return;
        }

        var setItem = ShopData.instance.GetSetItemInfo(item.itemID);
        if(null == setItem)
        {
            return;
        }

        Show(ShopItemInfo.ItemType.SET);


        for(int i = 0; i < _ListItems.Count; ++i)
        {
            var listItem = _ListItems.GetItem(i);
            if(setItem == listItem.data)
            {
                _ListItems.SetSelectedItem(i);

                // The scroll position is the index over the last index: entry 3 of 7 gives 3/6 =
                // 0.5. Max(1, ...) turns a one-entry list into 0/1 = 0 instead of dividing by
                // zero.
                float scroll = Mathf.Clamp01( i / (float)Mathf.Max(1, (_ListItems.Count - 1)) );
                _ListItems.ScrollListTo( scroll );

                // The set is tried on, then OnSelectShopItem updates the icons, description, buy
                // button and status for it.
                ShopData.instance.TryOn( listItem.data as SetItemInfo );
                OnSelectShopItem();

                break;
            }
        }
    }

    /// <summary>
    /// Buys the selected item with true as the second argument; training and set entries are
    /// ignored.
    /// </summary>
    private void OnBuyPartSetItemOK()
    {
        var item = _ListItems.SelectedItem as UIShopItem;
        if ( null == item || null == item.itemInfo )
        {
            return;
        }

        switch (item.itemInfo.itemType)
        {
        case ShopItemInfo.ItemType.TRAINING:
            break;
        case ShopItemInfo.ItemType.SET:
            break;
        default:
            GameManager.instance.BuyItem(item.itemInfo, true);
            break;
        }
    }

	/// <summary>
	/// 현재 선택 변경
	/// </summary>
	public virtual void OnSelectShopItem()
	{
		// Returns early when nothing is selected or the info matches the last one handled, so
		// repeated select events do no work. _selectedItem is set only after all the updates.
		UIShopItem item = ( UIShopItem )_ListItems.SelectedItem;
		ShopItemInfo shopInfo = ( null != item ) ? item.itemInfo : null;
		if ( null == shopInfo || _selectedItem == shopInfo ) 
		{
			return;
		}

		if ( _ShowItemIcon )
		{
			RefreshItemIcons();              
		}

		UpdateItemProperty( shopInfo );               
		UpdateBuyBtn();
		
		switch ( _ItemType ) 
		{
		case ShopItemInfo.ItemType.TRAINING:
			break;
		default:
			if ( null != _status ) 
			{
				// For types other than training, the status shows only the effect ShopData reports
				// for this type; the first output is discarded.
				StatUpgradeInfo dummy = null;
				StatUpgradeInfo effect = null;
				ShopData.instance.GetItemEffect( _ItemType, ref dummy, ref effect );
				_status.Refresh( null, null, effect );
			}
			break;
		}
		
		_selectedItem = shopInfo;
	}

	/// <summary>
	/// 훈련이 성공적이다! 
	/// </summary>
	public void OnTrainingSuccess()
	{
		// Forwards the success to the status and text updaters by message, then refreshes the
		// description for the cached selection and the buy button.
		if ( null != _status ) 
		{
			_status.SendMessage( "OnTrainingSuccess" );
		}
			
		foreach ( var text in _texts ) 
		{
			text.SendMessage( "OnTrainingSuccess" );
		}

                if ( null != _selectedItem )
		{
                    UpdateItemProperty( _selectedItem );
		}
		
		UpdateBuyBtn();
	}

	/// <summary>
	/// 아이템 구매 성공!
	/// </summary>
	public virtual void OnPurchaseSuccess()
	{
		// Refreshes the icons when icons are shown, notifies every text updater, then re-evaluates
		// the buy button, since the item may now count as purchased.
		if ( _ShowItemIcon )
		{
			RefreshItemIcons();
		}
		
		foreach ( var text in _texts )
		{
			text.SendMessage( "OnPurchaseSuccess" );
		}
		UpdateBuyBtn();
	}

	/// <summary>
	/// 난 항상 레벨이 증가되면 호출됩니다.
	/// </summary>
	public void OnLevelChanged()
	{
        // Only the icons are refreshed; the description and the buy button are left as they are.
        RefreshItemIcons();
	}
		
	public void OnPopupCashCoins()
	{
		GUIEventHandler.instance.PopupBuyCash();
	}
	
	public void OnPopupGoldCoins()
	{
		GUIEventHandler.instance.PopupBuyCoins();
	}	

	public void GotoMainMenu()
	{
		// Leaving from the training type first destroys every object tagged ShopEffect.
		switch ( _ItemType ) 
		{
		case ShopItemInfo.ItemType.TRAINING:
			CommonAction.SafeDestroyWithTag( "ShopEffect" );
			break;
		}

		GUIEventHandler.instance.GotoMainMenu();
	}

}
