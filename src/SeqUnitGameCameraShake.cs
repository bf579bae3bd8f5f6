/*
 * Shakes the game camera for _ShakeTime with _ShakeRange when the sequence begins. When _Vibrate
 * is set, the device vibrates first, even if there is no game camera.
 */
using UnityEngine;

[AddComponentMenu("Sequence/Units/Shake Game Camera")]
public class SeqUnitGameCameraShake : SeqUnit
{
	public float _ShakeTime;
	public float _ShakeRange;

    public bool _Vibrate = true;

	public SeqUnitGameCameraShake() : base(){}
	
	public override void BeginSeq()
    {
        if (_Vibrate)
        {
            CommonAction.Vibrate();
        }
        if (null == GameCamera.instance)
        {
            Debug.Log("There's no Game Camera");
            return;
        }
        GameCamera.instance.Shake(_ShakeTime, _ShakeRange);
	}
}
