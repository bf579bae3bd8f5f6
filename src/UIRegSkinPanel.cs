/*
 * Shop panel for registering a new boxer. The status display shows the enemy's upgrades, and the
 * description shows the association's registration fee instead of per-item data.
 */
using UnityEngine;

public class UIRegSkinPanel : UIShopItemPanel
{
	public override void Refresh()
	{
		if (null != _status) {
			StatUpgradeInfo enemy = GameManager.instance.enemy.upgrades;
			_status.Reset();
			_status.Refresh(enemy, enemy, enemy);
		}
		
		if (_ShowItemIcon)
			RefreshItemIcons();
			
		{
			UIShopItem selected = (UIShopItem)_ListItems.SelectedItem;
			
			UpdateItemProperty(selected ? selected.itemInfo as ShopItemInfo : null);
		}
	}
	
	public override void OnSelectShopItem()
	{
		UIShopItem selected = (UIShopItem)_ListItems.SelectedItem;
		UpdateItemProperty(selected ? selected.itemInfo as ShopItemInfo : null);
	}
	
	public override void UpdateItemProperty(ShopItemInfo itemInfo)
	{
		if (null == _desc)	return;

		string fee = StringTable.instance.GetItem(StringTable.StringId.Menu_Main_NewBoxer_Fee);
		int value = GameManager.theAssociation.registrationFee;
		// A zero fee shows the "for free" string with purchasable and coco false, which gives coin
		// animation 2 and the alternate price position; any other fee, such as 500, shows "500"
		// with coin animation 1.
		if (value == 0) {
			string forFree = StringTable.instance.GetItem(StringTable.StringId.Menu_Main_NewBoxer_ForFree);
			_desc.Refresh(fee, forFree, false, false, string.Empty);
		} else {
			_desc.Refresh(fee, value.ToString() ,true, true, string.Empty);
		}
	}
	
	public void OnRegisterBoxer() {
		GUIEventHandler.instance.OnRegisterBoxer();
	}
}
