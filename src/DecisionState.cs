/*
 * Waits out the decision time set on entry, then sends GAME_WIN or GAME_OVER depending on whether
 * the player won the game; both fighters are relaxed on entry.
 */
using UnityEngine;

public class DecisionState : GameState {
	public DecisionState(int ID) 
	: base(ID) {
	}
	
	public override void Update() {
		if (Time.time < _leaveTime) {
			return;
		}

		// This check runs every frame once the wait has ended.
		if (GameManager.instance.DidWinTheGame(GameManager.instance.player)) {
			GameManager.instance.StateInput(GameManager.GameStateID.GAME_WIN);
		} else {
			GameManager.instance.StateInput(GameManager.GameStateID.GAME_OVER);
		}
	}
	
	public override void OnEnterState() {
		base.OnEnterState();
		
		float maxTime = Constants.instance._GameStateTimeTable.decisionTime;
		
		_enterTime = Time.time;
		_leaveTime = _enterTime + maxTime;
		
		Athlete player = GameManager.instance.player;
		Athlete enemy = GameManager.instance.enemy;
		
		player.Relax(true);
		enemy.Relax(true);
	}

	public override void OnLeaveState() {

	}
	
	protected float _enterTime;
	protected float _leaveTime;
}
