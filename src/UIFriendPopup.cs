/*
 * A popup listing LINE friends to invite or players to brag to, chosen by Phase. On enable it
 * checks the login, waits for the panel to start and, if the list is empty, shows loading and
 * requests either paged friends or played members. Requests subscribe to HSPListener events and
 * arm a timeout. Replies fill the list with UIInviteListItem rows and switch PopupStatus to the
 * list or a message, unsubscribing and cancelling the timer as they go. In the friend path, Update
 * asks for the next page when the list is scrolled to its end. Disabling the popup or a timeout
 * clears the rows, the data and the paging offset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIFriendPopup : UIPanel
{
	public enum FriendPopupPhase
	{
		INVITE_FRIEND = 0,
		BRAG_FRIEND,
	};

	
	/// <summary>
	/// Set in Awake, so it points at the popup that woke most recently.
	/// </summary>
	public static UIFriendPopup _instance;
	public FriendPopupPhase Phase{get;set;}
	
	public UIScrollList _listView;
	public GameObject _listItemPrefab;
	public GameObject _LoadingItemPrefab;
	/// <summary>
	/// The number of friends received so far, used as the offset of the next page request.
	/// </summary>
	protected int _downloadCount=0;
	/// <summary>
	/// Set when more friends remain on the server; Update polls it.
	/// </summary>
	protected bool _needMoreFriend;
	protected UIListItem _loadingInstance;
	/// <summary>
	/// Page size for friend requests.
	/// </summary>
	protected int _onceDownload = 10;
	protected List<PHUserData> _friendList = new List<PHUserData>(); 

	public SpriteTextHelper _title;
	public PopupStatus _status;

	protected float _timeout_sec = 10.0f;

	void Awake()
	{
		_instance = this;
		_friendList.Clear();
	}

	//time out 
	protected void SetTimeout()
	{
		Invoke("Timeout", _timeout_sec);
	}

	protected void ReleaseTimeout()
	{
		CancelInvoke("Timeout");
	}

	/// <summary>
	/// Everything is cleared after the message, including the listeners, so a late reply is
	/// ignored.
	/// </summary>
	protected void Timeout()
	{
		_status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_MESSAGE);
		_status.setPopupStatusMessage(StringTable.instance.GetItem(StringTable.StringId.UIText_NetworkTimeout_Text));
		ReleaseFriendList();	
	}
	
	protected void RefreshToLine()
	{
		OnEnable();
	}

	void OnEnable()
	{
		if(HSPHelper.Instance.isAvailable() == false)
		{			
			_status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_LOGIN);
			return;
		}
		// Until m_started is true, this method retries itself after 0.01 s.
		if(m_started == true){
			if(_listView.Count < 1) // 최초에만  호출
			{
				_status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_LOADING);
				switch(this.Phase)
				{
				case FriendPopupPhase.INVITE_FRIEND:
					RequestFriendList();
					_title.setText(StringTable.instance.GetItem(StringTable.StringId.LineMessage_InviteFriend_Title));
					break;
				case FriendPopupPhase.BRAG_FRIEND:
					RequestBragList();
					_title.setText(StringTable.instance.GetItem(StringTable.StringId.LineMessage_Brag_Friend_Title));					
					break;
				}
			}
		}
		else
			Invoke("OnEnable", 0.01f);
	}
	

	/// <summary>
	/// Played members arrive in one reply, so this path never pages.
	/// </summary>
	void RequestBragList()
	{
		_needMoreFriend = false;
		AddListener();
		SetTimeout();
		HSPHelper.Instance.LoadPlayedMember();
	}

	void RequestFriendList()
	{
		_needMoreFriend = false;
		AddListener();
		SetTimeout();
		// Asks for _onceDownload friends starting at offset _downloadCount.
		HSPHelper.Instance.requestLineFriendList(_downloadCount, _onceDownload);

	}

	void OnDisable()
	{
		ReleaseFriendList();
	}

	void ReleaseFriendList()
	{
		_listView.ClearList(true);
		_friendList.Clear();

		RemoveListener();
		ReleaseTimeout();

		_downloadCount = 0;
	}


	void AddListener()
	{
		HSPListener.onRequestFriend += new HSPListener.FriendHandler(OnRequestFriend);
		HSPListener.onLoadPlayedMember += new HSPListener.LoadPlayedMember(OnRequestBragList);
		HSPListener.onLoadProfile += new HSPListener.LoadProfileHandler(OnLoadProfile);
	}

	void RemoveListener()
	{
		HSPListener.onRequestFriend -= new HSPListener.FriendHandler(OnRequestFriend);		
		HSPListener.onLoadPlayedMember -= new HSPListener.LoadPlayedMember(OnRequestBragList);
		HSPListener.onLoadProfile -= new HSPListener.LoadProfileHandler(OnLoadProfile);
	}

	/// <summary>
	/// A loading row sits at the bottom while the next page loads; OnRequestFriend removes it.
	/// </summary>
	void AddLoadingItem()
	{
		_loadingInstance = _listView.CreateItem(_LoadingItemPrefab);
	}

	void RemoveLoadingItem()
	{
		if(_loadingInstance != null)
			_listView.RemoveItem(_loadingInstance, true);
		_loadingInstance = null;
	}

	void Close()
	{
		GUIEventHandler.instance.EndPopup();
	}

	/// <summary>
	/// A slider value of 1.0 means the list is scrolled to its end. RequestFriendList clears
	/// _needMoreFriend, so each page is requested only once.
	/// </summary>
	void Update()
	{
		if(_needMoreFriend == false) return;

		if(_listView.slider.Value >= 1.0f)
		{
			_listView.PointerReleased(); // 기존의 inertia취소
			AddLoadingItem();
			RequestFriendList();
		}
	}

	/// <summary>
	/// A result code of 0 means success. With members, the listeners and timer stay armed for
	/// OnLoadProfile; otherwise the popup unsubscribes and shows a message.
	/// </summary>
	void OnRequestBragList( List< long > memberNos, HSPResult result)
	{
		if(result.GetCode() == 0) // success
		{
			if(memberNos.Count > 0)
			{
				HSPHelper.Instance.requestProfile(memberNos);
			}
			else
			{
				RemoveListener();
				ReleaseTimeout();
				PrintErrorMsg(StringTable.StringId.LineMessage_NotFound_FriendList_Message);
			}
		}
		else // failed
		{
			RemoveListener();
			ReleaseTimeout();
			PrintErrorMsg(StringTable.StringId.LineMessage_RequestFailed_FriendList);
		}
	}

	/// <summary>
	/// Each profile becomes a list row and an entry in _friendList. Thumbnails download as
	/// coroutines.
	/// </summary>
	void OnLoadProfile(List< HSPProfile > profiles, HSPResult result)
	{
		RemoveListener();
		ReleaseTimeout();
		
		if(result.IsSuccess())
		{			
			foreach (var profile in profiles)
			{
				PHUserData data = new PHUserData();
				StartCoroutine(data.DownloadProfile(profile));
				var listItem = _listView.CreateItem(_listItemPrefab) as UIInviteListItem;
				listItem.SetListItem(data);
				_friendList.Add(data);
			}
			_status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_LIST);
		}
		else
		{
			PrintErrorMsg(StringTable.StringId.LineMessage_RequestFailed_FriendList);
		}
	}

	void OnRequestFriend( List< HSPLine.HSPLineProfile > lineFriends , int totalLineFriendCount, HSPResult result )
	{
		RemoveListener();
		ReleaseTimeout();
		RemoveLoadingItem();

		if(result.GetCode() == 0){ // success
			if(lineFriends.Count == 0) // 뿌릴 프로파일이 없음
			{
				PrintErrorMsg(StringTable.StringId.LineMessage_NotFound_FriendList_Message);
			}
			else // 뿌릴 프로파일이 있음
			{
				// The share of the list shown before this page, used to keep the view at the old
				// end. Example: 10 received and a page of 10 gives 0.5; the first page gives 0.
				float curPos = ((float)(_downloadCount) / (float)(_downloadCount + lineFriends.Count));
				_downloadCount += lineFriends.Count;

				// More pages remain when the total exceeds what has been received. Example: a
				// total of 25 with 20 received.
				if (( totalLineFriendCount ) > _downloadCount)//항상 다음꺼까지 가져오게함
				{
					_needMoreFriend = true;
				}

				foreach (var profile in lineFriends)
				{
					// Only profiles with member number -1 are listed, and those already invited
					// (checked by mid) are skipped, so a page can add no rows.
					if( profile.GetMemberNo() != -1 ) // 초대권고에는 비 app유저만 해당
						continue;
					
					if( SaveData.GetInvitedFriend( profile.GetMid() ) )
						continue;
					
					PHUserData data = new PHUserData();
					StartCoroutine(data.DownloadProfile(profile));
					var listItem = _listView.CreateItem(_listItemPrefab) as UIInviteListItem;
					listItem.SetListItem(data);
					_friendList.Add(data);
				}
				
				// With no one listed yet and more pages left, the next page is asked for at once: an
				// empty list cannot be scrolled to its end.
				if ( _friendList.Count > 0)
				{
					_status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_LIST);		
					_listView.slider.Value = curPos; //ScrollList의 position값인데 slider.Value로 들어있음.
					_listView.ScrollListTo(curPos);
				}
				else if (_needMoreFriend)
				{
					RequestFriendList();
				}
				else
				{
					PrintErrorMsg(StringTable.StringId.LineMessage_NotFound_FriendList_Message);			
				}
			}
		}
		else // failed
		{
			PrintErrorMsg(StringTable.StringId.LineMessage_RequestFailed_FriendList);
		}

	}

	/// <summary>
	/// Replaces the list with the message view showing the given string.
	/// </summary>
	public void PrintErrorMsg( StringTable.StringId id )
	{
		_status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_MESSAGE);
		_status.setPopupStatusMessage(StringTable.instance.GetItem(id));
	}
	

	/// <summary>
	/// Fills 15 rows from testFriendPool without calling the service.
	/// </summary>
	void TEST_braglist()
	{
		ReleaseTimeout();
		_status.setPopupStatus(PopupStatus.ePopupStatus.SHOW_LIST);
		for(int i=0;i<15;++i)
		{
			var listItem = _listView.CreateItem(_listItemPrefab) as UIInviteListItem; 
			listItem.SetListItem(testFriendPool.Instance.getRandomFriend());
			_friendList.Add(testFriendPool.Instance.getRandomFriend());
		}
	}
	/// <summary>
	/// Builds a page of _onceDownload fake profiles with member number -1 and feeds it to
	/// OnRequestFriend as a successful reply, with the pool count as the total.
	/// </summary>
	void TEST_list()
	{
		string wkImage = "http://profile.example/ch/p/u00000000000000000000000000000000?r=00000000000";
		string wkImageSmall = "http://profile.example/ch/p/u00000000000000000000000000000000?r=00000000000&size=small";
		ReleaseTimeout();

		var lineFriends = new List<HSPLine.HSPLineProfile>();
		
		for(int i = _downloadCount; i < _downloadCount + _onceDownload; ++i)
		{
			lineFriends.Add(new HSPLine.HSPLineProfile("test-abcdeftgfmekw-"+i.ToString(),"mid-list-"+i.ToString(),wkImageSmall,wkImage,-1));
		}
		OnRequestFriend( lineFriends, testFriendPool.Instance.poolCount , new HSPResult(0));
	}


	
}
