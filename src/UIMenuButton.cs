/*
 * Handles pointer input for a button that sets its own control state instead of the base handling.
 * It plays the hover sound only when the button first enters OVER and the click sound on the
 * whenToInvoke event. It also swaps in the DISABLED look while the control is disabled, without
 * hiding the button.
 */
using UnityEngine;

/// <summary>
/// enables / disables the button without hiding the graphics.
/// </summary>
public class UIMenuButton : UIButton
{
	public override void OnInput(POINTER_INFO ptr)
	{
		if (inputDelegate != null) inputDelegate(ref ptr);

		switch (ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS:
				SetControlState(CONTROL_STATE.ACTIVE);
			break;

			case POINTER_INFO.INPUT_EVENT.RELEASE:
			case POINTER_INFO.INPUT_EVENT.TAP:
			{
				// A touchpad has no hover, so a release returns to NORMAL instead of OVER.
				if (UIManager.instance.pointerType != UIManager.POINTER_TYPE.TOUCHPAD)
				{
					SetControlState(CONTROL_STATE.OVER);
				}
				else
				{
					SetControlState(CONTROL_STATE.NORMAL);
				}
			}
			break;

			case POINTER_INFO.INPUT_EVENT.MOVE:
			{
				if (m_ctrlState != CONTROL_STATE.OVER)	// over sound -> menu button only
				{
					SetControlState(CONTROL_STATE.OVER);
					if (soundOnOver != null)
						soundOnOver.PlayOneShot(soundOnOver.clip);
				}
			}
			break;			
			case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			{
				SetControlState(CONTROL_STATE.NORMAL);
			}
			break;
		}
		
		// With repeat, the method is invoked on every input event while the button is held ACTIVE;
		// otherwise only on whenToInvoke.
		if ((repeat)
			? (m_ctrlState == CONTROL_STATE.ACTIVE)
			: (ptr.evt == whenToInvoke)
		)
		{
			// tap sound
			if(ptr.evt == whenToInvoke)
				if (soundOnClick != null)
					soundOnClick.PlayOneShot(soundOnClick.clip);
			
			if (scriptWithMethodToInvoke != null)
			{
				scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
			}			
			
			if (changeDelegate != null)
			{
				changeDelegate(this);
			}
		}
	}
	public override void SetState(int index)
	{
		// A disabled control always shows its disabled state, whatever index is requested.
		if (!controlIsEnabled) index = (int)CONTROL_STATE.DISABLED;
		base.SetState(index);
	}
}
