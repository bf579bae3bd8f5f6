/*
 * Registers a custom boxer. The enemy model is shown alone with random stats, made the shop
 * customer and dressed in the current wearings, and the face panel opens. After achievement
 * popups, a yes/no prompt either opens quick match with the registered boxer selected or returns
 * to the menu mode.
 */
using UnityEngine;

public class RegisterMode : GameMode {
	public static string boxerName;
	
	public RegisterMode() {
		_modeID = GameModeID.REGISTER;
	}

	public override void OnSelected() {
		enabled = true;

		AudienceManager.instance.Show(true);
		var enemy = GameManager.instance.enemy;
		enemy.Show(true);
		
		GameManager.instance.RandomEnemyStats();
		GameManager.instance.LookAtEachOther(false);
		GameManager.instance.player.Show(false);
		
		ShopData.instance.SetCustomer(enemy);
		ShopData.instance.DressUp(enemy, ShopData.instance.currentWearings);
		
		GameManager.eventHandler.OnGameSelect();

		GUIEventHandler.instance.BringInBoxerFacePanel();
	}

	public override void OnLeaveMode() {
		base.OnLeaveMode();
		
		// Shows the player again after OnSelected hid it.
		GameManager.instance.player.Show(true);
	}

	public override void CheckPopupNotice() {
		if (CheckPopupNoticeAchievements()) {
			return;
		}

		OnResultNext();
	}

	public override void OnResultNext() {
		UIMessageBox msgBox = UIMessageBox.instance;
		var msg = StringTable.instance.GetItem(StringTable.StringId.Register_Success);
		msgBox.Begin(new UIMessageBox.Callback(OnPopupResultYes), new UIMessageBox.Callback(OnPopupResultNo), string.Empty, msg, UIMessageBox.MessageType.YESNO);
	}

	private void OnPopupResultYes() {
		UIPanelManager.instance.BringIn("Panel_Main_Play_Exhibition");
		GameManager.instance.SelectMode(GameModeID.QUICK_MATCH);
		// boxerName is static and must be set before Yes is chosen; the boxer is selected by its
		// ranking index.
		var name = boxerName;
		int index = GameManager.theAssociation.GetRankingIndex(name);
		GameManager.instance.SelectEnemy(index);
	}
	
	private void OnPopupResultNo() {
		GameManager.instance.ChangeToMenuMode();
	}
}
