/*
 * On tap, asks the WeekEventManager on scriptWithMethodToInvoke for reward info on the key given
 * to setButtonData. It never calls base.OnInput, so press and release change nothing.
 */
using UnityEngine;

public class UIDailyItemInfoButton : UIButton
{
	protected int _key;

    public void setButtonData(int key)
    {
        _key = key;
    }

    public override void OnInput(POINTER_INFO ptr)
    {
        if (!m_controlIsEnabled)
            return;
        
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS:
                break;
            case POINTER_INFO.INPUT_EVENT.TAP:
                    if (scriptWithMethodToInvoke)
                    {
                        scriptWithMethodToInvoke.GetComponent<WeekEventManager>().RewardItemInfo(_key);
                    }
                    break;
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                    break;
        }
    }

}
