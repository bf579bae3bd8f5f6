/*
 * When its sequence begins, passes its tween types, Y offset limits and duration range to
 * AudienceManager to start random audience animation.
 */
using UnityEngine;

[AddComponentMenu("Sequence/Units/Audience")]
public class SeqUnitAudience : SeqUnit
{
	public int _upTweenType;
	public int _downTweenType;
	public float _minYOffset;
	public float _maxY1;
	public float _maxY2;
	public float _animDurationMin;
	public float _animDurationMax;
	public SeqUnitAudience() : base(){}
	
	public override void BeginSeq()
    {
        AudienceManager.instance.StartRandomAnim(_upTweenType, _downTweenType, _minYOffset, _maxY1, _maxY2, _animDurationMin, _animDurationMax);
	}
}
