using UnityEngine;

/// <summary>
/// The player lost: the reward is paid and the mode's loss handling shows the result.
/// </summary>
public class GameOverState : GameState
{
	public GameOverState(int ID)
		: base(ID)
	{
	}

	public override void OnEnterState()
	{
		base.OnEnterState();

		GameManager gm = GameManager.instance;
		gm.winner = gm.enemy;
		InputManager.instance.inputEnabled = false;

		gm.ReportGameResult();
		// The reward comes first, since the result screens show what it paid.
		gm.MatchReward();
		gm.curGameMode.OnGameOver();
	}
}
