using UnityEngine;

/// <summary>
/// A downed enemy is replaced by the next one (the graves mode: PubMode.OnDown). Once the downed
/// enemy's action has played out, GameManager.RegenEnemy brings in the next boxer and the rewards
/// set beforehand (health, rage) go to the player; the fight goes on when the gauges have been
/// updated for the new opponent.
/// </summary>
public class EnemyRegenState : GameState
{
	protected float _regenTime;
	protected float _leaveTime;
	protected bool _regenerated;

	protected bool _hasHealthRecovery;
	protected float _recoveryDP;
	protected float _recoveryHP;

	protected bool _hasRageGauge;
	protected float _rageGauge;

	public EnemyRegenState(int ID)
		: base(ID)
	{
	}

	/// <summary>
	/// The player's DP and HP after the next regen.
	/// </summary>
	public void SetHealthRecovery(float dp, float hp)
	{
		_hasHealthRecovery = true;
		_recoveryDP = dp;
		_recoveryHP = hp;
	}

	/// <summary>
	/// The player's rage gauge after the next regen.
	/// </summary>
	public void SetRageGauge(float gauge)
	{
		_hasRageGauge = true;
		_rageGauge = gauge;
	}

	public override void OnEnterState()
	{
		base.OnEnterState();

		_regenerated = false;
		_regenTime = Time.time + GameManager.instance.enemy.GetLeftTime();
	}

	public override void Update()
	{
		if (!_regenerated)
		{
			if (Time.time < _regenTime)
			{
				return;
			}

			Regenerate();
			return;
		}

		if (Time.time < _leaveTime)
		{
			return;
		}

		GameManager.instance.StateToFight();
	}

	protected void Regenerate()
	{
		GameManager gm = GameManager.instance;
		gm.RegenEnemy();

		Athlete player = gm.player;
		if (_hasHealthRecovery)
		{
			// HP first, since DP lies between 0 and HP.
			player.curHP = _recoveryHP;
			player.curDP = _recoveryDP;
			GUIEventHandler.instance.UpdateHealthGauge(player);
			_hasHealthRecovery = false;
		}

		if (_hasRageGauge)
		{
			player.rageGauge = _rageGauge;
			GUIEventHandler.instance.UpdateRageGauge(player);
			_hasRageGauge = false;
		}

		_regenerated = true;
		// PubMode.Regen updates the gauges after this delay.
		_leaveTime = Time.time + Constants.instance._regenParams.GaugeUpdateDelayTime;
	}
}
