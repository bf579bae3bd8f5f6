/*
 * Forwards every pointer input to another button and does nothing when no target is set.
 */
using UnityEngine;

public class UILinkButton : UIButton
{
	public UIButton _TargetButton = null;
	
	public UIButton targetButton
	{
		get
		{
			return _TargetButton;
		}
	}

	public override void OnInput(POINTER_INFO ptr)
	{
		if( null == targetButton ) return;
		targetButton.OnInput( ptr );		
	}	
}
