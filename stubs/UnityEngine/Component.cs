// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour (Invoke, coroutines, messages).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject._transform; } }
		public Renderer renderer { get { return _gameObject.GetComponent<Renderer>(); } }

		internal override string GetName() { return null == (object)_gameObject ? "" : _gameObject.name; }
		internal override void SetName(string value) { _gameObject.name = value; }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return _gameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type t) { return _gameObject.GetComponentInChildren(t); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type t) { return _gameObject.GetComponentsInChildren(t); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		/// <summary>Enabling calls OnEnable, disabling OnDisable (on an active, awoken object).</summary>
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				Scene.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;
		internal bool _onEnableCalled;

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Calls the named method (any access) after time seconds of game time.</summary>
		public void Invoke(string methodName, float time) { Runner.AddInvoke(this, methodName, time); }
		public void CancelInvoke() { Runner.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Runner.CancelInvoke(this, methodName); }

		/// <summary>Runs the routine up to its first yield now, the rest in later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Runner.StartCoroutine(this, routine); }

		/// <summary>Starts the named method (any access, returning IEnumerator) as a coroutine.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			object r = Messages.Call(this, methodName, null);
			IEnumerator routine = r as IEnumerator;
			if (null == routine)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Runner.StartCoroutine(this, routine);
		}

	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal object _waitFor;
		internal float _waitUntil = -1f;
		internal int _lastStep = -1;
		internal bool _done;
		internal bool _stopped;
	}

	public class YieldInstruction
	{
	}

	/// <summary>Suspends a coroutine for seconds of (scaled) game time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;

		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}
}
