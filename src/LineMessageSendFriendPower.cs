/*
 * Sends friend power to a friend. Begin goes straight to the progress state, hooks
 * OnSendFriendPower onto HSPListener.onSendMessage, then sends both the friend power and an
 * app-link message carrying the AppLink_Text form formatted with the player's display name. On
 * success the callback records the friend as sent to and refreshes the send button. In either case
 * it schedules OnProgressSuccess or OnProgressFailed, which show the OK state.
 */
using UnityEngine;

public class LineMessageSendFriendPower : LineMessage 
{
    public LineMessageSendFriendPower(PHUserData me, PHUserData friend, eLineMessageType _msgType)
        : base(me, friend, _msgType)
    {
    }

    override public void Begin()
    {
        try
        {
            _stateMachine.changeState(MessageState.eLineMessage.PROGRESS);
            HSPListener.onSendMessage += OnSendFriendPower;
            
            _stateMachine.CurState.SetText(_textForm[eFormType.Title], _textForm[eFormType.Progress]);
            string msgResult = string.Format(StringTable.instance.GetItem(_textForm[eFormType.AppLink_Text]), _me._displayName);
            HSPHelper.Instance.SendFriendPower(_friend.MemberNo, msgResult);
            HSPHelper.Instance.SendAppLinkMessage(_friend.MemberNo, msgResult);

            UILineMessage.Instance.setSendTarget(_friend);
            UILineMessage.Instance.Invoke("OnProgressStart", 0.0f);
        }
        catch(System.Exception)
        {
            OnProgressFailed();
        }
    }

    override public void OnClose() { GUIEventHandler.instance.EndPopup(); }
    override public void OnDone() { OnClose(); }
    override public void OnOK() { /* do nothing */ }

    protected void OnSendFriendPower(HSPMessage message, HSPResult result)
    {
        HSPListener.onSendMessage -= OnSendFriendPower;
        if (HSPHelper.isAvailableResult(result))
        {
            SaveData.SaveSendMember(_friend.MemberNo);
            GUIEventHandler.instance.BroadcastMessageToCurrentPanel("RefreshSendButton");
            UILineMessage.Instance.Invoke("OnProgressSuccess", 1.0f);
        }
        else UILineMessage.Instance.Invoke("OnProgressFailed", 1.0f);
    }

    public override void OnProgressSuccess()
    {
        // Detaching again is harmless, because removing a handler that is not attached leaves the
        // delegate unchanged; this covers the paths where the callback never ran.
        HSPListener.onSendMessage -= OnSendFriendPower;
        _stateMachine.changeState(MessageState.eLineMessage.OK);
        _stateMachine.CurState.SetText(_textForm[eFormType.Title], _textForm[eFormType.Complete]);
    }

    public override void OnProgressFailed()
    {
        HSPListener.onSendMessage -= OnSendFriendPower;
        _stateMachine.changeState(MessageState.eLineMessage.OK);
        _stateMachine.CurState.SetText(_textForm[eFormType.Title], _textForm[eFormType.Failed]);
    }
}
