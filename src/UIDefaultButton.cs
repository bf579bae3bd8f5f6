/*
 * In play mode, a button that has a method name sends its call to GUIEventHandler's instance.
 */
using UnityEngine;

public class UIDefaultButton : UIButton
{
	protected override void Start ()
	{
		base.Start();
		
		if( Application.isPlaying )
			if(!string.IsNullOrEmpty(methodToInvoke))
				scriptWithMethodToInvoke = GUIEventHandler.instance;
	}
}
