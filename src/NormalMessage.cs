/*
 * The NORMAL state shows only the close button and the status icon, and wires the close button to
 * the controller's Close method.
 */
using UnityEngine;

public class NormalMessage : MessageState
{
	public NormalMessage(UILineMessage controller) : base(controller) 
	{
		stateId = eLineMessage.NORMAL;
	}

    override public void OnEnterState()
    {
        showHideUI(false, true, true, false);

        _uiController._btnClose.scriptWithMethodToInvoke = _uiController;
        _uiController._btnClose.methodToInvoke = "Close";
    }
}
