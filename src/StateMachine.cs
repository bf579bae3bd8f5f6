using System.Collections.Generic;

/// <summary>
/// Holds states by ID and runs the current one. A change leaves the old state and then enters the
/// new one; an input the current state has no entry for changes nothing.
/// </summary>
public class StateMachine
{
	protected Dictionary<int, State> _states = new Dictionary<int, State>();
	protected State _curState;

	/// <summary>
	/// Setting it does not call OnLeaveState/OnEnterState; the setter is for the first state.
	/// </summary>
	public State CurState
	{
		get { return _curState; }
		set { _curState = value; }
	}

	public State AddState(State state)
	{
		_states[state.ID] = state;
		return state;
	}

	public State GetState(int id)
	{
		State state = null;
		_states.TryGetValue(id, out state);
		return state;
	}

	/// <summary>
	/// Changes state whether or not the current one has a transition to it. The new state is
	/// current before its OnEnterState runs, so a change made from there wins.
	/// </summary>
	public void ChangeState(State next)
	{
		State prev = _curState;
		if (null != prev)
		{
			prev.OnLeaveState();
		}

		_curState = next;
		if (null != _curState)
		{
			_curState.OnEnterState();
		}
	}

	public void Input(int inputID)
	{
		if (null == _curState)
		{
			return;
		}

		State next = _curState.GetStateByInput(inputID);
		if (null == next)
		{
			return;
		}

		ChangeState(next);
	}

	public void Update()
	{
		if (null == _curState)
		{
			return;
		}

		_curState.Update();
	}
}
