/*
 * The OK state shows the OK button and the status icon, hides close, and wires OK to the
 * controller's OnDone.
 */
using UnityEngine;

public class OKMessage : MessageState
{
    public OKMessage(UILineMessage controller) : base(controller) 
	{
		stateId = eLineMessage.OK;
	}
 	
	override public void OnEnterState()
	{
        showHideUI(true, false, true, false);

        // 확인 버튼
        _uiController._btnOK.scriptWithMethodToInvoke = _uiController;
        _uiController._btnOK.methodToInvoke = "OnDone";
	}
}
