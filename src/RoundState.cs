using UnityEngine;

/// <summary>
/// The round intro: the boxers stand still while the round and its time are shown. The scene's
/// camera work ends it with GameManager.StateToFight.
/// </summary>
public class RoundState : GameState
{
	public RoundState(int ID)
		: base(ID)
	{
	}

	public override void OnEnterState()
	{
		base.OnEnterState();

		GameManager gm = GameManager.instance;
		InputManager.instance.inputEnabled = false;

		gm.player.ResetReservedActions();
		gm.player.Relax(true);

		gm.enemy.ResetReservedActions();
		gm.enemy.Relax(true);
		gm.enemy.EnableAI(false);

		InGameVsUI vs = GUIEventHandler.instance._InGameVS;
		gm.UpdateRoundText(vs.round);
		gm.UpdateRoundTimeText(vs.timeLeft);
	}
}
