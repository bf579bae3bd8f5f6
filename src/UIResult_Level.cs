/*
 * Result-screen level display. Start finds the progress bar and the SP2_Levelup child, hides that
 * effect, writes the previous level when the child exists, and schedules OnResultScoreAnimEnd on
 * GUIEventHandler after MaxDuration seconds. The dirty flag makes the first Update set the bar to
 * the previous experience ratio.
 */
using UnityEngine;

public class UIResult_Level : MonoBehaviour {

	public SpriteText[] _txtLevel;
    protected UIProgressBar _barExp;
	protected GameObject _effectUp;

	protected bool dirty;
	
	public float MaxDuration = 2;

	public SpriteText[] Level { get { return _txtLevel; } }
    public UIProgressBar ExpBar { get { return _barExp; } }
    public GameObject LevelupEffect { get { return _effectUp; } }
	
	void Start()
	{
		int preLevel = GameManager.instance.prevLV;
		
        _barExp = GetComponentInChildren<UIProgressBar>();

		Transform t = transform.FindChild ("SP2_Levelup");
		_effectUp = t != null ? t.gameObject : null;

		if ( null != _effectUp )
		{
			_effectUp.SetActiveRecursively( false );
		}
		
		// The level text is written only when the SP2_Levelup child exists.
		if ( null != t) {
			SetLevelText( preLevel.ToString() );
		}

		// Invoked on GUIEventHandler, so that object runs the timer and receives the call.
		GUIEventHandler.instance.Invoke("OnResultScoreAnimEnd", MaxDuration);
		dirty = true;
	}

	void Update()
	{
		if ( dirty )
		{
			// Runs once, on the first Update after Start.
			_barExp.Value = GameManager.instance.prevExpRatio;
			dirty = false;
		}	
	}

	void SetLevelText(string str)
	{
		if ( _txtLevel == null )
			return;

		foreach ( SpriteText text in _txtLevel )
		{
			text.Text = str;
		}
	}
}
