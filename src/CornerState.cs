/*
 * Handles the pause between rounds. On entry it clears both fighters' reserved actions, relaxes
 * them, turns off the enemy AI, sets each fighter's DP to current HP and reports the round end.
 * Update then grows both DP bars toward DP over max HP for the corner time.
 */
using UnityEngine;

public class CornerState : GameState {
	public CornerState(int ID) 
		: base(ID) {
	}

	public override bool pausable {
		get {return true;}
	}
	
	public override void Update() {
		// Once the corner time runs out, Update does nothing and makes no state change itself.
		if (Time.time >= _leaveTime) {
			return;
		}

		_targetBar1.Value = Mathf.Min(
			_targetBar1.Value + _deltaValue1 * Time.deltaTime, _finalValue1);
		_targetBar2.Value = Mathf.Min(
			_targetBar2.Value + _deltaValue2 * Time.deltaTime, _finalValue2);
    }

	public override void OnEnterState() {
		base.OnEnterState();

		float maxTime = Constants.instance._GameStateTimeTable.cornerTime;
		
		_enterTime = Time.time;
		_leaveTime = _enterTime + maxTime;
		
		Athlete player = GameManager.instance.player;
		Athlete enemy = GameManager.instance.enemy;
		
		player.ResetReservedActions();
		player.Relax(true);
		
		enemy.ResetReservedActions();
		enemy.Relax(true);
		enemy.EnableAI(false);

		player.curDP = player.curHP;
		_finalValue1 = player.curDP / player.maxHP;
		// The rate fills the bar to its target in exactly maxTime: a target of 0.6 over 3 seconds
		// adds 0.2 per second, and Min stops it at 0.6.
		_deltaValue1 = _finalValue1 / maxTime;

		enemy.curDP = enemy.curHP;
		_finalValue2 = enemy.curDP / enemy.maxHP;
		_deltaValue2 = _finalValue2 / maxTime;

		_targetBar1 = GUIEventHandler.instance._InGameVS.dp1P;
		_targetBar2 = GUIEventHandler.instance._InGameVS.dp2P;

		GameManager.eventHandler.OnRoundEnd();
	}

	public override void OnLeaveState() {
	}

	protected float _enterTime;
	protected float _leaveTime;
	protected float _deltaValue1;
	protected float _finalValue1;
	protected float _deltaValue2;
	protected float _finalValue2;
	protected UIProgressBar _targetBar1;
	protected UIProgressBar _targetBar2;
}
