/*
 * A button that sets its own hover, active and normal states. It then lets the base class handle
 * the input, and on the trigger event opens the "Panel_Main_Item_Sub" shop panel for _ItemType.
 */
using UnityEngine;

public class UIShowShopPanelButton : UIButton
{
	public ShopItemInfo.ItemType _ItemType;
	
	public override void OnInput(POINTER_INFO ptr)
	{
		if( !m_controlIsEnabled ) return;
		
		// The delegate gets ptr by reference, so it can change the event before anything below
		// reads it.
		if(inputDelegate != null)
            inputDelegate(ref ptr);

		switch (ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.MOVE :
			{
				if(m_ctrlState != UIButton.CONTROL_STATE.OVER)
				{
				    SetControlState(UIButton.CONTROL_STATE.OVER);
				
					if( null != soundOnOver )
					{
						soundOnOver.PlayOneShot( soundOnOver.clip );
					}
				}
				
				
				break;
			}
			case POINTER_INFO.INPUT_EVENT.PRESS :
			case POINTER_INFO.INPUT_EVENT.HOLD :
			{
				SetControlState(UIButton.CONTROL_STATE.ACTIVE);
				break;
			}
			case POINTER_INFO.INPUT_EVENT.RELEASE :
			case POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE :
			{
				// A cursor stays over the button after release, so it goes back to hover. Touch
				// input goes back to normal.
				if(UIManager.instance.pointerType == UIManager.POINTER_TYPE.CURSOR )
				{
				    SetControlState(UIButton.CONTROL_STATE.OVER);
				}
				else
				{
				    SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
				break;
			}
			case POINTER_INFO.INPUT_EVENT.DRAG :
			{
				SetControlState(UIButton.CONTROL_STATE.NORMAL);
				break;
			}
		}
	
		base.OnInput(ptr);
		
		bool bProcess = false;
		
		// In repeat mode, every input that arrives while ACTIVE opens the panel. Otherwise only
		// the configured event does.
		if(repeat)
		{
		    if(m_ctrlState == UIButton.CONTROL_STATE.ACTIVE)
				bProcess = true;
		}
		else if(ptr.evt == whenToInvoke) 
			bProcess = true;
		
		if(!bProcess) return;
		
		// effect play
		if(ptr.evt == whenToInvoke && soundOnClick != null)
		    soundOnClick.PlayOneShot( soundOnClick.clip );
		
 		// The as-cast yields null when no panel has that name or it is not a UIShopItemPanel, and
 		// then nothing is shown. changeDelegate still runs either way.
 		UIShopItemPanel panel = GUIEventHandler.instance.GetRuntimePanel("Panel_Main_Item_Sub") as UIShopItemPanel;
		if( null != panel )
		{
			panel.Show( _ItemType );
		}

		if(changeDelegate != null)
            changeDelegate(this);	   	
	}
}
