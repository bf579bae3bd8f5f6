using UnityEngine;

/// <summary>
/// Attach to doMega Button for showing skill select panel
/// whein player click doMega button
/// </summary>
public class UIShowSkillPanelButton : UIButton
{
	public eSkillType _type;
	
	/// <summary>
	/// Replays the base button's state handling so the pointer events drive the look and sound,
	/// then fires changeDelegate on the configured event.
	/// </summary>
	public override void OnInput(POINTER_INFO ptr)
	{
		if (m_controlIsEnabled == false)
			return;

		if (inputDelegate != null)
			inputDelegate(ref ptr);

		switch (ptr.evt)
		{
		case POINTER_INFO.INPUT_EVENT.MOVE:
			// Plays the hover sound only on entering OVER, not on every move.
			if (m_ctrlState != CONTROL_STATE.OVER)
			{
				SetControlState(CONTROL_STATE.OVER);
				if (soundOnOver != null)
				{
					soundOnOver.PlayOneShot(soundOnOver.clip);
				}
			}
			break;
		case POINTER_INFO.INPUT_EVENT.PRESS:
		case POINTER_INFO.INPUT_EVENT.DRAG:
			SetControlState(CONTROL_STATE.ACTIVE);
			break;
		case POINTER_INFO.INPUT_EVENT.TAP:
		case POINTER_INFO.INPUT_EVENT.RELEASE:
			// Only a mouse still hovers after the release; on touch a tap or release returns the
			// button to NORMAL.
			if (UIManager.instance.pointerType == UIManager.POINTER_TYPE.MOUSE)
			{
				SetControlState(CONTROL_STATE.OVER);
			}
			else
			{
				SetControlState(CONTROL_STATE.NORMAL);
			}
			break;
		case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
		case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			SetControlState(CONTROL_STATE.NORMAL);
			break;
		}

		base.OnInput(ptr);

		// In repeat mode the delegate fires on every input while ACTIVE; otherwise only on the
		// whenToInvoke event.
		if (repeat)
		{
			if (m_ctrlState != CONTROL_STATE.ACTIVE)
				return;
		}
		else if (ptr.evt != whenToInvoke)
			return;

		if (ptr.evt == whenToInvoke
			&& soundOnClick != null)
		{
			soundOnClick.PlayOneShot(soundOnClick.clip);
		}

		UIShopSkillPanel panel = GUIEventHandler.instance.GetRuntimePanel("Panel_Main_Shop_Skill_Sub") as UIShopSkillPanel;

		// Listeners decide what to open; this button only reports the click.
		if (changeDelegate != null)
			changeDelegate(this);
	}
}
