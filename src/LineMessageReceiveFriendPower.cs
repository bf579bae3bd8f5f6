/*
 * Accepts one friend-power message. Begin targets the sending friend and shows the OK state;
 * unless the player's friendship power already meets the limit, it removes the message from
 * FriendPowerManager, adds power and broadcasts OnPurchaseSuccess. Close and Done end the popup,
 * and OK does nothing.
 */
using UnityEngine;

public class LineMessageReceiveFriendPower : LineMessage
{
    /// <summary>
    /// The message being accepted; only its message number is used.
    /// </summary>
    SerialzableHSPMessage _msg;
    public LineMessageReceiveFriendPower(SerialzableHSPMessage message, PHUserData me, PHUserData friend, eLineMessageType _msgType)
        : base(me, friend, _msgType) { _msg = message; }

    override public void Begin()
    {
        UILineMessage.Instance.setSendTarget(_friend);
        _stateMachine.changeState(MessageState.eLineMessage.OK);

        int curFriendShipPower = (int)GameManager.instance.player.FriendShipPowerCount;
        int friendShipPowerLimit = Constants.instance.FriendPowerLimit;
        string BodyString;

        if (curFriendShipPower >= friendShipPowerLimit) BodyString = StringTable.instance.GetItem(_textForm[eFormType.Failed]);
        else
        {
            // The Complete text is a format string: {0} gets the new count and {1} the limit, e.g.
            // 5 and 10.
            BodyString = StringTable.instance.GetItem(_textForm[eFormType.Complete]);
            FriendPowerManager.Instance.RemoveFromManager(_msg._messageNo);
            curFriendShipPower = GameManager.instance.player.AddFriendShipPower();
            GUIEventHandler.instance.BroadcastMessageToCurrentPanel("OnPurchaseSuccess");
            BodyString = string.Format(BodyString, curFriendShipPower, friendShipPowerLimit);
        }
        _stateMachine.CurState.SetText(StringTable.instance.GetItem(_textForm[eFormType.Title]), BodyString);
    }

    override public void OnClose()          { GUIEventHandler.instance.EndPopup(); }
    override public void OnDone()           { OnClose(); }
    override public void OnOK() { /* do nothing */ }
}
