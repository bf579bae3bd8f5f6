using UnityEngine;

/// <summary>
/// A boxer's state for the action it plays: it knows its boxer and the time that action ends. Its
/// ID is the boxer's Athlete.StateID value.
/// </summary>
public class AthleteState : State
{
	protected Athlete _athlete;
	protected float _endTime;

	public AthleteState(int ID, Athlete athlete)
		: base(ID)
	{
		_athlete = athlete;
	}

	/// <summary>
	/// Absolute time the action ends; entering the state sets it to the entry time, so a state
	/// with no action length set is finished at once.
	/// </summary>
	public float endTime
	{
		get { return _endTime; }
		set { _endTime = value; }
	}

	public float leftTime
	{
		get { return Mathf.Max(0.0F, _endTime - Time.time); }
	}

	public virtual bool IsFinished()
	{
		return Time.time >= _endTime;
	}

	public override void OnEnterState()
	{
		base.OnEnterState();

		_endTime = Time.time;
	}
}
