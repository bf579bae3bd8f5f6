/*
 * When its sequence begins, asks AudienceManager for a number of photo flashes drawn by
 * CommonAction.RandomValue from _CountMin and _CountMax, and passes it _TimeGap.
 */
using UnityEngine;

[AddComponentMenu("Sequence/Units/Photo Flash")]
public class SeqUnitPhotoFlash : SeqUnit
{
	public int _CountMin;
	public int _CountMax;
	public float _TimeGap;
	public SeqUnitPhotoFlash() : base(){}
	
	public override void BeginSeq()
    {
        AudienceManager mgr = AudienceManager.instance;
		if(null == mgr)
			return;
		
		mgr.PhotoFlashes( CommonAction.RandomValue(_CountMin,_CountMax) , _TimeGap );
	}
}
