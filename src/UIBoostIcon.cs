/*
 * Shows a booster's icon and bar only while at least one of that booster is saved, and rechecks on
 * every enable.
 */
using UnityEngine;

public class UIBoostIcon : PackedSprite 
{
	public eBoosterType _BoostType = eBoosterType.INVALID;
	public GameObject _BoostBar = null;
	
	public eBoosterType boostType
	{
		get
		{
			return _BoostType;
		}	
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		Refresh();
	}
	
	public void Refresh()
	{
		int boostItemCount = SaveData.GetBoostCount(boostType);
		
		// baseState picks the animation index and the bar's scale, and a scale of zero hides the
		// bar.
		int baseState = boostItemCount > 0 ? 1 : 0;
		
		_BoostBar.transform.localScale = Vector3.one * baseState;
		
		if( 1 == baseState )
		{
			renderer.enabled = true;
		}
		else
		{
			renderer.enabled = false;
		}
		PlayAnim( baseState );
	}
}
