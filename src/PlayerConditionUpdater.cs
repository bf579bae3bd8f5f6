/*
 * Drives a progress bar from the saved condition value, either setting it at once or scheduling an
 * animated change with a sound, and stops that sound if the object is disabled before the
 * animation ends.
 */
using UnityEngine;

[AddComponentMenu("Updater/Player Condition")]
public class PlayerConditionUpdater : MonoBehaviour 
{
    public int _soundIndex = -1;
	public float _duration;
	public int _soundChannel;

    protected float _endTime;
	
	protected UIProgressBar _conditionBar;
    public UIProgressBar conditionBar { get { return _conditionBar; } }
	
	// Use this for initialization
	void Start () 
	{
        if (null == gameObject)
        {
            return ;
        }
		
		_conditionBar = gameObject.GetComponentInChildren<UIProgressBar>();
		// The first OnEnable ran before the bar was cached, so the first refresh is here.
		Refresh();
	}
	
	void OnEnable()
	{
        Refresh();
	}

    void OnDisable()
    {
        // _endTime is only set by animated refreshes, and a sound index of -1 means no sound was
        // requested, so in either case there is nothing to stop.
        if (_endTime <= Time.time || _soundIndex == -1)
        {
            return;
        }

        SoundManager.instance.StopSound(_soundChannel);
    }
	
	public virtual float GetValue()
	{
		return SaveData.GetCondition() / 100f;
	}
	
	public void Refresh()
	{
		Refresh(false);
	}
	
	public void Refresh(bool animate)
	{
		if (null == _conditionBar)
		{
			return ;
		}

        if (animate)
        {
            float curValue = conditionBar.Value;
            // destValue is a change, not a target: with the bar at 0.8 and condition 50, GetValue
            // is 0.5 and this passes -0.3.
            float destValue = GetValue() - curValue;
            Scheduler.instance.AddPeriodOperation(
                new SetProgressBarValue(conditionBar, curValue, destValue, _soundChannel, _soundIndex),
                0f,
                _duration);
            _endTime = Time.time + _duration;
        }
        else
        {
            _conditionBar.Value = GetValue();
        }
	}
}
