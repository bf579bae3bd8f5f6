using System.Collections.Generic;

/// <summary>
/// One state of a StateMachine: it has an ID and a table of inputs that lead to other states.
/// </summary>
public class State
{
	protected int _id;
	protected Dictionary<int, State> _nextStates = new Dictionary<int, State>();

	public State(int ID)
	{
		_id = ID;
	}

	public int ID
	{
		get { return _id; }
	}

	/// <summary>
	/// Registers the state this one leaves for when the machine gets the input; a later call for
	/// the same input replaces the earlier one.
	/// </summary>
	public void SetStateChangeByInput(int inputID, State next)
	{
		_nextStates[inputID] = next;
	}

	/// <summary>
	/// The state registered for the input, or null when the input has no entry here.
	/// </summary>
	public State GetStateByInput(int inputID)
	{
		State next = null;
		_nextStates.TryGetValue(inputID, out next);
		return next;
	}

	public virtual void OnEnterState()
	{
	}

	public virtual void OnLeaveState()
	{
	}

	public virtual void Update()
	{
	}
}
