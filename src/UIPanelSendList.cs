/*
 * Lists members the player has played with who can still be sent a friendship power. OnEnablePanel
 * checks HSP, clears the rows, arms the timeout, shows the loading state and asks for the played
 * members. OnLoadPlayedMember keeps only members that SaveData allows and requests their profiles;
 * OnLoadProfile makes a PHUserData per profile and builds rows with no message attached. Here
 * SetTimeout also subscribes both HSP listeners, so each SetTimeout must be paired with a
 * ReleaseTimeout, or a later enable adds the handlers a second time.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelSendList : UITabPanel
{
	public GameObject _listItemPrefab;
	public UIScrollList _listView;

	protected List<PHUserData> _userList = new List<PHUserData>();
	protected float timeout_sec = 10f;

	public override void OnEnablePanel()
	{
		if (!HSPHelper.Instance.isAvailable())
		{
			_status.setPopupStatus( PopupStatus.ePopupStatus.SHOW_LOGIN );
			return;
		}

		_userList.Clear();
		_listView.ClearList( true );

		// SetTimeout subscribes the listeners before LoadPlayedMember is called, so the response
		// always reaches OnLoadPlayedMember.
		SetTimeout();

		_status.setPopupStatus( PopupStatus.ePopupStatus.SHOW_LOADING );

		HSPHelper.Instance.LoadPlayedMember();
	}

	private void TEST()
	{
		_status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_LIST);
		for (int i = 0; i < 10; i++)
			_userList.Add(testFriendPool.Instance.getRandomFriend());

		UpdateList ();
	}

	protected void RefreshToLine()
	{
		OnEnablePanel ();
	}

	protected void SetTimeout()
	{
		AddListener();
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

	public override void OnDisablePanel () 
	{
		ReleaseTimeout();
		CancelInvoke ();
	}

	#region Friend Data Loader

	private void OnLoadPlayedMember(List<long> memberNos, HSPResult result)
	{
		if (result.IsSuccess())
		{
			// No played members and no sendable members both end with the same not-found message.
			if ( memberNos.Count == 0 )
			{
				ReleaseTimeout ();
				_status.setPopupStatus( PopupStatus.ePopupStatus.SHOW_MESSAGE );
				_status.setPopupStatusMessage( StringTable.instance.GetItem(StringTable.StringId.UIText_NotFound_PowerSender));
				return;
			}

			List<long> filtered = new List<long>();
			foreach ( long member in memberNos )
			{
				// Only members for whom GetSendAvailable returns true are kept.
				if ( SaveData.GetSendAvailable( member ) )
					filtered.Add ( member );
			}

			if ( filtered.Count == 0 )
			{
				ReleaseTimeout ();
				_status.setPopupStatus( PopupStatus.ePopupStatus.SHOW_MESSAGE );
				_status.setPopupStatusMessage( StringTable.instance.GetItem(StringTable.StringId.UIText_NotFound_PowerSender));
				return;
			}


			// Listeners and timer stay active here; OnLoadProfile releases them when the profiles
			// arrive.
			HSPHelper.Instance.requestProfile(filtered);
		}
		else
		{
			ReleaseTimeout ();
			_status.setPopupStatus( PopupStatus.ePopupStatus.SHOW_MESSAGE );
			_status.setPopupStatusMessage( StringTable.instance.GetItem(StringTable.StringId.UIText_Failed_Loading_PowerHistory));
		}
	}

	private void RefreshScroll()
	{
		_listView.ScrollListTo (0);
	}

	private void OnLoadProfile(List<HSPProfile> members, HSPResult result)
	{
		// Released first, so both success and failure stop listening and cancel the timer.
		ReleaseTimeout ();
		if (result.IsSuccess())
		{
			foreach (HSPProfile member in members)
			{
				PHUserData user = new PHUserData();
				StartCoroutine(user.DownloadProfile(member));
				_userList.Add(user);
			}

			_status.setPopupStatus( PopupStatus.ePopupStatus.SHOW_LIST );
			UpdateList();
			return;
		}
		else
		{
			_status.setPopupStatus( PopupStatus.ePopupStatus.SHOW_MESSAGE );
			_status.setPopupStatusMessage( StringTable.instance.GetItem(StringTable.StringId.UIText_Failed_Loading_PowerHistory));
			return;
		}
	}

	private void AddListener()
	{
		HSPListener.onLoadPlayedMember += OnLoadPlayedMember;
		HSPListener.onLoadProfile += OnLoadProfile;
	}

	private void RemoveListener()
	{
		HSPListener.onLoadPlayedMember -= OnLoadPlayedMember;
		HSPListener.onLoadProfile -= OnLoadProfile;
	}

	#endregion

	private void UpdateList()
	{
		foreach (PHUserData data in _userList)
		{
			FriendPowerListItem item = CommonAction.CreateGameObject(_listItemPrefab).GetComponent<FriendPowerListItem>();
			// A null message with true as the second argument marks this as a send row, unlike the
			// received list, which passes a message and false.
			item.SetListItem( new FriendPowerListItem.FriendPowerData(null, data), true );

			_listView.AddItem( item );
		}
		Invoke ("RefreshScroll", 0.01f);
	}
}
