// Stand-in for PlayMaker (HutongGames.PlayMaker): the state machine, its states and its named variables.
// The FSM graphs were scene data; here the start (host) gives each FSM its transitions through
// PlayMakerFSM.AddTransition(eventName, toState, onEnter).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmState
	{
		readonly string _name;

		public FsmState(string name) { _name = name; }

		public string Name { get { return _name; } }
	}

	public class FsmGameObject
	{
		readonly string _name;

		public FsmGameObject(string name) { _name = name; }

		public string Name { get { return _name; } }
		public GameObject Value { get; set; }
	}

	public class FsmBool
	{
		readonly string _name;

		public FsmBool(string name) { _name = name; }

		public string Name { get { return _name; } }
		public bool Value { get; set; }
	}

	/// <summary>The FSM's named variables; asking for a name the FSM does not hold yet adds it.</summary>
	public class FsmVariables
	{
		readonly Dictionary<string, FsmGameObject> _gameObjects = new Dictionary<string, FsmGameObject>();
		readonly Dictionary<string, FsmBool> _bools = new Dictionary<string, FsmBool>();

		public FsmGameObject GetFsmGameObject(string name)
		{
			FsmGameObject v;
			if (!_gameObjects.TryGetValue(name, out v))
			{
				v = new FsmGameObject(name);
				_gameObjects.Add(name, v);
			}
			return v;
		}

		public FsmBool GetFsmBool(string name)
		{
			FsmBool v;
			if (!_bools.TryGetValue(name, out v))
			{
				v = new FsmBool(name);
				_bools.Add(name, v);
			}
			return v;
		}
	}

	public class Fsm
	{
		class Transition
		{
			public FsmState to;
			public Action onEnter;
		}

		readonly Dictionary<string, Transition> _transitions = new Dictionary<string, Transition>();
		readonly Dictionary<string, FsmState> _states = new Dictionary<string, FsmState>();
		readonly FsmVariables _variables = new FsmVariables();
		FsmState _activeState;

		public Fsm()
		{
			_activeState = GetState("Start");
		}

		public FsmState ActiveState { get { return _activeState; } }
		public FsmVariables Variables { get { return _variables; } }

		/// <summary>Host hook: the event eventName moves the FSM to toState and then calls onEnter (may be null).</summary>
		public void AddTransition(string eventName, string toState, Action onEnter)
		{
			Transition t = new Transition();
			t.to = GetState(toState);
			t.onEnter = onEnter;
			_transitions[eventName] = t;
		}

		/// <summary>Host hook: the event eventName, sent while fromState is active, moves the FSM to toState
		/// and then calls onEnter; it goes before a transition added for the event from any state.</summary>
		public void AddTransition(string fromState, string eventName, string toState, Action onEnter)
		{
			AddTransition(fromState + "/" + eventName, toState, onEnter);
		}

		/// <summary>Sends an event: with a transition for it the FSM changes state; an event it has none for is ignored.</summary>
		public void Event(string eventName)
		{
			Transition t;
			if (!_transitions.TryGetValue(_activeState.Name + "/" + eventName, out t) && !_transitions.TryGetValue(eventName, out t))
				return;
			_activeState = t.to;
			if (null != t.onEnter)
				t.onEnter();
		}

		FsmState GetState(string name)
		{
			FsmState s;
			if (!_states.TryGetValue(name, out s))
			{
				s = new FsmState(name);
				_states.Add(name, s);
			}
			return s;
		}
	}
}
