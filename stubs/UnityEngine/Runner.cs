// Stand-in for the Unity engine (UnityEngine): the Invoke timers and coroutines of MonoBehaviours.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Pending invokes and running coroutines; stepped once a frame after Update.</summary>
	internal static class Runner
	{
		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		static List<Invocation> _invokes = new List<Invocation>();
		static List<Coroutine> _coroutines = new List<Coroutine>();
		const float Eps = 1e-4f;

		internal static void Clear()
		{
			_invokes.Clear();
			_coroutines.Clear();
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			Invocation inv = new Invocation();
			inv.owner = owner;
			inv.method = method;
			inv.due = Time.time + time;
			_invokes.Add(inv);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			_invokes.RemoveAll(delegate(Invocation i) { return i.owner == (object)owner && (null == method || i.method == method); });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner._gameObject._active)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co._owner = owner;
			co._stack.Push(routine);
			_coroutines.Add(co);
			Resume(co);
			return co;
		}

		/// <summary>Stops the behaviour's coroutines (its object was deactivated or destroyed).</summary>
		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in _coroutines)
				if (co._owner == (object)owner)
					co._stopped = true;
			_coroutines.RemoveAll(delegate(Coroutine c) { return c._stopped; });
		}

		/// <summary>Drops the invokes and coroutines of a destroyed behaviour.</summary>
		internal static void Forget(MonoBehaviour owner)
		{
			CancelInvoke(owner, null);
			StopCoroutines(owner);
		}

		/// <summary>Due invokes, then coroutines whose wait is over (each at most once a frame).</summary>
		internal static void Step()
		{
			foreach (Invocation inv in _invokes.ToArray())
			{
				if (inv.due > Time.time + Eps || !_invokes.Contains(inv))
					continue;
				if (inv.owner._destroyed)
				{
					_invokes.Remove(inv);
					continue;
				}
				_invokes.Remove(inv);
				if (!Messages.Invoke(inv.owner, inv.method))
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
			foreach (Coroutine co in _coroutines.ToArray())
			{
				if (co._stopped || co._done || co._lastStep == Time._frameCount)
					continue;
				if (co._waitUntil >= 0 && co._waitUntil > Time.time + Eps)
					continue;
				if (!WaitOver(co._waitFor))
					continue;
				Resume(co);
			}
			_coroutines.RemoveAll(delegate(Coroutine c) { return c._stopped || c._done; });
		}

		static bool WaitOver(object waitFor)
		{
			if (null == waitFor)
				return true;
			Coroutine other = waitFor as Coroutine;
			if (null != other)
				return other._done || other._stopped;
			WWW www = waitFor as WWW;
			if (null != www)
				return www.isDone;
			AsyncOperation op = waitFor as AsyncOperation;
			if (null != op)
				return op.isDone;
			return true;
		}

		/// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
		static void Resume(Coroutine co)
		{
			// started between frames (by the host), a coroutine resumes in the coming frame
			co._lastStep = Scene._inFrame ? Time._frameCount : Time._frameCount - 1;
			co._waitFor = null;
			co._waitUntil = -1f;
			while (!co._stopped)
			{
				if (0 == co._stack.Count || co._owner._destroyed)
				{
					co._done = true;
					return;
				}
				IEnumerator top = co._stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (System.Exception e)
				{
					Debug.LogError(e);
					co._done = true;
					return;
				}
				if (!more)
				{
					co._stack.Pop();
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (null != nested)
				{
					co._stack.Push(nested);
					continue;
				}
				WaitForSeconds wait = y as WaitForSeconds;
				if (null != wait)
					co._waitUntil = Time.time + wait._seconds;
				else if (y is Coroutine || y is WWW || y is AsyncOperation)
					co._waitFor = y;
				return;
			}
		}
	}
}
