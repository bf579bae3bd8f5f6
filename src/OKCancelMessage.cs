/*
 * The OKCANCEL state shows OK, close and the status icon; OK calls the controller's OnOK and close
 * calls its Close, so the user can confirm or back out.
 */
using UnityEngine;

public class OKCancelMessage : MessageState
{
    public OKCancelMessage(UILineMessage controller) : base(controller) 
	{		
		stateId = eLineMessage.OKCANCEL;
	}
	
	override public void OnEnterState()
	{
        showHideUI(true, true, true, false);

        // 확인 버튼
        _uiController._btnOK.methodToInvoke = "OnOK";
        _uiController._btnOK.scriptWithMethodToInvoke = _uiController;

        _uiController._btnClose.methodToInvoke = "Close";
        _uiController._btnClose.scriptWithMethodToInvoke = _uiController;
	}
}
