using UnityEngine;

/// <summary>
/// A state of the match flow (GameManager's state machine), with the hooks GameManager and
/// GUIEventHandler forward to the current state.
/// </summary>
public class GameState : State
{
	public GameState(int ID)
		: base(ID)
	{
	}

	/// <summary>
	/// Whether the back button may pause the match into the exit prompt in this state.
	/// </summary>
	public virtual bool pausable
	{
		get { return false; }
	}

	public virtual void OnAttackEnd(Athlete hitter)
	{
	}

	/// <summary>
	/// Called when back is pressed with no popup open: a pausable state opens the exit prompt.
	/// </summary>
	public virtual void OnBackButton()
	{
		if (!pausable)
		{
			return;
		}

		GUIEventHandler.instance.PopupExit();
	}
}
