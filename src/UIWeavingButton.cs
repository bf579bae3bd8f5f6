using UnityEngine;

[AddComponentMenu("Custom GUI/Weaving Button")]
public class UIWeavingButton : UIButton 
{	
	public override void OnInput(POINTER_INFO ptr)
	{	
		base.OnInput(ptr);
		
		// A disabled button takes no press, but still takes the release of a press made before.
		if (!m_controlIsEnabled && POINTER_INFO.INPUT_EVENT.PRESS == ptr.evt)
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
	
	protected override void OnDisable()
	{
		// A disable during a press ends it as a release would, so touch gestures resume.
		if (CONTROL_STATE.ACTIVE == m_ctrlState)
		{
			InputManager.instance.usingTouches = true;
		}
		base.OnDisable();
	}
}
