/*
 * Shows the friendship-power messages held by FriendPowerManager as a list, fetching each sender's
 * profile before the rows are built. OnEnablePanel checks the HSP service, arms a 10-second
 * timeout, clears old rows and calls LoadPowers, which makes one FriendPowerData per message with
 * an empty PHUserData and requests the profiles of all senders. OnLoadProfile fills those
 * placeholder users by position and builds the rows. ReleaseTimeout both cancels the timer and
 * removes the profile listener, so success and error paths go through it. OnReceiveAll collects
 * stored powers up to the player's limit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIPanelReceivedList : UITabPanel
{
	public GameObject _listItemPrefab;
	public UIScrollList _listView;

	protected List<FriendPowerListItem.FriendPowerData> _userList = new List<FriendPowerListItem.FriendPowerData>();
	protected float timeout_sec = 10f;

	public override void OnEnablePanel()
	{
		// When HSP is unavailable only the login prompt is shown; no timeout is armed and the old
		// rows are left in place.
		if (!HSPHelper.Instance.isAvailable())
		{
			_status.setPopupStatus( PopupStatus.ePopupStatus.SHOW_LOGIN );
			return;
		}
		// The timeout is armed before loading; ShowErrorMessage, the failure branch of
		// OnLoadProfile and UpdateList all cancel it.
		SetTimeout();

		_userList.Clear();
		_listView.ClearList( true );

		LoadPowers();
	}

	private void TEST()
	{
		foreach (SerialzableHSPMessage power in FriendPowerManager.Instance.friendPowers)
		{
			_userList.Add( new FriendPowerListItem.FriendPowerData(power, testFriendPool.Instance.getRandomFriend()) );
		}
		UpdateList ();
	}

	public override void OnDisablePanel () 
	{
		ReleaseTimeout();
		CancelInvoke ();
	}

	protected void RefreshToLine()
	{
		OnEnablePanel ();
	}

	protected void SetTimeout()
	{
		Invoke ("Timeout", timeout_sec);
	}

	protected void ReleaseTimeout()
	{	
		RemoveListener();
		CancelInvoke ("Timeout");
	}

	protected void Timeout()
	{
		_status.setPopupStatus( PopupStatus.ePopupStatus.SHOW_MESSAGE );
		_status.setPopupStatusMessage( StringTable.instance.GetItem( StringTable.StringId.UIText_NetworkTimeout_Text) );
	}

	private void LoadPowers()
	{
		try 
		{
			List<long> memberNos = new List<long>();
			foreach (SerialzableHSPMessage power in FriendPowerManager.Instance.friendPowers)
			{
				// The user is a placeholder filled later from the profile response, and its index
				// matches the position of its sender in memberNos.
				_userList.Add( new FriendPowerListItem.FriendPowerData(power, new PHUserData()) );
				memberNos.Add (power._senderMemberNo);
			}

			// With no messages the profile request is skipped and the not-found message is shown
			// instead.
			if(_userList.Count == 0)
			{
				ShowErrorMessage();
				return;
			}

			_status.setPopupStatus( PopupStatus.ePopupStatus.SHOW_LOADING );

			// The listener is added before the request is sent, so the response always finds
			// OnLoadProfile subscribed.
			AddListener();
			HSPHelper.Instance.requestProfile(memberNos);
		} 
		catch (Exception) 
		{
			ShowErrorMessage();
		}
	}

	private void ShowErrorMessage()
	{
		ReleaseTimeout();
		_status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_MESSAGE);
		_status.setPopupStatusMessage(StringTable.instance.GetItem(StringTable.StringId.UIText_NotFound_PowerHistory));
	}

	private void OnLoadProfile(List<HSPProfile> profiles, HSPResult result)
	{
		if (result.IsSuccess())
		{
			// Profiles are paired with _userList entries by position, so the response is read in
			// the same order as memberNos was sent.
			int idx = 0;
			foreach (HSPProfile profile in profiles)
			{
				// DownloadProfile runs as a coroutine on this panel, so UpdateList below is called
				// without waiting for it.
				StartCoroutine(_userList [idx]._user.DownloadProfile( profile ));
				idx ++;
			}

			UpdateList();
			_status.setPopupStatus( PopupStatus.ePopupStatus.SHOW_LIST );
		}
		else
		{
			ReleaseTimeout();
			_status.setPopupStatus( PopupStatus.ePopupStatus.SHOW_MESSAGE );
			_status.setPopupStatusMessage( StringTable.instance.GetItem(StringTable.StringId.UIText_Failed_Loading_PowerHistory));
		}
	}

	protected void OnReceiveAll()
	{
		// With no stored powers nothing happens, not even a message box.
		if ( FriendPowerManager.Instance.friendPowers.Length <= 0 )
		{
			return;
		}

		int count = (int) GameManager.instance.player.FriendShipPowerCount;
		int limit = Constants.instance.FriendPowerLimit;
		string message;

		// At or above the limit no power is consumed and only the failure message is shown.
		if ( count >= limit )
		{
			message = StringTable.instance.GetItem(StringTable.StringId.LineMessage_RecvFriendPower_Failed);
		}
		else
		{
			message = StringTable.instance.GetItem(StringTable.StringId.LineMessage_RecvFriendPower_Complete);
			try 
			{
				foreach( SerialzableHSPMessage power in FriendPowerManager.Instance.friendPowers )
				{
					// Each message is taken only while count is below limit, and
					// AddFriendShipPower returns the new count; with count 3, limit 5 and four
					// messages, two are taken and the other two stay stored.
					if ( count < limit )
					{
						count = GameManager.instance.player.AddFriendShipPower();
						FriendPowerManager.Instance.RemoveFromManager ( power._messageNo );
					}
				}
			} 
			catch (Exception) 
			{
			}

			GUIEventHandler.instance.BroadcastMessageToCurrentPanel("OnPurchaseSuccess");
			// Any exception in the loop ends it early, and the completion message is still
			// formatted with the count reached so far and the limit.
			message = string.Format( message, count, limit );
		}

		UIMessageBox.instance.Begin(GUIEventHandler.instance.PopupFriendPower, GUIEventHandler.instance.PopupFriendPower, string.Empty, message, UIMessageBox.MessageType.CANCEL );
	}

	private void UpdateList()
	{
		// Building the list ends the load, so the timer and the profile listener are released
		// here.
		ReleaseTimeout ();

		foreach (FriendPowerListItem.FriendPowerData data in _userList)
		{
			FriendPowerListItem item = CommonAction.CreateGameObject(_listItemPrefab).GetComponent<FriendPowerListItem>();
			item.SetListItem( data, false );
			
			_listView.AddItem( item );
		}
		// Scrolling back to the top is deferred by 0.01 s through Invoke instead of being done in
		// this call.
		Invoke ("RefreshScroll", 0.01f);
	}

	private void AddListener()
	{
		HSPListener.onLoadProfile += OnLoadProfile;
	}

	private void RemoveListener()
	{
		HSPListener.onLoadProfile -= OnLoadProfile;
	}

	private void RefreshScroll()
	{
		_listView.ScrollListTo (0);
	}
}
