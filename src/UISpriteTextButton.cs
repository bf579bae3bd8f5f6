using UnityEngine;

public class UISpriteTextButton : UIButton
{
	protected SpriteText[] sprites;

	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		if( !Application.isPlaying ) return;
		
		// Gathered in play mode; a Hide before Start (or in edit mode) gathers them itself.
		sprites = GetComponentsInChildren<SpriteText>();
	}
	
	public override void Hide(bool tf)
	{
		base.Hide(tf);
		
		if (null == sprites)
			sprites = GetComponentsInChildren<SpriteText>();
		
		foreach(SpriteText sprite in sprites)
		    sprite.Hide( tf );
	}
}
