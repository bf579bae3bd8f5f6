using UnityEngine;

/// <summary>
/// The fight itself: the only state in which the player's attacks are read and the enemy's AI
/// runs. It counts the round time, consumes rage and expires combos, and when the time of a round
/// is up it goes to the corner, or after the last round to the decision.
/// </summary>
public class FightingState : GameState
{
	public FightingState(int ID)
		: base(ID)
	{
	}

	public override bool pausable
	{
		get { return true; }
	}

	public override void OnEnterState()
	{
		base.OnEnterState();

		GameManager gm = GameManager.instance;
		InputManager.instance.inputEnabled = true;
		gm.enemy.EnableAI(gm.curGameMode.IsNeedAI());
	}

	public override void OnLeaveState()
	{
		GameManager.instance.enemy.EnableAI(false);
	}

	public override void Update()
	{
		GameManager gm = GameManager.instance;
		GameMode mode = gm.curGameMode;

		mode.UpdateRoundTime();
		gm.ProcRageConsume();
		gm.ProcComboCheck();
		gm.UpdateRoundTimeText(GUIEventHandler.instance._InGameVS.timeLeft);

		// A mode without rounds has no time limit, and a knockdown in progress is settled before
		// the round can end.
		if (!mode.hasRound || gm.isSomeoneDown || 0.0F < gm.leftRoundTime)
		{
			return;
		}

		mode.OnRoundEnd();

		// curRound counts from 1, so with 3 rounds rounds 1 and 2 end in the corner.
		if (gm.curRound < Constants.instance.roundCount)
		{
			gm.StateInput(GameManager.GameStateID.CORNER);
			// The scene's corner sequence ends with GameManager.OnCornerEnd.
			gm.FsmEvent("corner");
		}
		else
		{
			gm.StateInput(GameManager.GameStateID.DECISION);
		}
	}
}
