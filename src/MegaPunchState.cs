using UnityEngine;

/// <summary>
/// A mega punch that landed: the hitter plays its reserved commands, each hit going to
/// GameManager.ProcMegaPunchHit, and the last one deals the damage. When the last attack ends the
/// fight goes on, unless the target went down, in which case the knockdown leads on.
/// </summary>
public class MegaPunchState : GameState
{
	protected Athlete _hitter;
	protected Athlete _target;

	public MegaPunchState(int ID)
		: base(ID)
	{
	}

	public Athlete hitter
	{
		set { _hitter = value; }
	}

	public Athlete target
	{
		set { _target = value; }
	}

	public override void OnAttackEnd(Athlete hitter)
	{
		if (hitter != _hitter || 0 < hitter.reservedActionCount)
		{
			return;
		}

		if (_target.down)
		{
			return;
		}

		GameManager.instance.StateToFight();
	}

	public override void OnLeaveState()
	{
		_hitter.megaPunch = false;
	}
}
