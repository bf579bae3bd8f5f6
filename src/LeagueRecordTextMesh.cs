/*
 * Counts a displayed record value up from _startValue to _startValue + _deltaValue and writes each
 * step to every child SpriteText. Start fetches the delta, works out the duration and schedules
 * the count _delayTime seconds ahead. Update then interpolates until the end time. OnStart may
 * begin a sound for the count. OnFinish stops that sound, asks GUIEventHandler to invoke
 * methodToInvoke by name and disables the component, so the finish runs once.
 */
using UnityEngine;

public class LeagueRecordTextMesh : MonoBehaviour {
	public enum eRecordType 
	{
        TOTAL_EARNED_MONEY = 0,
        OFFENSE_MONEY,
        OFFENSE_RANK,
        DEFENSE_MONEY,
	    DEFENSE_RANK,
        BONUS_MONEY,
        BONUS_RANK,
        CAREER_PRIZE_MONEY,
        MISSION_MONEY,
        ONLINE_RANK_POINT,
	}
	
	public enum eAnimationType
	{
		BY_VALUE = 0,
		BY_TIME,
	}
	
	public eRecordType _type;

	public eAnimationType _animType;
	public float _animParam;
	public float _maxDuration = 1;
	
	public int _soundIndex = -1;
	public int _soundChannel;
	public bool _soundLoop = true;
	
	public float _delayTime = 0;
	
	public string _bringPanel = string.Empty;

    public string methodToInvoke;

	
	protected SpriteText[] _texts;
	/// <summary>
	/// Both stay at float.MaxValue until Start runs, so Update returns early before then.
	/// </summary>
	protected float _beginTime = float.MaxValue;
	protected float _endTime = float.MaxValue;

	protected float _duration;
	protected bool _initialized = false;
	protected bool _started = false;

	protected int _startValue;
	protected int _deltaValue;
	
	void Awake()
	{
		if( null == gameObject ) return;
		
	    _texts = gameObject.GetComponentsInChildren<SpriteText>();
	}

	// Use this for initialization
	void Start () {

        string str = string.Empty;

		if(!_initialized)
		{
			// Only these three types fetch a delta. Any other type keeps _deltaValue at 0, gets a
			// zero duration and keeps showing the start value.
			switch( _type )
			{
			case eRecordType.TOTAL_EARNED_MONEY:
				_deltaValue = GameManager.leagueManager.GetTotalEarnedMoney();
				break;
			case eRecordType.CAREER_PRIZE_MONEY:
				_deltaValue = GameManager.leagueManager.CalcPrizeMoney();
				break;
			case eRecordType.MISSION_MONEY:
				_deltaValue = GameManager.instance.matchMission.reward;
				break;
			}
			
			if( _deltaValue == 0)
			{
				_duration = 0;
			}
			else
			{    
				switch(_animType)
				{
				case eAnimationType.BY_TIME:
					 _duration = Mathf.Min( _animParam, _maxDuration);
					break;
				case eAnimationType.BY_VALUE:
					// _animParam is units per second here. For example, a delta of 500 at 250 per
					// second gives 2 s, which the default _maxDuration of 1 caps to 1 s.
					_duration =  Mathf.Min( Mathf.Abs( _deltaValue ) / _animParam, _maxDuration);
					break;
				}
			}

			_beginTime = Time.time + _delayTime;
			_endTime = _beginTime + _duration;
			
            _initialized = true; 

            if (!string.IsNullOrEmpty(str))
            {
                SetMeshText(str);
            }
            else
            {
                SetMeshText(GetValueString(_startValue));
            }
		}
	}
	
	void SetMeshText(string text)
	{
		// change all the texts in children
		foreach(SpriteText txt in _texts)
		{
			txt.Text = text;
		}
	}
	
	void UpdateMeshText()
	{
		if (_deltaValue == 0) {
			return;
		}
		
		float t = Mathf.Clamp01((Time.time - _beginTime) / (_endTime - _beginTime));
		// The cast truncates toward zero. For example, start 0, delta 1000 and t = 0.5 show 500.
		int intermediate = _startValue + (int)((float)_deltaValue * t);
		
		string str = GetValueString(intermediate);
		
		SetMeshText(str);
	}
	
	// Update is called once per frame
	void Update () {

		if (Time.time < _beginTime) {
			return;
		}
		
		if (!_started) {
			// The check is strict, so a frame landing exactly on _beginTime draws text but waits
			// for a later frame to start the sound.
			if (Time.time > _beginTime) {
				OnStart();
			}
		}
		UpdateMeshText();
		if (Time.time > _endTime) {
			OnFinish();
		}		
	}
	
	void OnStart()
	{
		// The sound starts only when there is something to count. The stop in OnFinish does not
		// check the delta.
		if(_soundIndex != -1 && _deltaValue != 0)
		{
		    SoundManager.instance.PlaySound(_soundChannel, _soundIndex, _soundLoop);
		}
		_started = true;
	}
	
	void OnFinish()
	{	
		if(_soundIndex != -1)
		{
		    SoundManager.instance.StopSound(_soundChannel);
		}

        InvokeScriptMethod();
		
		// Disabling stops Update, so OnFinish and the method invocation happen only once.
		enabled = false;
	}

    /// <summary>
    /// For example, 1500 becomes "1500 PTS" for total earned money and "1500 Gold" for the money
    /// types. Ranks and online points show the bare number, with no digit grouping.
    /// </summary>
    string GetValueString(int value)
    {
		switch(_type)
		{
		case eRecordType.TOTAL_EARNED_MONEY:
            return string.Format("{0} PTS", value);
		case eRecordType.CAREER_PRIZE_MONEY:
            return string.Format("{0} Gold",value );
        case eRecordType.OFFENSE_MONEY:
		case eRecordType.DEFENSE_MONEY:
		case eRecordType.BONUS_MONEY:
		case eRecordType.MISSION_MONEY:
            return string.Format("{0} Gold", value );
        default:
            return string.Format("{0}", value);
		}
    }

    protected void InvokeScriptMethod()
    {
        if (null == GUIEventHandler.instance || 
            null == methodToInvoke || 
            0 == methodToInvoke.Length)
            return;

        // A delay of 0 runs the named method on GUIEventHandler through Unity's Invoke.
        GUIEventHandler.instance.Invoke(methodToInvoke, 0);
    }
}
