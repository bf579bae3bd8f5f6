/*
 * Holds one state per id and switches between them; changeState makes the stored state current and
 * runs its OnEnterState.
 */
using System.Collections.Generic;

public class MessageStateMachine
{
    protected Dictionary<MessageState.eLineMessage, MessageState> _messageStates;

    public MessageStateMachine()
	{
	    _messageStates = new Dictionary<MessageState.eLineMessage, MessageState>();
	}
	
	// 전체 상태
	protected MessageState _curState;
	public MessageState CurState { get { return _curState; } }
	public MessageState.eLineMessage CurStateID { get { return _curState.StateID; } }
	
	public void InputState(MessageState _state)
	{
		// A second state with the same id is ignored, so the first one registered stays.
		if(_messageStates.ContainsKey(_state.StateID) == false)
			_messageStates.Add(_state.StateID,_state);
	}
	
	public void changeState(MessageState.eLineMessage type)
	{
		// An id that was never registered throws KeyNotFoundException, and before the first change
		// CurStateID throws on the null state.
		_curState = _messageStates[type];
		_curState.OnEnterState();
	}
}
