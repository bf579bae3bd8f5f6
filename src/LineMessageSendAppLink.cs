/*
 * Sends an app-link invitation to a friend through HSPHelper in three steps. Begin asks for
 * confirmation in the OK/Cancel state, OnOK switches to the progress state and sends sendString,
 * and the HSP callback schedules OnProgressSuccess or OnProgressFailed on UILineMessage one second
 * later. Both of those end in the OK state, showing the Complete or Failed text.
 */
using UnityEngine;

public class LineMessageSendAppLink : LineMessage 
{
    public LineMessageSendAppLink(PHUserData me, PHUserData friend, eLineMessageType _msgType)
        : base(me, friend, _msgType)
    {
    }

    override public void Begin()
    {
        UILineMessage.Instance.setSendTarget(_friend);
        _stateMachine.changeState(MessageState.eLineMessage.OKCANCEL);
        _stateMachine.CurState.SetText(_textForm[eFormType.Title], _textForm[eFormType.Text]);
    }

    override public void OnClose()          { GUIEventHandler.instance.EndPopup(); }
    override public void OnDone()           { OnClose(); }
    override public void OnOK()
    {
        _stateMachine.changeState(MessageState.eLineMessage.PROGRESS);
        _stateMachine.CurState.SetText(_textForm[eFormType.Title], _textForm[eFormType.Progress]);
        
        // Subscribed before the send call so the result is heard whenever it arrives;
        // OnSendAppLinkMessage detaches itself on its first call.
        HSPListener.onSendApplinkMessage += OnSendAppLinkMessage;

        if (_friend._memberNo == null || _friend.MemberNo == -1L) // No lineno but have memberMid
        {
            string alternateText = Setting.instance.GetStringValue("/setting/line/alt_text");
            // The mid route sends a longer text: sendString, the alt_text setting and the update
            // URL, one per line.
            string msgString = string.Format("{0}\n{1}\n{2}", sendString, alternateText, StringTable.instance.GetItem(StringTable.StringId.LineMessage_LineUpdate_URL));
            HSPHelper.Instance.SendAppLinkMessage(_friend._memberMid, sendString, msgString);
        }
        else HSPHelper.Instance.SendAppLinkMessage(_friend.MemberNo, sendString);

        Debug.Log("friend : " + _friend.ToString());
        Debug.Log("me : " + _me.ToString());
        Debug.Log("SendString : " + sendString);

        UILineMessage.Instance.Invoke("OnProgressStart", 0.0f);
    }

    protected void OnSendAppLinkMessage(HSPResult result)
    {
        if(result!=null)
            Debug.Log(result.ToString());
        HSPListener.onSendApplinkMessage -= OnSendAppLinkMessage;
        // A null result is treated as failure; either outcome reaches UILineMessage after one
        // second.
        if (result != null && result.IsSuccess()) UILineMessage.Instance.Invoke("OnProgressSuccess", 1.0f);
        else UILineMessage.Instance.Invoke("OnProgressFailed", 1.0f);
    }

    public override void OnProgressSuccess()
    {
        // Only a successful send records the friend's mid in the saved invite list.
        SaveData.SaveInviteFriend(_friend._memberMid);
        _stateMachine.changeState(MessageState.eLineMessage.OK);
        _stateMachine.CurState.SetText(_textForm[eFormType.Title], _textForm[eFormType.Complete]);
    }

    public override void OnProgressFailed()
    {
        _stateMachine.changeState(MessageState.eLineMessage.OK);
        _stateMachine.CurState.SetText(_textForm[eFormType.Title], _textForm[eFormType.Failed]);
    }
}
