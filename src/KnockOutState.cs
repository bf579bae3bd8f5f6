using UnityEngine;

/// <summary>
/// The count over the downed player (GameMode.TryToCountdown sends a downed player here and a
/// downed enemy to WAITING). It counts as WaitingState does: the player stands up to the referee
/// when the recovery time runs out, or is knocked out at ten or at zero HP and the game is over.
/// Unlike WAITING, a tap does not provoke here.
/// </summary>
public class KnockOutState : WaitingState
{
	public KnockOutState(int ID)
		: base(ID)
	{
	}
}
