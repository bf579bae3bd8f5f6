/*
 * In play mode, keeps the rating icon only for the three vendor codes listed, or for the Android
 * vendor on a Korean-language system. Otherwise it destroys the icon at start.
 */
using UnityEngine;

public class UIRatingIcon : PackedSprite
{
	protected override void Start()
	{
		base.Start();
		
		if( !Application.isPlaying ) return;
		
		if( ( "SKT" == Constants.vendor ) || 
            ( "KT" == Constants.vendor ) || 
		               ( "LGU" == Constants.vendor ) )
			return;
		
		if( ( "Android" == Constants.vendor ) &&
		                       ( Application.systemLanguage == SystemLanguage.Korean ) )
			return;
		
		CommonAction.SafeDestroy( gameObject );		
	}
}
