using UnityEngine;

/// <summary>
/// Nobody won: the match ends with no winner, which the modes' result handling treats as not won.
/// </summary>
public class GameDrawState : GameState
{
	public GameDrawState(int ID)
		: base(ID)
	{
	}

	public override void OnEnterState()
	{
		base.OnEnterState();

		GameManager gm = GameManager.instance;
		gm.winner = null;
		InputManager.instance.inputEnabled = false;

		gm.ReportGameResult();
		gm.MatchReward();
		gm.curGameMode.OnGameOver();
	}
}
