using UnityEngine;

[AddComponentMenu("Custom GUI/Weaving Button")]
public class UIWeavingButton : UIButton 
{	
	public override void OnInput(POINTER_INFO ptr)
	{	
		base.OnInput(ptr);
		
		if (!m_controlIsEnabled)
		{
			return;
		}
		
		switch (ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS :
			{
				// Touch gestures pause while the button is held and resume on release.
				InputManager.instance.usingTouches = false;
				InputManager.instance.ResetTouches();
				break;
			}
			
			case POINTER_INFO.INPUT_EVENT.RELEASE :
			case POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE :
			{
				InputManager.instance.usingTouches = true;
				break;	
			}
		}
	}
}
