/*
 * A button kept hidden by scaling its transform to zero at Init and on every enable, which opens
 * HSPHelper's offer screen when clicked. It updates control state like the shop buttons: OVER on
 * move, ACTIVE on press or drag, and OVER or NORMAL on release depending on pointer type.
 */
using UnityEngine;

public class UICPIButton : UIButton
{
    protected override void Init()
    {
        base.Init();

        UpdateVisible();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        UpdateVisible();
    }

    private void UpdateVisible()
    {
        // Zero scale hides the button without disabling it; OnEnable applies it again each time.
        this.transform.localScale = Vector3.zero;
    }

    public override void OnInput(POINTER_INFO ptr)
    {
        if (!m_controlIsEnabled) return;
        if (inputDelegate != null) inputDelegate(ref ptr);

        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.MOVE:
                if (m_ctrlState != CONTROL_STATE.OVER)
                {
                    SetControlState(CONTROL_STATE.OVER);
                    if (soundOnOver != null)
                        soundOnOver.PlayOneShot(soundOnOver.clip);
                }
                break;
            case POINTER_INFO.INPUT_EVENT.PRESS:
            case POINTER_INFO.INPUT_EVENT.DRAG:
                SetControlState(CONTROL_STATE.ACTIVE);
                break;
            case POINTER_INFO.INPUT_EVENT.RELEASE:
            case POINTER_INFO.INPUT_EVENT.TAP:
                if (UIManager.instance.pointerType != UIManager.POINTER_TYPE.TOUCHPAD)
                    SetControlState(CONTROL_STATE.OVER);
                else
                    SetControlState(CONTROL_STATE.NORMAL);
                break;
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
                SetControlState(CONTROL_STATE.NORMAL);
                break;
        }

        base.OnInput(ptr);

        // In repeat mode the offer screen opens on every input while the button is ACTIVE,
        // otherwise only on whenToInvoke.
        if (repeat ? (m_ctrlState == CONTROL_STATE.ACTIVE) : (ptr.evt == whenToInvoke))
        {
            if (ptr.evt == whenToInvoke)
            {
                if (soundOnClick != null)
                    soundOnClick.PlayOneShot(soundOnClick.clip);
            }
            HSPHelper.Instance.showOfferScreen();

            if (changeDelegate != null)
                changeDelegate(this);
        }
    }
}
