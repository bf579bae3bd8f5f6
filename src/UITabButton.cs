/*
 * UIButton for one tab of a tab menu. setTabData stores the tab's position and routes clicks to
 * the menu's OnTabClick; SetClickStatus shows the on or off graphic; OnInput follows UIButton
 * input handling but sends the position as the message argument.
 */
using UnityEngine;

public class UITabButton : UIButton 
{
	public GameObject _btnTabOn;
	public GameObject _btnTabOff;
	
	/// <summary>
	/// Stays -1 until setTabData is called.
	/// </summary>
	protected int tabPosition = -1;
	
	
	public void setTabData(int position, MonoBehaviour invokeObj)
	{
		tabPosition = position;
		scriptWithMethodToInvoke = invokeObj;
        methodToInvoke = "OnTabClick";
	}
	
	public void SetClickStatus(int index)
	{
		bool result = false;
		
		if (index == tabPosition)
			result = true;
		else
			result = false;
		
		// Either graphic is optional and is skipped when unassigned.
		if( _btnTabOff)
			CommonAction.Show(_btnTabOff.transform, !result);
		
		if( _btnTabOn)
			CommonAction.Show(_btnTabOn.transform, result);
	}
	
	public override void OnInput(POINTER_INFO ptr)
	{
		if (!m_controlIsEnabled) return;
		
		// Allow forced call of input delegate, even if control state doesn't dictate it.
		if (inputDelegate != null)
			inputDelegate(ref ptr);
		
		switch (ptr.evt )
		{
		case POINTER_INFO.INPUT_EVENT.PRESS_DOWN:
			SetControlState(UIButton.CONTROL_STATE.ACTIVE);
			break;
		case POINTER_INFO.INPUT_EVENT.PRESS_UP:
		case POINTER_INFO.INPUT_EVENT.PRESS_CANCEL:
            // On release or cancel the button is highlighted, except with the air-mouse pointer,
            // where it returns to normal.
            if (UIManager.instance.pointerType != UIManager.POINTER_TYPE.AIRMOUSE)
            {
                SetControlState(UIButton.CONTROL_STATE.HIGHLIGHT);
            }
            else
            {
                SetControlState(UIButton.CONTROL_STATE.NORMAL);
            }
            break;
		}
		
		// && binds tighter than ||: repeat buttons fire only while active, and other buttons only
		// on the whenToInvoke event.
		if ( repeat && m_ctrlState != UIButton.CONTROL_STATE.ACTIVE || !repeat && ptr.evt != whenToInvoke)
			return;
		
		if (ptr.evt == whenToInvoke && soundOnClick != null)
		{
			soundOnClick.PlayOneShot(soundOnClick.clip);
		}
		
		if (scriptWithMethodToInvoke != null)
		{
			// tabPosition is passed as the argument, so the receiver's OnTabClick gets this tab's
			// index.
			scriptWithMethodToInvoke.SendMessage(methodToInvoke, tabPosition);
		}
		
		if (changeDelegate != null)
			changeDelegate(this);
	}
}
