// Stand-in for the HSP SDK's HSPMessage: a message between members (the game sends friendship power with it).
// Only a LINE friend who plays the game can be sent one.
using System;
using System.Collections.Generic;

public class HSPMessage
{
	public delegate void SendCB(HSPMessage message, HSPResult result);
	public delegate void ReceiveCB(List<HSPMessage> messages, HSPResult result);

	// Numbered from the clock, so a message of a later start never takes the number of one the game keeps.
	static long _lastMessageNo = DateTime.UtcNow.Ticks;

	readonly long _messageNo;
	readonly long _senderMemberNo;
	readonly long _receiverMemberNo;
	readonly string _content;
	readonly DateTime _sendedDate;

	internal HSPMessage(long senderMemberNo, long receiverMemberNo, string content)
	{
		_messageNo = ++_lastMessageNo;
		_senderMemberNo = senderMemberNo;
		_receiverMemberNo = receiverMemberNo;
		_content = content;
		_sendedDate = DateTime.Now;
	}

	public long GetMessageNo() { return _messageNo; }
	public long GetSenderMemberNo() { return _senderMemberNo; }
	public long GetReceiverMemberNo() { return _receiverMemberNo; }
	public string GetContent() { return _content; }
	public DateTime GetSendedDate() { return _sendedDate; }
	/// <summary>Messages from the operator are admin messages; members' messages are not.</summary>
	public bool IsSenderAdmin() { return false; }
	public bool IsReceiverAdmin() { return false; }

	public static void Send(long receiverMemberNo, string content, SendCB cb)
	{
		HSPCallbackQueue.Post(delegate
		{
			HSPLine.HSPLineProfile f = HSPStandIn.FindFriendByMemberNo(receiverMemberNo);
			if (null == f)
			{
				cb(null, new HSPResult(HSPResult.NOT_FRIEND, "member " + receiverMemberNo));
				return;
			}
			HSPMessage m = new HSPMessage(HSPStandIn.LocalMemberNo, receiverMemberNo, content);
			HSPStandIn.LogSent("message to " + f.GetDisplayName() + ": " + content);
			cb(m, new HSPResult(HSPResult.SUCCESS));
		});
	}

	/// <summary>Hands over, at once, the messages waiting for the local member; they are then no longer kept.</summary>
	public static void Receive(ReceiveCB cb)
	{
		cb(HSPStandIn.Take(HSPStandIn.mailbox), new HSPResult(HSPResult.SUCCESS));
	}
}
