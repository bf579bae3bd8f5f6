using UnityEngine;

/// <summary>
/// After a stand-up (GameManager.TryToStandUp): the fight goes on once both boxers have finished
/// what they are playing, the stand-up of the one who was down.
/// </summary>
public class RefereeState : GameState
{
	protected float _leaveTime;

	public RefereeState(int ID)
		: base(ID)
	{
	}

	public override void OnEnterState()
	{
		base.OnEnterState();

		GameManager gm = GameManager.instance;
		InputManager.instance.inputEnabled = false;

		// The stand-up refilled DP and the count changed HP.
		GUIEventHandler.instance.UpdateHealthGauge(gm.player);
		GUIEventHandler.instance.UpdateHealthGauge(gm.enemy);

		_leaveTime = Time.time + Mathf.Max(gm.player.GetLeftTime(), gm.enemy.GetLeftTime());
	}

	public override void Update()
	{
		if (Time.time < _leaveTime)
		{
			return;
		}

		GameManager.instance.StateToFight();
	}
}
