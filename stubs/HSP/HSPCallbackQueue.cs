// Part of the HSP platform stand-in: delivers the platform's replies at the engine's next frame, as replies
// from the network would arrive (the SDK called its callbacks on the main thread during a frame).
using System;
using System.Collections.Generic;
using UnityEngine;

public class HSPCallbackQueue : MonoBehaviour
{
	static HSPCallbackQueue _queue;
	static readonly List<Action> _pending = new List<Action>();

	/// <summary>Queues a reply; the next frame delivers it (in the order the requests were made).</summary>
	public static void Post(Action reply)
	{
		if (null == _queue)
		{
			// First use, or the engine was reset: replies still waiting belong to that earlier run.
			_pending.Clear();
			GameObject go = new GameObject("HSP");
			_queue = go.AddComponent<HSPCallbackQueue>();
			DontDestroyOnLoad(go);
		}
		_pending.Add(reply);
	}

	void Update()
	{
		Action[] replies = _pending.ToArray();
		_pending.Clear();
		foreach (Action reply in replies)
		{
			try
			{
				reply();
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
		}
	}

	void OnDestroy()
	{
		// The engine was reset: replies to requests of that run are dropped.
		if (ReferenceEquals(this, _queue))
		{
			_queue = null;
			_pending.Clear();
		}
	}
}
