/*
 * Turns the player around the vertical axis as the pointer drags across this button, scaled by
 * _RotateSpeed. It keeps the summed angle, so a tap within one second of the previous tap undoes
 * all rotation since enable or the last reset.
 */
using UnityEngine;

/// <summary>
/// 보기용 가게: 마우스 드레그에 따라 각도를 증감시킴.
/// Input Event, Button 제어를 목적으로함
/// </summary>
public class UIShopRotateButton : UIButton
{
	public float _RotateSpeed = 1.0f;

	protected float _deltaAngle = 0.0f;
	protected float _tappedTime = 0.0f;

	protected override void OnEnable()
	{
		base.OnEnable();
		_deltaAngle = 0.0f;
	}

	public override void OnInput( POINTER_INFO ptr )
	{
		switch ( ptr.evt )
		{
			case POINTER_INFO.INPUT_EVENT.DRAG:
				Rotate( ptr.inputDelta.x ) ;
				break;
			case POINTER_INFO.INPUT_EVENT.TAP:
				if ( Time.time - _tappedTime < 1.0f )
				{
					ResetRotate();
				}
				_tappedTime = Time.time;
				break;
		}
	}

	//! 회전한다
	private void Rotate(float delta)
	{
		float angle = delta * _RotateSpeed;
		GameManager.instance.player.TM.Rotate(0, angle, 0);
		_deltaAngle += angle;
	}

	//! 처음 자리로.
	private void ResetRotate()
	{
		GameManager.instance.player.TM.Rotate(0, -_deltaAngle, 0);
		_deltaAngle = 0;
	}
}
