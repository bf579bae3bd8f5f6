/*
 * An options panel that mirrors saved settings into toggle buttons and writes toggle changes back.
 * Each enable marks the panel dirty, and the next Update refreshes it once. On every toggle, state
 * 0 means on: Refresh sets 0 for true and IsStateOn reads StateNum 0 as true.
 */
using UnityEngine;

public class UIPanelOptions : UIPanel {
	public UIStateToggleBtn _vibration;
	public UIStateToggleBtn _bgm;
	public UIStateToggleBtn _sound;
	public UIStateToggleBtn _tutorial;
	public UIStateToggleBtn _localPush;
	public SpriteTextHelper _version;
	public SpriteTextHelper _builds;
	public SpriteTextHelper _csode;
	
	protected bool dirty = false;
	
    /// <summary>
    /// The refresh is put off to Update rather than done here, and happens once per enable.
    /// </summary>
    void OnEnable() {
		dirty = true;	
	}
	
	void Update () {
		
		if( dirty == true  )
		{
		    Refresh();
			
			dirty = false;
		}
	}
	
	void Refresh()
	{
		if( _vibration )
		{						
			// On devices that cannot vibrate, the vibration toggle is hidden by scaling it to
			// zero.
			if( CommonAction.isVibratable )
			     _vibration.SetToggleState( Option.instance.vibrationON ? 0 : 1 ); 
			else
				_vibration.transform.localScale = Vector3.zero;
		}
		
		if( _bgm )
		{
			_bgm.SetToggleState( Option.instance.bgmON ? 0 : 1 ); 
		}
		
		if( _sound )
		{
			_sound.SetToggleState( Option.instance.soundON ? 0 : 1 );
		}				 
		
		if( _tutorial )
		{
			_tutorial.SetToggleState( SaveData.IsShowTutorial() ? 0 : 1 );
		}
		
		if( _localPush )
		{
			_localPush.SetToggleState( Option.instance.localPush ? 0 : 1 );
		}
		
        if(_version)
			_version.Refresh( new object[] { Constants.bundleVersion } );
		if(_builds)
			_builds.Refresh( new object[] { Constants.buildVersion } );

		if(_csode) {
			string cscode = HSPHelper.Instance.getCSCode();
			// With no code, the label is removed and the field nulled, so later refreshes skip it.
			if( string.IsNullOrEmpty( cscode ) == true ) {
				CommonAction.SafeDestroy( _csode.gameObject );
				_csode = null;
			} else {
				Debug.Log("[Unity] - CS CODE =" + cscode );
                // For example, a code "AB12" shows as "cscode:" with "ab12" on the next line.
                _csode.Refresh( new object[] { "cscode:\n" + cscode.ToLower() } );
			}
		}
	}
	
	void OnBack()
    {
        GUIEventHandler.instance.GotoMainMenu();
    }
	
	void OnOptionBgm()
	{
		if( null == Option.instance ) return;
		
		Option.instance.bgmON = IsStateOn( _bgm );	
	}
	
	void OnOptionSound()
	{
		if( null == Option.instance ) return;

		Option.instance.soundON = IsStateOn( _sound );	
	}
	
	void OnOptionVibration()
	{
		if( null == Option.instance ) return;

		bool oldValue = Option.instance.vibrationON;
		bool newValue = IsStateOn( _vibration );		
		Option.instance.vibrationON = newValue;

		// The device vibrates only on a switch from off to on, as feedback.
		if(oldValue != newValue && newValue == true)
		{
			CommonAction.Vibrate();
		}
	}
	
	void OnOptionTutorial()
	{
		// The value is stored in SaveData, so unlike the other handlers this one does not need
		// Option.instance.
		bool bState = IsStateOn( _tutorial );
		
		SaveData.SetShowTutorial( bState );
	}	
	
	void OnOptionLocalPush()
	{
		bool state = IsStateOn(_localPush);
		
        Option.instance.localPush = state;
        if (state) 
		{
   			long nextlocalpushtimeLong = PlayerPrefsX.GetLong("next_local_push_time", 0);
            
            System.DateTime nextLocalPushTime = System.DateTime.FromBinary( nextlocalpushtimeLong );
            System.DateTime now = NISTService.UTCNow;
            
			if( (nextLocalPushTime - now).TotalSeconds > 0)
			{
			}
        }
	}	
	
	bool IsStateOn(UIStateToggleBtn button)
	{
		if( null == button ) return false;
		
		// A missing button reads as off.
		return 0 == button.StateNum;
	}
}
