using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs operations on the game clock (Time.time): a one-shot operation once its delay is over, a
/// period operation every frame from its delay until delay plus duration, with _t running from 0
/// to 1, and then OnEnd once.
/// </summary>
public class Scheduler : MonoBehaviour
{
	public abstract class IOperation
	{
		public virtual void Do()
		{
		}
	}

	public abstract class IPeriodOperation
	{
		/// <summary>
		/// Share of the duration used up, 0 to 1.
		/// </summary>
		protected float _t;

		public float t { get { return _t; } set { _t = value; } }

		public virtual void Do()
		{
		}

		public virtual void OnEnd()
		{
		}
	}

	protected class Entry
	{
		public IOperation _op;
		public IPeriodOperation _periodOp;
		public float _beginTime;
		public float _duration;
	}

	protected static Scheduler _instance;
	public static Scheduler instance { get { return _instance; } }

	protected List<Entry> _entries = new List<Entry>();

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		if (this == _instance)
			_instance = null;
	}

	public void AddOperation(IOperation op, float delay)
	{
		Entry entry = new Entry();
		entry._op = op;
		entry._beginTime = Time.time + delay;
		_entries.Add(entry);
	}

	public void AddPeriodOperation(IPeriodOperation op, float delay, float duration)
	{
		Entry entry = new Entry();
		entry._periodOp = op;
		entry._beginTime = Time.time + delay;
		entry._duration = duration;
		_entries.Add(entry);
	}

	void Update()
	{
		float now = Time.time;
		// A copy, so that operations added while these run wait for the next frame.
		foreach (Entry entry in _entries.ToArray())
		{
			if (now < entry._beginTime)
				continue;

			if (null != entry._op)
			{
				_entries.Remove(entry);
				entry._op.Do();
				continue;
			}

			// The last tick runs at _t = 1, right before OnEnd.
			bool end = now >= entry._beginTime + entry._duration;
			entry._periodOp.t = end ? 1f : (now - entry._beginTime) / entry._duration;
			entry._periodOp.Do();
			if (end)
			{
				_entries.Remove(entry);
				entry._periodOp.OnEnd();
			}
		}
	}
}
