/*
 * Forwards every pointer input to another toggle button and does nothing when no target is set.
 */
using UnityEngine;

public class UILinkToggleButton : UIStateToggleBtn
{	
	public UIStateToggleBtn _TargetButton = null;

	public UIStateToggleBtn targetButton
    {
		get
		{
			return _TargetButton;
		}
	}

	public override void OnInput (POINTER_INFO ptr)
	{
		if( null == targetButton ) return;

        targetButton.OnInput(ptr);
	}
}
