using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A bundle of shop items bought together. Its id counts in ShopData._sets, apart from item ids, so
/// its purchase and wear state come from the items it holds.
/// </summary>
[Serializable]
public class SetItemInfo : ShopItemInfo
{
	public int[] _SetItems;	// 세트에 포함된 아이템 ID 목록

	protected ShopItemInfo[] _setItems = new ShopItemInfo[0];

	public ShopItemInfo[] setItems
	{
		get { return _setItems; }
	}

	/// <summary>
	/// Runs from ShopData's init after the items got their ids: marks the set's type and looks up
	/// its items.
	/// </summary>
	public void Init()
	{
		_itemType = ItemType.SET;

		List<ShopItemInfo> list = new List<ShopItemInfo>();
		foreach (int id in _SetItems)
		{
			ShopItemInfo item = ShopData.instance.GetItemInfo(id);
			if (null != item)
				list.Add(item);
		}
		_setItems = list.ToArray();
	}

	/// <summary>
	/// Owned once every item of the set is owned.
	/// </summary>
	public override bool purchased
	{
		get
		{
			foreach (ShopItemInfo item in _setItems)
			{
				if (!item.purchased)
					return false;
			}
			return true;
		}
	}

	public override bool wearing
	{
		get
		{
			foreach (ShopItemInfo item in _setItems)
			{
				if (!item.wearing)
					return false;
			}
			return true;
		}
	}

	/// <summary>
	/// True when some item of the set is already owned, so buying the set pays for it again.
	/// </summary>
	public bool duplicated
	{
		get
		{
			foreach (ShopItemInfo item in _setItems)
			{
				if (item.purchased)
					return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Counts one purchase, then owns and wears every item of the set and rebuilds the player's
	/// stats from the new outfit.
	/// </summary>
	public override void OnBuyItem()
	{
		bool firstBuy = (SaveData.GetEventCount("BuyItem") == 0);
		SaveData.AddEventCount("BuyItem", 1);
		FlurryHelper.OnBuyItem(referenceName, firstBuy);

		foreach (ShopItemInfo item in _setItems)
		{
			SaveData.SetItemPurchased(item.itemID, true);
			SaveData.SetWearedItemID((int)item.itemType, item.itemID);
		}

		StatUpgradeInfo upgrade = SaveData.GetLevelStatus() + SaveData.GetUpgrade() + SaveData.GetFriendPower();
		ShopData.ApplyItemEffect(upgrade, SaveData.GetWearingItems());
		GameManager.instance.player.SetStats(upgrade);
	}
}
