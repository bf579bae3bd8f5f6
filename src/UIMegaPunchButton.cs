/*
 * A mega punch button that clears tracked touches on each press. Show switches the whole object
 * and its input on or off together. When showing, Show plays the player's mega punch data name as
 * an animation on each icon.
 */
using UnityEngine;

[AddComponentMenu("Custom GUI/Mega Punch Button")]
public class UIMegaPunchButton : UIButton 
{
	public PackedSprite[] m_spriteIcon;
	protected bool m_bShow = true;
	
	public override void OnInput(POINTER_INFO ptr)
	{
		// The base class never sees input while the control is disabled.
		if (!m_controlIsEnabled)
		{
			return;
		}
		
		base.OnInput(ptr);
		
		switch (ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS :
			{
				InputManager.instance.ResetTouches();
				break;
			}
			
			case POINTER_INFO.INPUT_EVENT.RELEASE :
			case POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE :
			{
				break;	
			}
		}
	}
	
	public void Show(bool show)
	{
		gameObject.SetActiveRecursively(show);
		
		controlIsEnabled = show;
		
		// Hiding stops here, so the icons are refreshed only when shown.
		if( !show ) return;
		
		MegaPunchData data = GameManager.instance.player.megaPunchData;
		if( null == data ) return;
				
		foreach(PackedSprite icon in m_spriteIcon)
		{
			icon.Hide(false);
			icon.PlayAnim( data.name );
		}
		
	}
}
