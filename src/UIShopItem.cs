/*
 * List entry for a shop item. Releasing a pointer on it tries the item on and marks it as the
 * selected shop item, and its icon methods attach state, new and discount badge objects as
 * children. IconState values index Constants.instance.shopItemIcon, and the prefab last used is
 * cached, so UpdateIcon rebuilds a state or new badge only when the chosen prefab changes.
 * RemoveIcon clears those caches so that the next UpdateIcon builds the state and new badges
 * again.
 */
using UnityEngine;

public class UIShopItem : UIListItem
{
	public enum IconState
	{
		INVALID = 0,
		POSSESSING = 1,
		WEARING = 2,
		UNPURCHASED = 3,
		LOCKED = 4,
		GIFT = 5,
		TOTAL_COUNT = 6,
	}

	protected GameObject _gameObj = null;
	protected IconState _state;
	protected GameObject _icon;
	protected GameObject _cover;
	protected GameObject _discount;
	protected GameObject _iconState;
	protected GameObject _iconNew;
	
	public virtual int itemID {
		get { 
			ShopItemInfo info = data as ShopItemInfo; 
			// -1 means the list data is not a ShopItemInfo.
			return info == null ? -1 : info.itemID;
		}
	}

	public ShopItemInfo itemInfo {
		get { return (null != data) ? (ShopItemInfo)data : null; }
	}

	protected override void Awake() 
	{
		base.Awake();

		_gameObj = gameObject;
	}

	public override void OnInput(POINTER_INFO ptr){
		if(false == controlIsEnabled){
			return ;
		}
		
		base.OnInput (ptr);
		if( ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE ){
			return;
		}
		
		// Releasing on the item that is already selected does nothing, so it is not tried on
		// again.
		if ( null != GUIEventHandler.instance 
			&& this == GUIEventHandler.instance.selectedShopItem) 
			return;
		
		ShopItemInfo shopItem = itemInfo;
		if( itemInfo == null ){
			return;
		}
		
		// Training entries and the TOTAL_COUNT value are selected without being tried on.
		switch( shopItem.itemType ){
		case ShopItemInfo.ItemType.TRAINING :
		case ShopItemInfo.ItemType.TOTAL_COUNT :
			break;
		default :
			ShopData.instance.TryOn(shopItem);
			break;
		}
		
		// Notify Update Status
		GUIEventHandler.instance.selectedShopItem = this;
	}

	protected override void OnEnable() 	
	{
		base.OnEnable();
	}
		
	public virtual void RefreshItemIcon() 
	{
		// Order matters: purchased wins over locked and wearing, and an unpurchased item that is
		// neither locked nor wearing becomes UNPURCHASED or LOCKED depending on purchasable.
		if ( itemInfo.purchased )
			_state = UIShopItem.IconState.POSSESSING;
		else if (itemInfo.locked)
			_state = UIShopItem.IconState.LOCKED;
		else if (itemInfo.wearing)
			_state = UIShopItem.IconState.WEARING;
		else if (false == itemInfo.purchased)
			_state = itemInfo.purchasable ? UIShopItem.IconState.UNPURCHASED : UIShopItem.IconState.LOCKED;
		else
			_state = UIShopItem.IconState.POSSESSING;
		
		UpdateIcon();
	}
	
	public void UpdateIcon() 
	{
		GameObject icon = Constants.instance.shopItemIcon[(int)_state];
		GameObject newIcon = null;
		// The new badge is used only for items not yet bought that ShopData flags as new.
		if ( false == SaveData.IsItemPurchased(itemID) && ShopData.instance.IsNewItem(itemInfo) )
			newIcon = Constants.instance.shopItemIcon._new;

		if ( _iconState != icon )
		{
			CommonAction.SafeDestroy(_icon);
			if( null != icon)
				_icon = CommonAction.CreateGameObjectAndAttach( icon, _gameObj );

			_iconState = icon;
		}

		if ( _iconNew != newIcon )
		{
			// _cover holds the instance of the new badge prefab cached in _iconNew.
			CommonAction.SafeDestroy(_cover);
			if( null != newIcon)
				_cover = CommonAction.CreateGameObjectAndAttach( newIcon, _gameObj );

			_iconNew = newIcon;
		}

		if (itemInfo.discountRate == 0)
		{
			CommonAction.SafeDestroy(_discount);
		} else if ( null != Constants.instance.shopItemIcon.discount )
		{
			// The discount badge is recreated on every call while a discount applies, replacing the
			// previous one.
			CommonAction.SafeDestroy(_discount);
			_discount = CommonAction.CreateGameObjectAndAttach( Constants.instance.shopItemIcon.discount, _gameObj );
			if ( null != _discount )
			{
				string discountText = itemInfo.discountText;
				foreach (SpriteText text in _discount.GetComponentsInChildren<SpriteText>())
					text.Text = discountText;
			}
		}
	}
	
	public void RemoveIcon() {
		CommonAction.SafeDestroy( _icon );
		_icon = null;
		_iconState = null;
		
		CommonAction.SafeDestroy( _cover );
		_cover = null;
		_iconNew = null;
		
		_state = UIShopItem.IconState.INVALID;
	}
}
