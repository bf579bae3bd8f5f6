/*
 * Menu game mode: it sets its ID to MENU, enables itself on game start, and on selection brings in
 * the menu panel (once the game has started), relaxes both boxers, hides the enemy and forces the
 * GAME_MENU state. Its popup chain checks only achievements and unlocks.
 */
using UnityEngine;

public class MenuMode : GameMode
{
	public MenuMode()
	{
		_modeID = GameModeID.MENU;
	}

	public void Start () {
	}

	public override bool IsPlayable()
	{
		return true;
	}

	public override void OnGameStart()
	{
		enabled = true;
	}

	public virtual void BringInPanel()
	{
		if( GameManager.instance.started )
			GUIEventHandler.instance.BringInMenuPanel();
	}
	
	public override void OnSelected ()
	{
		BringInPanel();

		GameManager.instance.LookAtEachOther(false);
		GameCamera.instance.followToPlayer = false;

		GameManager.instance.player.Relax(true);
		GameManager.instance.enemy.Relax(true);

		GameManager.instance.player.Show(true);
		GameManager.instance.enemy.Show(false);

		GameManager.instance.StateInputForce(GameManager.GameStateID.GAME_MENU);
		GameManager.eventHandler.OnGameSelect();
	}


	public override void CheckPopupNotice()
	{
		if( CheckPopupNoticeAchievements() )
			return;
		if( CheckPopupNoticeUnlock() )
			return;

		GUIEventHandler.instance.EndPopup();
	}


	/// <summary>
	/// Returns null, so no attack result is produced in the menu.
	/// </summary>
	public override NewAttackResult CalcAttackResult(Athlete hitter, Athlete target)
	{
		return null;
	}
}
