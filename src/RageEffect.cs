/*
 * Drives the rage visuals for one fighter: two effect copies at left and right anchors, plus the
 * HP and rage bar animations of the matching GUI side. OnRageStart and OnRageEnd set available.
 * rageEffectStop and rageEffectResume only hide and re-show the effects, so a resume outside a
 * rage does nothing.
 */
using UnityEngine;

public class RageEffect : MonoBehaviour
{
	public GameObject rageEffect;
	public Transform _rageLeft;
	public Transform _rageRight;
	
	protected GameObject rage_left;
	protected GameObject rage_right;
	
	private bool available = false;
	
	public void InitEffect()
	{
	    // The null checks make InitEffect repeatable: each copy is created once, and later calls
	    // just hide it and reset available.
	    if(rageEffect != null && rage_left == null)
	        rage_left = CommonAction.CreateGameObjectAndAttach(rageEffect, _rageLeft);
	
	    if(rageEffect != null && rage_right == null)
	        rage_right = CommonAction.CreateGameObjectAndAttach(rageEffect, _rageRight);
	
	    ShowRageEffect(false);
	    available = false;
	}
	
	public void OnRageStart(Athlete sender)
	{
	    available = true;
		ShowRageEffect(true);
		
		// With maxHP 1000 and _RageActivePercent 30 the threshold is 300, so the bar animations
		// start only while curHP is below 300.
		float RageTrig_HP = sender.maxHP * (Constants.instance._RageActivePercent / 100f);
										
		if( sender._type == Athlete.Type.PLAYER )
		{
			if( sender.curHP < RageTrig_HP )
			{
				PlayAnimation( GUIEventHandler.instance._InGameVS.hpBar1p );
				
				// Play Rage Effect on GUI
				PlayAnimation( GUIEventHandler.instance._InGameVS.rage1P.RageBar );
			}
		}
		else if( sender._type == Athlete.Type.ENEMY )
		{
			if( sender.curHP < RageTrig_HP )
			{
				PlayAnimation( GUIEventHandler.instance._InGameVS.hpBar2p );
				
				// Play Rage Effect on GUI
				PlayAnimation( GUIEventHandler.instance._InGameVS.rage2P.RageBar );
			}
		}
	}
	
	private void ShowRageEffect(bool show)
	{
	    // Hiding is done by scaling to zero, which leaves the objects active.
	    Vector3 scl = (show == false) ? Vector3.zero : Vector3.one;
	
	    if (rage_left != null)
	        rage_left.transform.localScale = scl;
	
	    if (rage_right != null)
	        rage_right.transform.localScale = scl;
	}
	
	public void rageEffectStop()
	{
		ShowRageEffect(false);
	}
	
	public void rageEffectResume()
	{
	    if (! available)
		    return;
		
		ShowRageEffect(true);
	}
	
	protected void PlayAnimation(PackedSprite spr)
	{
		// An animation already playing keeps running rather than restarting from frame 0.
		if( !spr.IsAnimating() )
			spr.PlayAnim(0);
	}
	
	protected void StopAnimation(PackedSprite spr)
	{
		spr.StopAnim();
	}
	
	public void OnRageEnd(Athlete sender)
	{
		available = false;
		ShowRageEffect(false);
	
	    // Any sender that is not PLAYER stops the 2P bars.
	    if (sender._type == Athlete.Type.PLAYER)
		{
			StopAnimation( GUIEventHandler.instance._InGameVS.hpBar1p );
			StopAnimation( GUIEventHandler.instance._InGameVS.rage1P.RageBar );
	    }
		else
		{
			StopAnimation( GUIEventHandler.instance._InGameVS.hpBar2p );
			StopAnimation( GUIEventHandler.instance._InGameVS.rage2P.RageBar );
		}
	}

}
