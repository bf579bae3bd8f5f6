/*
 * Runs the weekly attendance-stamp event against a remote service. Init reads ids and versions
 * from Setting, then sends the one request that matches WeekEventManager.instance.weekEventState.
 * Each request hands the AES-encrypted member number, as UTF-8 bytes, to a WWW2 aimed at a URL
 * template that Awake has prefixed with the server address. Update polls every pending WWW2 once
 * per frame and decodes finished replies with MiniJSON. WeekEventResult then switches on that same
 * shared state to read fields and call WeekEventManager and GUIEventHandler. A frame counter armed
 * by Init calls TimeOut if no reply arrives, and Update also drives the next-attendance countdown
 * on the attendance panel.
 */
using UnityEngine;
using System.Collections;


public class WeekEventService : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it is null until this component has awoken.
	/// </summary>
	public static WeekEventService	instance;
	
	public	bool	_debugMode = false;
	
	protected	string	_locale = null;
	protected	string	_gameVer = null;
	protected	string	_gameId = null;
	protected string	_uuid = null;
	protected	string	_clientVer = null;
	
	/// <summary>
	/// At most one pending request of each kind; UpdateEventCheckResult polls whichever are
	/// non-null, and ClearConnection disposes and nulls them.
	/// </summary>
	protected	WWW2	_eventCheckWWW	= null;
	protected	WWW2	_eventStartWWW	= null;
	protected	WWW2	_eventUserInfoWWW	= null;
	protected	WWW2	_eventAttendanceWWW = null;
	
	protected	bool	_eventFullExist = false;
	
	protected string main_url = "http://events.example/wstamp_v1";
	
	/// <summary>
	/// Awake prepends main_url to each template; the Event_ methods fill the placeholders with
	/// string.Format in the order shown, and in _attendURL slot {3} is attendIdx, not clientVer.
	/// </summary>
	protected string _backURL = "/eventcheck?locale={0}&gameVer={1}&gameID={2}&clientVer={3}";
	protected string _startURL = "/event?locale={0}&gameVer={1}&gameID={2}&clientVer={3}";
	protected string _infoURL = "/eventHistory?locale={0}&gameVer={1}&gameID={2}&clientVer={3}&eventCode={4}";
	protected string _attendURL = "/UserAttend?locale={0}&gameVer={1}&gameID={2}&attendIdx={3}&eventCode={4}";
	
	
	
	protected			CocoBase.Security.AESCipher	_aesCipher = null;
	
	//	The server's times are milliseconds since this moment (UTC).
	protected static readonly System.DateTime	_epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
	
	
	//	Server request return OK packet.
	
	//	{"ResultCode":0,"CurrentTime":1395125254963,"NextAttendTime":1395125254963,"Available":false}
	
	//	Available day.
	public 	bool calcCanAttend()
	{
		// True only when the last reply said Available and NISTService.UTCNow is already past
		// _nextAttendTime, which the reply handlers build in UTC.
		if(_available == true)
		{
			if(NISTService.UTCNow > _nextAttendTime)
				return true;
			else
				return false;
		}
		return false;
	}
	
	/// <summary>
	/// Stays null until an EVENT_HIDDEN reply carries CurrentTime.
	/// </summary>
	protected	System.DateTime?	_currentTime = null;
	protected	System.DateTime	_nextAttendTime;
	public 	bool	_available = false;
	/// <summary>
	/// Set once, to Time.realtimeSinceStartup, the first time a check reply reports Available as
	/// true; later replies leave it unchanged.
	/// </summary>
	private	float	_time_offset = 0f;
	
	protected 	string	_eventCode = null;
	public		string	_eventMsg = null;
	public 	bool	_isZeroStamp = false;
	public 	string	_eventTitle = null;
	public 	System.DateTime	_startTime;
	public 	System.DateTime	_endTime;
	public 	System.DateTime	_nextTime;
	public 	System.DateTime	_nowTime;
	/// <summary>
	/// Target of the panel countdown in Update; copied from _nextTime when a user-info reply
	/// succeeds.
	/// </summary>
	public 	System.DateTime	_setTime;
	
	protected		int	_totalAttendCount	= 0;
	/// <summary>
	/// Days attended. Event_Attendance bumps it before sending, and replies overwrite it with the
	/// server's count.
	/// </summary>
	public 		int	_userAttendCount	= 0;
	protected		int	_itemCount = 0;
	
	/// <summary>
	/// Maps slotIndex to itemCode; rebuilt from scratch on each user-info reply that carries
	/// itemList.
	/// </summary>
	public		System.Collections.Generic.Dictionary<int , string> 	_itemList;
	
	public 	string	_itemCode = null;
	
	
	
	/// <summary>
	/// Must run before any Event_ call, because it turns the path templates into full URLs. The
	/// address comes from the HSP service properties and replaces the default in main_url.
	/// </summary>
	void Awake()
	{
		instance = this;
		
		HSPServiceProperties buildinfo = HSPCore.GetInstance().GetServiceProperties();
		main_url = buildinfo.GetServerAddress(HSPServiceProperties.HSPServerName.EventService);
		
		_backURL = main_url + _backURL;
		_startURL = main_url + _startURL;
		_infoURL = main_url + _infoURL;
		_attendURL = main_url + _attendURL;
	}
	
	/// <summary>
	/// Counts down in frames, not seconds: 5000 frames at 60 fps is about 83 seconds.
	/// </summary>
	private int _sentTime = 0;
	private bool _timeout_CHK = false;
	
	void Update()
	{
		// The counter only runs while _timeout_CHK is set; every completed reply and TimeOut reset
		// both fields, which stops it.
		if(_sentTime > 0 && _timeout_CHK)
		{
			_sentTime -= 1;
			if(_sentTime == 0)
				TimeOut();
		}

		UpdateEventCheckResult();
		
		// Runs only after today's attendance is marked done and while the attendance panel is
		// shown.
		if(WeekEventManager.instance._todayAttendEnd && AttendanceUIGroup.instance._panel.gameObject.active == true)
		{
			if(_setTime > NetDateTime.Now)
			{
				// TimeSpan.ToString gives hh:mm:ss followed by a fraction, so the first eight
				// characters keep the clock part; for spans under a day, 5 h 3 min 7.25 s shows as
				// 05:03:07.
				AttendanceUIGroup.instance._gui_MsgText[1].Refresh((_setTime - NetDateTime.Now).ToString().Substring(0,8) );
			}
			else if(AttendanceUIGroup.instance._attendOKButton.gameObject.active == false
				&& (int)WeekEventManager.instance.weekEventState == (int)WeekEventManager.WeekEventState.EVENT_ATTENDANCE
				&& _userAttendCount < 7
				&& _userAttendCount > 0)
			{
				// Once the countdown has passed, the today marker moves one slot along: with
				// _userAttendCount 3, slot 2 is hidden and slot 3 shown. The bounds keep count-1
				// at least 0 and count at most 6, and the hidden-button check makes this run only
				// once.
				AttendanceUIGroup.instance._gui_TodayCheck[_userAttendCount -1].gameObject.SetActiveRecursively(false);
				AttendanceUIGroup.instance._gui_TodayCheck[_userAttendCount].gameObject.SetActiveRecursively(true);
				AttendanceUIGroup.instance._attendOKButton.gameObject.SetActiveRecursively(true);
				AttendanceUIGroup.instance._gui_MsgText[1].gameObject.SetActiveRecursively(false);
				AttendanceUIGroup.instance._gui_NextTimeObject.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public void Init()
	{
		// A missing or non-true enabled value parses as false, so Init returns before arming the
		// timeout or building any request.
		if(Setting.instance.GetBoolValue("/setting/event_service/enabled") == false)
		{
			//	구버전 메시지박스.
			UIMessageBox.instance.Begin( StringTable.StringId.EventService_OldVersion_Title);
			return;
		}
		
		// Armed before the request is created; cleared when any reply completes or in TimeOut.
		_sentTime = 5000;
        _timeout_CHK = true;
        
		_uuid = HSPHelper.Instance.myMemberNo.ToString();
		
		_locale = MaldivesBinding.systemLanguage;
		
		_gameVer = Setting.instance.GetStringValue("/setting/version_name");
		
		_gameId = Setting.instance.GetStringValue("/setting/event_service/game_id");
		
		_clientVer = Setting.instance.GetStringValue("/setting/build/version");
		
		// Every Event_ method encrypts with this cipher and reads the fields set above, so they
		// need Init to have run first.
		_aesCipher = new CocoBase.Security.AESCipher("YOUR_AES_KEY","YOUR_AES_IV");
		
		
		
		// The shared state picks the single request. WeekEventResult switches on that state again
		// when the reply arrives, so the reply is read by whichever branch matches the state at
		// that moment.
		switch(WeekEventManager.instance.weekEventState)
		{
		case WeekEventManager.WeekEventState.EVENT_HIDDEN:
			Event_Hidden();
			break;
		case WeekEventManager.WeekEventState.EVENT_START:
			Event_Start();
			break;
		case WeekEventManager.WeekEventState.EVENT_USEREVENTINFO:
			Event_UserEventInfo();
			break;
		case WeekEventManager.WeekEventState.EVENT_ATTENDANCE:
			Event_Attendance();
			break;
		}
	}
	
	public bool Event_Hidden()
	{
		// The body is the encrypted member number as UTF-8, and the reply is read by the
		// EVENT_HIDDEN branch of WeekEventResult. Always returns true; failures surface only
		// through the polling in Update.
		string encrypted = _aesCipher.Encrypt(_uuid);
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(encrypted);
		
		string url = string.Format(_backURL, _locale, _gameVer, _gameId, _clientVer);
		
		print("EventHiddenState URL : " + url);
		
		_eventCheckWWW = new WWW2(url, bytes);
		
		
		if(_debugMode)
		{
			Debug.Log("URL=" + _eventCheckWWW.url);
		}
		
		return true;
	}
	
	public bool Event_Start()
	{
		// Same body as Event_Hidden; only the URL differs, and the reply goes to the EVENT_START
		// branch.
		string encrypted = _aesCipher.Encrypt(_uuid);
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(encrypted);
		
		string url = string.Format(_startURL, _locale, _gameVer, _gameId, _clientVer);
		
		print("EventStartState URL : " + url);
		
		_eventStartWWW = new WWW2(url, bytes);
		
		
		if(_debugMode)
		{
			Debug.Log("URL=" + _eventStartWWW.url);
		}
		
		return true;
	}
	
	public bool Event_UserEventInfo()
	{
		string encrypted = _aesCipher.Encrypt(_uuid);
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(encrypted);
		
		// _eventCode comes from an earlier check or start reply; if none has arrived it is null
		// and string.Format leaves eventCode empty.
		string url = string.Format(_infoURL, _locale, _gameVer, _gameId, _clientVer, _eventCode);
		
		print("EventUserEventInfoState URL : " + url);
		
		_eventUserInfoWWW = new WWW2(url, bytes);
		
		
		if(_debugMode)
		{
			Debug.Log("URL=" + _eventUserInfoWWW.url);
		}
		
		return true;
	}
	
	public bool Event_Attendance()
	{
		//{eventCode=WSTAMP_TE_DEMO, userAttendCount=1, resultCode=0}
		_userAttendCount ++;
		string encrypted = _aesCipher.Encrypt(_uuid);
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(encrypted);
		
		// attendIdx is the count after the increment above, naming the day being claimed: with 2
		// days attended the request asks for index 3. The increment stays if the request fails,
		// unless a later reply sets userAttendCount.
		string url = string.Format(_attendURL, _locale, _gameVer, _gameId, _userAttendCount, _eventCode);
		
		print("EventAttendanceState URL : " + url);
		
		_eventAttendanceWWW = new WWW2(url, bytes);
		
		
		if(_debugMode)
		{
			Debug.Log("URL=" + _eventAttendanceWWW.url);
		}
		
		return true;
	}
	
	
	
	private void UpdateEventCheckResult()
	{
		// Each of the four blocks below follows the same steps: wait for isDone, report a
		// transport error or decode the text, then stop the timeout and dispose the request. More
		// than one block can complete in the same frame.
		if(_eventCheckWWW != null)
		{
			if(_eventCheckWWW.isDone == true)
			{
				if(_eventCheckWWW.error != null)
				{
					Debug.Log("[Request Complete] _eventCheckWWW.error=" + _eventCheckWWW.error);
					
					GUIEventHandler.instance.OnDailyEventConnectionFailed();
				}
				else
				{
					if(_debugMode)
					{
						Debug.Log("[Request Complete] _eventCheckWWW.text=" + _eventCheckWWW.text);
					}
					
					print(_eventCheckWWW.text);
					
					try{
						// A reply that is not a JSON object fails the Hashtable cast. That, and
						// any exception thrown while WeekEventResult reads fields, lands in the
						// catch and is reported as ERROR_UNKNOWN.
						Hashtable hashTable = (Hashtable)MiniJSON.jsonDecode(_eventCheckWWW.text);
		
						WeekEventResult(hashTable);
					}
					catch
					{
						GUIEventHandler.instance.OnDailyEventFailed(WeekEventManager.WeekEventResult.ERROR_UNKNOWN);
					}
				}
				
				// Only the check reply clears AutoAttendCheck, and it does so on success and error
				// alike.
				WeekEventManager.instance.AutoAttendCheck = false;
				
				_timeout_CHK = false;
				_sentTime = 0;
				
				// Nulling the field stops this block from running again next frame.
				ClearConnection(ref _eventCheckWWW);
			}
		}
		
		
		if(_eventStartWWW != null)
		{
			if(_eventStartWWW.isDone == true)
			{
				if(_eventStartWWW.error != null)
				{
					Debug.Log("[Request Complete] _eventStartWWW.error=" + _eventStartWWW.error);
					GUIEventHandler.instance.OnDailyEventConnectionFailed();
				}
				else
				{
					if(_debugMode)
					{
						Debug.Log("[Request Complete] _eventStartWWW.text=" + _eventStartWWW.text);
					}
					
					print(_eventStartWWW.text);
					
					try{
						Hashtable hashTable = (Hashtable)MiniJSON.jsonDecode(_eventStartWWW.text);
				
						WeekEventResult(hashTable);
					}
					catch
					{
						GUIEventHandler.instance.OnDailyEventFailed(WeekEventManager.WeekEventResult.ERROR_UNKNOWN);
					}
				}
				
				_timeout_CHK = false;
				_sentTime = 0;
				
				ClearConnection(ref _eventStartWWW);
			}
		}
		
		if(_eventUserInfoWWW != null)
		{
			if(_eventUserInfoWWW.isDone == true)
			{
				if(_eventUserInfoWWW.error != null)
				{
					Debug.Log("[Request Complete] _eventUserInfoWWW.error=" + _eventUserInfoWWW.error);
					GUIEventHandler.instance.OnDailyEventConnectionFailed();
				}
				else
				{
					if(_debugMode)
					{
						Debug.Log("[Request Complete] _eventUserInfoWWW.text=" + _eventUserInfoWWW.text);
					}
					
					print(_eventUserInfoWWW.text);
					
					try{
						Hashtable hashTable = (Hashtable)MiniJSON.jsonDecode(_eventUserInfoWWW.text);
				
						WeekEventResult(hashTable);
					}
					catch
					{
						GUIEventHandler.instance.OnDailyEventFailed(WeekEventManager.WeekEventResult.ERROR_UNKNOWN);
					}
				}
				
				_timeout_CHK = false;
				_sentTime = 0;
				
				ClearConnection(ref _eventUserInfoWWW);
			}
		}
		
		if(_eventAttendanceWWW != null)
		{
			if(_eventAttendanceWWW.isDone == true)
			{
				if(_eventAttendanceWWW.error != null)
				{
					Debug.Log("[Request Complete] _eventAttendanceWWW.error=" + _eventAttendanceWWW.error);
					
					GUIEventHandler.instance.OnDailyEventConnectionFailed();
				}
				else
				{
					if(_debugMode)
					{
						Debug.Log("[Request Complete] _eventAttendanceWWW.text=" + _eventAttendanceWWW.text);
					}
					
					print(_eventAttendanceWWW.text);
					
					try{
						Hashtable hashTable = (Hashtable)MiniJSON.jsonDecode(_eventAttendanceWWW.text);
				
						WeekEventResult(hashTable);
					}
					catch
					{
						GUIEventHandler.instance.OnDailyEventFailed(WeekEventManager.WeekEventResult.ERROR_UNKNOWN);
					}
				}
				
				_timeout_CHK = false;
				_sentTime = 0;
				
				ClearConnection(ref _eventAttendanceWWW);
			}
		}
	}
	
	
	private void WeekEventResult(Hashtable jsonObject)
	{
		//{"ResultCode":0,"CurrentTime":1395125254963,"NextAttendTime":1395125254963,"Available":false}
		switch(WeekEventManager.instance.weekEventState)
		{
		case WeekEventManager.WeekEventState.EVENT_HIDDEN:
			if(jsonObject.ContainsKey("ResultCode"))
			{
				// MiniJSON returns numbers as double, hence the cast through double before the
				// enum or long conversion. This branch reads capitalised keys (ResultCode,
				// CurrentTime, NextAttendTime, Available), while the other branches read
				// lower-case ones, and the keys are case sensitive.
				WeekEventManager.instance.weekEventResult = (WeekEventManager.WeekEventResult)((double)jsonObject["ResultCode"]);
			}
			else
			{
				WeekEventManager.instance.weekEventResult = WeekEventManager.WeekEventResult.ERROR_UNKNOWN;
			}
			
			if(jsonObject.ContainsKey("CurrentTime"))
			{
				long eventTime = (long)((double)jsonObject["CurrentTime"]);
				// The server value is milliseconds after _epoch, so it is truncated to long and
				// added to that UTC moment.
				_currentTime = _epoch.AddMilliseconds(eventTime);
			}
			
			if(jsonObject.ContainsKey("NextAttendTime"))
			{
				long nextTime = (long)((double)jsonObject["NextAttendTime"]);
				_nextAttendTime = _epoch.AddMilliseconds(nextTime);
			}
			
			if(jsonObject.ContainsKey("Available"))
			{
				// A JSON boolean prints as True or False, which bool.Parse accepts; any other text
				// makes Parse throw, and the caller reports that as ERROR_UNKNOWN. When the key is
				// absent, _available keeps its previous value.
				string availableText = jsonObject["Available"].ToString();
				if(string.IsNullOrEmpty(availableText) == false)
				{
					_available = bool.Parse(availableText);
				}
				else
				{
					_available = false;
				}
				
				// No attendance available means today's is already done, which enables the
				// countdown handling in Update.
				if(_available == false)
				{
					WeekEventManager.instance._todayAttendEnd = true;
				}
				else
				{
					if(_time_offset <= 0)
					{
						_time_offset = Time.realtimeSinceStartup;
					}
				}
			}
			
			
			if(jsonObject.ContainsKey("eventCode"))
			{
				_eventCode = jsonObject["eventCode"].ToString();
			}
			
			if(_debugMode)
			{
				Debug.LogWarning(WeekEventManager.instance.weekEventResult);
			}
			
			// Only available plus OK moves on, through AttendButton_OnTab. Every other outcome
			// resets the shared state to NONE and closes the popup, and FULL also records
			// _eventFullExist.
			if(_available == true && WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.OK)
			{
				WeekEventManager.instance.AttendButton_OnTab();
			}
			else if(WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.FULL)
			{
				WeekEventManager.instance.weekEventState = WeekEventManager.WeekEventState.NONE;
				GUIEventHandler.instance.EndPopup();
				_eventFullExist = true;
			}
			else
			{
				WeekEventManager.instance.weekEventState = WeekEventManager.WeekEventState.NONE;
				GUIEventHandler.instance.EndPopup();
			}
			
			break;
		case WeekEventManager.WeekEventState.EVENT_START:
			if(jsonObject.ContainsKey("resultCode"))
			{
				WeekEventManager.instance.weekEventResult = (WeekEventManager.WeekEventResult)((double)jsonObject["resultCode"]);
			}
			else
			{
				WeekEventManager.instance.weekEventResult = WeekEventManager.WeekEventResult.ERROR_UNKNOWN;
			}
			
			if(jsonObject.ContainsKey("eventCode"))
			{
				_eventCode = jsonObject["eventCode"].ToString();
			}
			
			//	거의 고정 사항이지만, 지옥의 대비를 위해 Parsing진행.
			if(jsonObject.ContainsKey("eventMsg"))
			{
				_eventMsg = jsonObject["eventMsg"].ToString();
				// The #NL# marker in message text becomes a line break; in the title it is removed
				// instead.
				if(string.IsNullOrEmpty(_eventMsg) == false)
					_eventMsg = _eventMsg.Replace("#NL#" , "\n");
			}
			
			
			if(jsonObject.ContainsKey("isZeroStamp"))
			{
				string zeroStampText = jsonObject["isZeroStamp"].ToString();
				// Same True/False parsing as Available; other text throws into the caller's catch.
				if(string.IsNullOrEmpty(zeroStampText) == false)
					_isZeroStamp = bool.Parse(zeroStampText);
				else
					_isZeroStamp = false;
			}
			
			if(_debugMode)
			{
				Debug.LogWarning(WeekEventManager.instance.weekEventResult);
			}
			
			// OK and FULL both open the event popup; known failure codes have their own handlers,
			// and anything else goes to OnDailyEventFailed with the code. This branch leaves the
			// state unchanged.
			if(WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.OK)
			{
				WeekEventManager.instance.WeekAtten_EventPopUP();
			}
			else if(WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.INVALID_VERSION)
			{
				GUIEventHandler.instance.OnDailyEventInvalidVersion();
			}
			else if(WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.NOT_EVENT)
			{
				GUIEventHandler.instance.OnDailyEventNotFound();
			}
			else if(WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.NOT_YET)
			{
				GUIEventHandler.instance.OnDailyEventNotYet();
			}
			else if(WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.FULL)
			{
				WeekEventManager.instance.WeekAtten_EventPopUP();
			}
			else
			{
				GUIEventHandler.instance.OnDailyEventFailed(WeekEventManager.instance.weekEventResult);
			}
			
			break;
		case WeekEventManager.WeekEventState.EVENT_USEREVENTINFO:
			if(jsonObject.ContainsKey("resultCode"))
			{
				WeekEventManager.instance.weekEventResult = (WeekEventManager.WeekEventResult)((double)jsonObject["resultCode"]);
			}
			else
			{
				WeekEventManager.instance.weekEventResult = WeekEventManager.WeekEventResult.ERROR_UNKNOWN;
			}
			
			if(jsonObject.ContainsKey("eventCode"))
			{
				_eventCode = jsonObject["eventCode"].ToString();
			}
			
			if(jsonObject.ContainsKey("eventMsg"))
			{
				_eventMsg = jsonObject["eventMsg"].ToString();
				if(string.IsNullOrEmpty(_eventMsg) == false)
					_eventMsg = _eventMsg.Replace("#NL#" , "\n");
			}
			
			if(jsonObject.ContainsKey("eventTitle"))
			{
				_eventTitle = jsonObject["eventTitle"].ToString();
				if(string.IsNullOrEmpty(_eventTitle) == false)
					_eventTitle = _eventTitle.Replace("#NL#" , string.Empty);
			}
			
			if(jsonObject.ContainsKey("startTime"))
			{
				long millSec = (long)((double)jsonObject["startTime"]);
				_startTime = _epoch.AddMilliseconds(millSec);
			}
			
			if(jsonObject.ContainsKey("endTime"))
			{
				long millSec = (long)((double)jsonObject["endTime"]);
				_endTime = _epoch.AddMilliseconds(millSec);
			}
			
			if(jsonObject.ContainsKey("nextTime"))
			{
				long millSec = (long)((double)jsonObject["nextTime"]);
				_nextTime = _epoch.AddMilliseconds(millSec);
			}
			
			if(jsonObject.ContainsKey("nowTime"))
			{
				long millSec = (long)((double)jsonObject["nowTime"]);
				_nowTime = _epoch.AddMilliseconds(millSec);
			}
			
			if(jsonObject.ContainsKey("totalAttendCount"))
			{
				_totalAttendCount = (int)((double)jsonObject["totalAttendCount"]);
			}
			
			if(jsonObject.ContainsKey("userAttendCount"))
			{
				_userAttendCount = (int)((double)jsonObject["userAttendCount"]);
			}
			
			if(jsonObject.ContainsKey("itemCount"))
			{
				_itemCount = (int)((double)jsonObject["itemCount"]);
			}
			
			if(jsonObject.ContainsKey("itemList"))
			{
				_itemList = new System.Collections.Generic.Dictionary<int, string>();
				// itemList must be a JSON array of objects. Entries missing slotIndex or itemCode
				// are skipped, an unparsable slotIndex becomes 0, and a repeated slot makes Add
				// throw into the caller's catch.
				ArrayList itemList = (ArrayList)jsonObject["itemList"];
				
				foreach(var item in itemList)
				{
					Hashtable listTable = (Hashtable)item;
					if(listTable.ContainsKey("slotIndex") == false || listTable.ContainsKey("itemCode") == false)
						continue;
					
					int slotIndex;
					// slotIndex arrives as a double, so its text (for example 3) is parsed back to
					// int.
					int.TryParse(listTable["slotIndex"].ToString(), out slotIndex);
					
					string itemCode = listTable["itemCode"].ToString();
					_itemList.Add(slotIndex , itemCode);
				}
			}
			
			if(_debugMode)
			{
				Debug.LogWarning(WeekEventManager.instance.weekEventResult);
			}
			
			if(WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.OK)
			{
				GUIEventHandler.instance.EndPopup();
				
				
				// _setTime feeds the countdown in Update, and NetDateTime.NetTime is set to the
				// server's now. If the next slot is under a second away, for example nextTime 500
				// ms after nowTime, and today was marked done, the done flag is cleared so
				// attendance can proceed.
				System.TimeSpan span = _nextTime - _nowTime;
				_setTime = _nextTime;
				NetDateTime.NetTime = _nowTime;
				
				if(span.TotalSeconds < 1 && WeekEventManager.instance._todayAttendEnd == true)
				{
					WeekEventManager.instance._todayAttendEnd = false;
				}
				
				WeekEventManager.instance.GUI_ViewSetting();
			}
			
			// The info branch always returns the state to NONE, whatever the result code.
			WeekEventManager.instance.weekEventState = WeekEventManager.WeekEventState.NONE;
			break;
		case WeekEventManager.WeekEventState.EVENT_ATTENDANCE:
			if(jsonObject.ContainsKey("resultCode"))
			{
				// Uses lower-case nextAttendTime, and the server's userAttendCount replaces the
				// locally incremented count.
				WeekEventManager.instance.weekEventResult = (WeekEventManager.WeekEventResult)((double)jsonObject["resultCode"]);
			}
			else
			{
				WeekEventManager.instance.weekEventResult = WeekEventManager.WeekEventResult.ERROR_UNKNOWN;
			}
			
			if(jsonObject.ContainsKey("eventCode"))
			{
				_eventCode = jsonObject["eventCode"].ToString();
			}
			
			if(jsonObject.ContainsKey("itemCode"))
			{
				_itemCode = jsonObject["itemCode"].ToString();
			}
			
			if(jsonObject.ContainsKey("nextAttendTime"))
			{
				long millSec = (long)((double)jsonObject["nextAttendTime"]);
				_nextAttendTime = _epoch.AddMilliseconds(millSec);
			}
			
			if(jsonObject.ContainsKey("userAttendCount"))
			{
				_userAttendCount = (int)((double)jsonObject["userAttendCount"]);
			}
			
			if(_debugMode)
			{
				Debug.LogWarning(WeekEventManager.instance.weekEventResult);
			}
			
			// Only OK shows the reward; other codes are stored in weekEventResult with no further
			// action here, and the state stays EVENT_ATTENDANCE.
			if(WeekEventManager.instance.weekEventResult == WeekEventManager.WeekEventResult.OK)
			{
				WeekEventManager.instance.Reward_Popup();
			}
			
			break;
		default :
			// Replies that arrive while the state is NONE or any other value are logged and
			// ignored.
			Debug.LogWarning("None - Not Event");
			break;
		}
	}
	
	public void TimeOut()
	{
		if(_debugMode)
		{
			Debug.LogWarning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			Debug.Log("TimeOut = " + WeekEventManager.instance.weekEventState );
		}
		
		// Disposes all four slots, whichever was pending; for empty slots ClearConnection logs a
		// warning instead.
		ClearConnection(ref _eventCheckWWW);
		ClearConnection(ref _eventStartWWW);
		ClearConnection(ref _eventUserInfoWWW);
		ClearConnection(ref _eventAttendanceWWW);
		
		_timeout_CHK = false;
		_sentTime = 0;
		
		GUIEventHandler.instance.OnDailyEventConnectionTimeout();
	}
	
	public void ClearConnection(ref WWW2 www)
	{
		// Passed by ref so the caller's field itself is nulled. That happens only when Dispose
		// returns normally; a null field throws inside the try and is logged.
		try{
			www.Dispose();
			www = null;
		}
		catch(System.Exception e)
		{
			Debug.LogWarning("CLEAR CONNECTION EXCEPTION : " + e.ToString());
		}
	}
	
	
	
	private void Network_Fail()
	{
		// With the state at NONE, later replies fall into the default branch of WeekEventResult.
		WeekEventManager.instance.weekEventState = WeekEventManager.WeekEventState.NONE;
	}
}
