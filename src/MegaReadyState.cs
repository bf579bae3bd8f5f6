using UnityEngine;

/// <summary>
/// A boxer gets ready for a mega punch (GameManager.StateToMegaReady): the fight holds until the
/// hitter's ready action has played out.
/// </summary>
public class MegaReadyState : GameState
{
	protected Athlete _hitter;

	public MegaReadyState(int ID)
		: base(ID)
	{
	}

	public Athlete hitter
	{
		set { _hitter = value; }
	}

	public override void Update()
	{
		if (0.0F < _hitter.GetLeftTime())
		{
			return;
		}

		GameManager.instance.StateToFight();
	}
}
