// Stand-in for PlayMaker's PlayMakerFSM component (global namespace): holds one Fsm with its variables.
using System;
using UnityEngine;
using HutongGames.PlayMaker;

public class PlayMakerFSM : MonoBehaviour
{
	readonly Fsm _fsm = new Fsm();

	public Fsm Fsm { get { return _fsm; } }
	public FsmVariables FsmVariables { get { return _fsm.Variables; } }

	/// <summary>Host hook: Fsm.Event(eventName) moves ActiveState to toState and calls onEnter (may be null).</summary>
	public void AddTransition(string eventName, string toState, Action onEnter)
	{
		_fsm.AddTransition(eventName, toState, onEnter);
	}

	/// <summary>Host hook: as above, for the event sent while fromState is active (before one from any state).</summary>
	public void AddTransition(string fromState, string eventName, string toState, Action onEnter)
	{
		_fsm.AddTransition(fromState, eventName, toState, onEnter);
	}
}
