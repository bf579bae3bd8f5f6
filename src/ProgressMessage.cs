/*
 * The PROGRESS state shows only the status icon and the progress bar, leaving no button to press.
 */
using UnityEngine;

public class ProgressMessage : MessageState
{
    public ProgressMessage(UILineMessage controller) : base(controller)
    {
        stateId = eLineMessage.PROGRESS;
    }

    override public void OnEnterState()
    {
        showHideUI(false, false, true, true);
    }
}
