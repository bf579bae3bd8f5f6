/*
 * Shows the new-item icon while the shop reports new items of _type.
 */
using UnityEngine;

public class NewIconItemType : ShowHideNewIcon {
	public ShopItemInfo.ItemType _type;

	protected override bool IsShow() {
		return ShopData.instance.HasNewItem(_type);
	}
}
