/// <summary>
/// Accepts every pending friend-power message at once. Begin shows the NORMAL state, then compares
/// the player's friendship power count with the limit from Constants: at or above the limit it
/// shows the Failed text. Otherwise it walks FriendPowerManager's list, and while the count is
/// below the limit it adds power, takes the returned count and removes that message, swallowing any
/// exception from the loop. It then broadcasts OnPurchaseSuccess and formats the Complete text with
/// the new count as {0} and the limit as {1}. Close and Done end the popup.
/// </summary>
public class LineMessageAllReceiveFriendPower : LineMessage
{
    public LineMessageAllReceiveFriendPower(PHUserData me, PHUserData friend, eLineMessageType _msgType)
        : base(me, friend, _msgType) { }

    override public void Begin()
    {
        _stateMachine.changeState(MessageState.eLineMessage.NORMAL);

        int curFriendShipPower = (int)GameManager.instance.player.FriendShipPowerCount;
        int friendShipPowerLimit = Constants.instance.FriendPowerLimit;
        string BodyString;
        
        if (curFriendShipPower >= friendShipPowerLimit) BodyString = StringTable.instance.GetItem(_textForm[eFormType.Failed]);
        else
        {
            BodyString = StringTable.instance.GetItem(_textForm[eFormType.Complete]);
            try
            {
                foreach (SerialzableHSPMessage eachMsg in FriendPowerManager.Instance.friendPowers)
                {
                    // 수신가능한 개수보다 적을때만, 목록에서 제거
                    if (curFriendShipPower < friendShipPowerLimit)
                    {
                        curFriendShipPower = GameManager.instance.player.AddFriendShipPower();
                        FriendPowerManager.Instance.RemoveFromManager(eachMsg._messageNo);
                    }
                }
            }
            catch (System.Exception) { }
            GUIEventHandler.instance.BroadcastMessageToCurrentPanel("OnPurchaseSuccess");
            BodyString = string.Format(BodyString, curFriendShipPower, friendShipPowerLimit);
        }
        _stateMachine.CurState.SetText(StringTable.instance.GetItem(_textForm[eFormType.Title]), BodyString);
    }

    public override void OnClose()      { GUIEventHandler.instance.EndPopup(); }
    public override void OnDone()       { OnClose(); }
    public override void OnOK() { /* do nothing */ }
}
