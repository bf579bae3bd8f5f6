using UnityEngine;

/// <summary>
/// The player won: the reward is paid and the mode's win handling shows the result. Taps make
/// the player celebrate meanwhile.
/// </summary>
public class GameWinState : GameState
{
	public GameWinState(int ID)
		: base(ID)
	{
	}

	public override void OnEnterState()
	{
		base.OnEnterState();

		GameManager gm = GameManager.instance;
		gm.winner = gm.player;
		InputManager.instance.inputEnabled = true;

		gm.ReportGameResult();
		// The reward comes first, since the result screens show what it paid.
		gm.MatchReward();
		gm.curGameMode.OnGameWin();
	}
}
