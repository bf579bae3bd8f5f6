using UnityEngine;

[AddComponentMenu("Custom GUI/Guard Button")]
public class UIGuardButton : UIButton {	
	protected bool _pressed = false;
	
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
				_pressed = true;
				
				GameManager.instance.DoGuard();
				
				// Gesture input is switched off and pending touches cleared so the press is not
				// also read as a swipe or punch.
				InputManager.instance.usingTouches = false;
				InputManager.instance.ResetTouches();
				break;
			}
			case POINTER_INFO.INPUT_EVENT.RELEASE :
			case POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE :
			{
				_pressed = false;
				
				GameManager.instance.DoRelax();
	
				InputManager.instance.usingTouches = true;
							
				break;	
			}
		}
	}

    protected override void OnEnable()
    {
		if( Input.multiTouchEnabled )
		{
			// With multi-touch enabled this button deactivates itself and skips base enabling; it
			// is only used on single-touch setups.
			gameObject.SetActiveRecursively(false);
			return;
		}
		
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        // A disable during a press ends it as a release would: the guard drops and touch input
        // comes back. Clearing the held flag also keeps it from guarding when re-enabled.
        if (_pressed)
        {
            if (GameManager.instance.player.CheckState(Athlete.StateID.GUARD))
                GameManager.instance.DoRelax();
            InputManager.instance.usingTouches = true;
        }
        _pressed = false;
    }

    void Update()
    {
        if( _pressed ) GameManager.instance.DoGuard();
    }
}
