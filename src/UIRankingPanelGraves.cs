/*
 * Wires the graves ranking panel's buttons to main-menu navigation, match start and clearing the
 * ranking tab.
 */
using UnityEngine;

public class UIRankingPanelGraves : UIPanel {

	public UIRankingTab _rankTab;
	
	void Awake () {
	
	}
	
	void OnBackBtnDown() {
		GUIEventHandler.instance.GotoMainMenu();
	}
	
	void OnStartBtnDown() {
		GameManager.instance.curGameMode.OnMatchStart();
	}
	
	void OnRefreshRank() {
		_rankTab.OnClearRanking();
	}

}
