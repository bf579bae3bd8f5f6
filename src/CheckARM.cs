/*
 * Runs an ARM check at startup and acts on its result. On Android, Start launches ARMUtil with the
 * selected parameter set, and Update then polls it each frame. On failure it shows the result text
 * and quits on the next touch. On success it loads _loadingScene, or, if that is empty, waits for
 * a touch to finish and quit.
 */
using UnityEngine;

public class CheckARM : MonoBehaviour
{
	public enum StateEnum { NONE = 0, ARM_WAITING, ARM_FAILED, ARM_SUCCESS } ;

	public int _selectedArmIndex = -1 ;
	public string _loadingScene ;
	public ARMUtil.ARMParam[] _armParams ;
	public GUIText _messageGUIText ;
	public SpriteText _messageSpriteText ;
	protected StateEnum _curState ;

	void Start()
	{
		// Starting in ARM_SUCCESS means the check is skipped when not on Android or when
		// _selectedArmIndex is outside _armParams, and Update proceeds as on success.
		_curState = StateEnum.ARM_SUCCESS ;

		if(null != _messageGUIText) _messageGUIText.text = "Check ARM..." ;
		
		if(null != _messageSpriteText) _messageSpriteText.Text = "ARM을 체크중..." ;
		

		if(Application.platform != RuntimePlatform.Android)
			return ;

		if(0 <= _selectedArmIndex && _selectedArmIndex < _armParams.Length)
		{
			ARMUtil.StartARM(_armParams[_selectedArmIndex]) ;
			_curState = StateEnum.ARM_WAITING ;
		}
	}

	private void CheckArm()
	{
		// States other than these three leave _curState at ARM_WAITING, so polling continues next
		// frame.
		switch(ARMUtil.GetARMState())
		{
			case ARMUtil.StateEnum.ARM_ERROR:
			case ARMUtil.StateEnum.ARM_FAILURE:
				_curState = StateEnum.ARM_FAILED ;
				
				if(null != _messageGUIText)	_messageGUIText.text = ARMUtil.GetARMResult() ;

				if(null != _messageSpriteText)
				{
					_messageSpriteText.gameObject.SetActiveRecursively(true) ;
					_messageSpriteText.Text = ARMUtil.GetARMResultKR() ;
				}
				
				break ;
			case ARMUtil.StateEnum.ARM_SUCCESS:
				_curState = StateEnum.ARM_SUCCESS ;
				break ;
		}
	}
	
	void Update()
	{	
		switch(_curState)
		{
			case StateEnum.ARM_WAITING:
				CheckArm() ;
				break ; 
			case StateEnum.ARM_FAILED:
				if((Input.touchCount > 0) && (Input.touches[0].phase == TouchPhase.Began))
				{
					ARMUtil.Vibrate(100) ;
					ARMUtil.Finish() ;
					Application.Quit();
				}
				break ; 
			case StateEnum.ARM_SUCCESS:
				if(0 < _loadingScene.Length)
					Application.LoadLevel(_loadingScene) ;
				else
				{
					if(null != _messageGUIText) _messageGUIText.text = "ARM Success" ;
					if(null != _messageSpriteText) _messageSpriteText.Text = "ARM 성공" ;
					if((Input.touchCount > 0) && (Input.touches[0].phase == TouchPhase.Began))
					{
						ARMUtil.Finish() ;
						CommonAction.Quit();
					}
				}
				break ; 
		}
	}
}
