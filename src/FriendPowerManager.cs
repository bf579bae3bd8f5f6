using System;
using System.Collections.Generic;

/// <summary>
/// The inbox of friend-power messages received from LINE friends and not yet collected. It is
/// read from the saved preferences on first use, takes in what friends have sent since, and is
/// written back by Save.
/// </summary>
public class FriendPowerManager
{
	protected const string KEY = "FriendPowerManager";

	protected static FriendPowerManager _instance;
	public static FriendPowerManager Instance
	{
		get
		{
			if (null == _instance)
				_instance = new FriendPowerManager();
			return _instance;
		}
	}

	protected List<SerialzableHSPMessage> _friendPowers = new List<SerialzableHSPMessage>();

	/// <summary>
	/// A copy, so a message can be removed while the caller walks through it.
	/// </summary>
	public SerialzableHSPMessage[] friendPowers { get { return _friendPowers.ToArray(); } }

	protected FriendPowerManager()
	{
		int count = PlayerPrefsX.GetInt(KEY + "/Count", 0);
		for (int i = 0; i < count; ++i)
		{
			string key = KEY + "/" + i + "/";
			SerialzableHSPMessage msg = new SerialzableHSPMessage();
			msg._content = PlayerPrefsX.GetString(key + "Content");
			msg._messageNo = PlayerPrefsX.GetLong(key + "MessageNo", 0L);
			msg._receiverMemberNo = PlayerPrefsX.GetLong(key + "ReceiverMemberNo", 0L);
			msg._senderMemberNo = PlayerPrefsX.GetLong(key + "SenderMemberNo", 0L);
			msg._sendedDate = new DateTime(PlayerPrefsX.GetLong(key + "SendedDate", 0L));
			msg._isReceiverAdmin = PlayerPrefsX.GetBool(key + "ReceiverAdmin");
			msg._isSenderAdmin = PlayerPrefsX.GetBool(key + "SenderAdmin");
			_friendPowers.Add(msg);
		}
		HSPHelper.Instance.ReceiveMessages(OnReceiveMessages);
	}

	protected void OnReceiveMessages(List<HSPMessage> messages, HSPResult result)
	{
		if (!HSPHelper.isAvailableResult(result) || 0 == messages.Count)
			return;
		foreach (HSPMessage message in messages)
			_friendPowers.Add(new SerialzableHSPMessage(message));
		Save();
	}

	public void RemoveFromManager(long messageNo)
	{
		_friendPowers.RemoveAll(msg => msg._messageNo == messageNo);
	}

	/// <summary>
	/// Writes the inbox; entries past the saved count are not read back.
	/// </summary>
	public void Save()
	{
		for (int i = 0; i < _friendPowers.Count; ++i)
		{
			string key = KEY + "/" + i + "/";
			SerialzableHSPMessage msg = _friendPowers[i];
			PlayerPrefsX.SetString(key + "Content", msg._content);
			PlayerPrefsX.SetLong(key + "MessageNo", msg._messageNo);
			PlayerPrefsX.SetLong(key + "ReceiverMemberNo", msg._receiverMemberNo);
			PlayerPrefsX.SetLong(key + "SenderMemberNo", msg._senderMemberNo);
			PlayerPrefsX.SetLong(key + "SendedDate", msg._sendedDate.Ticks);
			PlayerPrefsX.SetBool(key + "ReceiverAdmin", msg._isReceiverAdmin);
			PlayerPrefsX.SetBool(key + "SenderAdmin", msg._isSenderAdmin);
		}
		PlayerPrefsX.SetInt(KEY + "/Count", _friendPowers.Count);
		PlayerPrefsX.instance.Save();
	}
}
