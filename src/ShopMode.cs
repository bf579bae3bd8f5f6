/*
 * Runs the shop as a menu mode. On selection the player becomes the shop customer. On back or
 * leaving, the player is rebuilt from saved data so any previews are discarded, then prices and
 * skill state are refreshed.
 */
using UnityEngine;

public class ShopMode : MenuMode {
	public ShopMode() {
		_modeID = GameModeID.SHOP;
	}

	public override void BringInPanel() {
		// Does nothing until the game has started.
		if (!GameManager.instance.started) {
			return;
		}

		GUIEventHandler.instance.BringInShopPanel();
	}

	public override void OnSelected() {
		base.OnSelected ();
		
		AudienceManager.instance.Show(true);

		ShopData shopData = ShopData.instance;
		if (null == shopData) {
			return;
		}

		shopData.SetCustomer(GameManager.instance.player);
	}

	/// <summary>
	/// Achievement popups come first, then unlock popups; the popup closes only when neither starts
	/// one.
	/// </summary>
	public override void CheckPopupNotice() {
		if (CheckPopupNoticeAchievements()) {
			return;
		}

		if (CheckPopupNoticeUnlock()) {
			return;
		}

		GUIEventHandler.instance.EndPopup();
	}

	public void OnBack() {
		RestoreWearings();
	}

	public override void OnLeaveMode() {
		base.OnLeaveMode ();
		
		RestoreWearings();
		ShopData.instance.UpdatePrice();
		GameManager.instance.skillManager.OnStatusChanged();
	}
	
	/// <summary>
	/// Rebuilds the player from saved level, upgrades, friend power and worn items, discarding any
	/// preview outfit or stats tried on in the shop.
	/// </summary>
	protected void RestoreWearings() {
		ShopData shopData = ShopData.instance;
		if (null == shopData) {
			return;
		}
		
		// Stats are the sum of saved level, upgrades and friend power, and the effects of the worn
		// items are then applied.
		StatUpgradeInfo upgrade = SaveData.GetLevelStatus() + SaveData.GetUpgrade() + SaveData.GetFriendPower();
		int[] items = SaveData.GetWearingItems();
		ShopData.ApplyItemEffect(upgrade, items);
		GameManager.instance.player.SetStats(upgrade);
		shopData.DressUp(GameManager.instance.player, items);
		shopData.SetCustomer(GameManager.instance.player);
	}
}
