/*
 * Copies the fields of an HSPMessage into plain public fields on a [Serializable] class so the
 * message data can be serialized. The parameterless constructor leaves every field at its default.
 */
using System;

[Serializable]
public class SerialzableHSPMessage
{
    public string _content;
    public long _messageNo;
    public long _receiverMemberNo;
    public long _senderMemberNo;
    public DateTime _sendedDate;

    public bool _isReceiverAdmin;
    public bool _isSenderAdmin;

    public SerialzableHSPMessage()
    {

    }

    public SerialzableHSPMessage(HSPMessage _msg)
    {
        // If a getter throws, the exception is only logged: fields assigned before the throw keep
        // their values and the rest stay at their defaults.
        try
        {
            _content = _msg.GetContent();
            _messageNo = _msg.GetMessageNo();
            _receiverMemberNo = _msg.GetReceiverMemberNo();
            _senderMemberNo = _msg.GetSenderMemberNo();

            _isReceiverAdmin = _msg.IsReceiverAdmin();
            _isSenderAdmin = _msg.IsSenderAdmin();

            _sendedDate = _msg.GetSendedDate();
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Declared without override, so it hides Object.ToString, and only calls made through a
    /// SerialzableHSPMessage-typed reference reach this format.
    /// </summary>
    public string ToString()
    {
        return string.Format("MessageNo[{0}]\nContent[{1}]\nReceiverMemberNo[{2}]\nSenderMemberNo[{3}]\nSendedDate[{4}]\nisReceiverAdmin[{5}]\nisSenderAdmin[{6}]\n",
            _messageNo, _content, _receiverMemberNo, _senderMemberNo,  _sendedDate, _isReceiverAdmin, _isSenderAdmin);
    }
}
