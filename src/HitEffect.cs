/*
 * Places a billboard effect at the static hitter's hit-target position when it awakes, if hitter
 * is set.
 */
using UnityEngine;

public class HitEffect : Billboard {

    public static Athlete hitter = null;
	
	protected override void Awake ()
    {
        if( null != hitter )
        {
            transform.position = hitter.GetHitTargetTransform().position;
        }
        base.Awake();
	}
}
