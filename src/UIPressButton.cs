/*
 * While held, this button sends methodToInvoke to its target object every frame with
 * ValueForMethod scaled by the frame time. Over one second of holding, the values sent add up to
 * about ValueForMethod.
 */
using UnityEngine;

[AddComponentMenu("Custom GUI/Press Button")]
public class UIPressButton : UIButton 
{
	public float ValueForMethod = 0;
	protected bool _Pressed = false;
	
	public bool pressed
	{
		get
		{
			return _Pressed;
		}
	}
	
	void Update()
	{
		if(pressed && null != scriptWithMethodToInvoke )
		{
			// For example, 90 at 60 frames per second sends about 1.5 per frame.
			float valueForMethod = ValueForMethod* Time.deltaTime;
			scriptWithMethodToInvoke.SendMessage(methodToInvoke, valueForMethod);
		}
	}
	
	public override void OnInput( POINTER_INFO ptr )
	{
		// This class handles press and release itself without calling the base input handler.
		// While the control is disabled, both events are ignored, so a held state stays as it is.
		if (!m_controlIsEnabled)
		{
			return;
		}
		
		switch( ptr.evt )
		{
			case POINTER_INFO.INPUT_EVENT.PRESS :
			{
				_Pressed = true;
				
				if( soundOnClick != null )
				    soundOnClick.PlayOneShot( soundOnClick.clip );
				
				SetControlState(UIButton.CONTROL_STATE.ACTIVE);
				break;
			}
			case POINTER_INFO.INPUT_EVENT.RELEASE :
			case POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE :
			{
				SetControlState(UIButton.CONTROL_STATE.NORMAL);
				_Pressed = false;
				
				break;
			}
		}
	}
}
