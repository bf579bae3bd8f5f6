using UnityEngine;

public class UISpriteTextButton : UIButton
{
	protected SpriteText[] sprites;

	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		if( !Application.isPlaying ) return;
		
		// Gathered only in play mode; Hide before Start would find no array.
		sprites = GetComponentsInChildren<SpriteText>();
	}
	
	public override void Hide(bool tf)
	{
		base.Hide(tf);
		
		foreach(SpriteText sprite in sprites)
		    sprite.Hide( tf );
	}
}
