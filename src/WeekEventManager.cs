/*
 * Drives a weekly attendance event screen. Four entry methods return at once while blockAttend is
 * set. Three of them store a WeekEventState and call WeekEventService.instance.Init().
 * GUI_ViewSetting fills a seven-day calendar from the service's item list, and Reward_Setting
 * builds one RewardData and one spawned icon per day. RewardItemInfo reads those per-day entries
 * back by day index. Reward_Popup marks today as attended, parses the granted item code, applies
 * it to saved data, and shows either a success popup or a failure popup.
 */
using UnityEngine;
using System.Collections.Generic;


public class WeekEventManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the most recently awakened component is the one other code reaches.
	/// </summary>
	public static WeekEventManager instance = null;

	/// <summary>
	/// Set true by Reward_Popup. GUI_ViewSetting reads it to choose where today's marker goes and
	/// whether the attend button is hidden.
	/// </summary>
	public bool _todayAttendEnd;
	public Transform[] _slots;

	/// <summary>
	/// An entry method stores one of these values before it calls Init on the service.
	/// </summary>
	public enum	WeekEventState{
		NONE,
		EVENT_HIDDEN,
		EVENT_START,
		EVENT_USEREVENTINFO,
		EVENT_ATTENDANCE,
	}
	
	public WeekEventState weekEventState = WeekEventState.NONE;
	
	/// <summary>
	/// ZERO_EVENT is pinned to 6 and ERROR_UNKNOWN follows at 7. The implicit values run from OK =
	/// 0 through FULL = 4.
	/// </summary>
	public enum	WeekEventResult{
		ERROR_REGISTER = -2,
		ERROR_INPUT = -1,
		OK = 0,
		NOT_EVENT,
		INVALID_VERSION,
		NOT_YET,
		FULL,
		ZERO_EVENT = 6,
		ERROR_UNKNOWN,		// 기타
	}
	public WeekEventResult weekEventResult = WeekEventResult.OK;


	public bool blockAttend{get;set;}
	public	bool AutoAttendCheck{get;set;}
	
	public	int[] _goldState = new int[3];
	public	int[] _starState = new int[3];

	/// <summary>
	/// Holds the numeric tail of each day's reward code, written by GUI_ViewSetting. Its size caps
	/// the calendar at seven days.
	/// </summary>
	protected int[]			_rewardNumber = new int[7];
	
	/// <summary>
	/// Maps a day index to the icon spawned for it, which may be null. Reward_Setting destroys the
	/// old entry before replacing it.
	/// </summary>
	protected	Dictionary<int, GameObject>	_itemIcons = new Dictionary<int, GameObject>();
	protected	Dictionary<int, string>		_itemCodes = new Dictionary<int, string>();
	/// <summary>
	/// Indexed by day position. It works only because GUI_ViewSetting clears the list and
	/// Reward_Setting then appends the days in order.
	/// </summary>
	protected	List<RewardData>			_itemDatas = new List<RewardData>();
	
	public class RewardData
	{
		public	string		item_name;
		public	GameObject	item_icon;
	}
		
	/// <summary>
	/// MessageType.NONE shows a wait box with no buttons, and nothing in this class closes it.
	/// </summary>
	public void LoadingPopup()
    {
        UIMessageBox.instance.Begin( null, null, StringTable._instance.GetItem( StringTable.StringId.EventService_Common_Wait_Title ),
        StringTable._instance.GetItem( StringTable.StringId.EventService_Common_Wait_Message ),
        UIMessageBox.MessageType.NONE);
    }
	
	// Use this for initialization

	void Awake() {
		instance = this;
		AutoAttendCheck = true;
	}

	
	public	void	Attend_HiddenStart()
	{
		if(blockAttend) {
			return;		
		}
		
		weekEventState = WeekEventState.EVENT_HIDDEN;
		
		WeekEventService.instance.Init();			
	}			
			
	public	void	AttendButton_OnTab()
	{
		if(blockAttend) {
			return;		
		}
					
		LoadingPopup();
		weekEventState = WeekEventState.EVENT_START;
		
		WeekEventService.instance.Init();			
	}
	
	public	void	WeekAtten_EventPopUP()
	{
		if(blockAttend) {
			return;		
		}
		
		// Hands WeekAttend_ViewOn to the message box as its callback, with the service's _eventMsg
		// as the body, so that choice leads on to the calendar request.
		UIMessageBox.instance.Begin( null, WeekAttend_ViewOn, 
		StringTable._instance.GetItem( StringTable.StringId.EventService_RequestEvent_Success_Title),
		WeekEventService.instance._eventMsg,
		UIMessageBox.MessageType.CANCEL, true );
	}
	
	public	void	WeekAttend_ViewOn()
	{
		if(blockAttend) {
			return;		
		}
		
		LoadingPopup();

		weekEventState = WeekEventState.EVENT_USEREVENTINFO;		
		WeekEventService.instance.Init();		
	}


	//주간출석 data setp 및 view setting..message output.
	public	void	GUI_ViewSetting()
	{		
		GUIEventHandler.instance.BeginPopup( AttendanceUIGroup.instance._panel );

		_itemDatas.Clear();
		// Day i reads _itemList[i+1], so entry 0 of the list is never a day reward. For example,
		// "G150" shows "+150" and stores 150, while "I1232" shows empty text and stores 1232.
		for(int i = 0; i < AttendanceUIGroup.instance._gui_TodayCheck.Length; i++)
		{
			AttendanceUIGroup.instance._gui_TodayCheck[i].gameObject.SetActiveRecursively(false);	//오늘 체크..			
			string itemCode = WeekEventService.instance._itemList[i+1];
			if(itemCode.Substring(0,1) == "S" || itemCode.Substring(0,1) == "I")
				AttendanceUIGroup.instance._gui_DayRewardText[i].Text = string.Empty;
			else
				AttendanceUIGroup.instance._gui_DayRewardText[i].Text = "+" + itemCode.Substring(1);
			// int.Parse throws if the tail after the type letter is not an integer.
			_rewardNumber[i] = int.Parse(itemCode.Substring(1));	
			

			Reward_Setting(i);
		}

		// After today's attendance, or at seven or more days, the marker sits on the last attended
		// day (count-1). Otherwise it sits on the next day to attend; a count of 3 marks index 3,
		// the fourth day.
		if(_todayAttendEnd || WeekEventService.instance._userAttendCount >= 7)
			AttendanceUIGroup.instance._gui_TodayCheck[WeekEventService.instance._userAttendCount-1].gameObject.SetActiveRecursively(true);
		else
			AttendanceUIGroup.instance._gui_TodayCheck[WeekEventService.instance._userAttendCount].gameObject.SetActiveRecursively(true);

		for(int i = 0; i < AttendanceUIGroup.instance._gui_Complete.Length; i++)
			AttendanceUIGroup.instance._gui_Complete[i].gameObject.SetActiveRecursively(false);				
		
		// Starts at 2*count-1 and counts down to 0. With a count of 2, entries 3, 2, 1 and 0 of
		// _gui_Complete are switched on.
		for(int i = WeekEventService.instance._userAttendCount + (WeekEventService.instance._userAttendCount-1); i > -1 ; i--)
			AttendanceUIGroup.instance._gui_Complete[i].gameObject.SetActiveRecursively(true);	//완료된 체크..

		// 이벤트 타이틀 & 기간
		AttendanceUIGroup.instance._gui_MsgText[2].Refresh (new object[]{
			WeekEventService.instance._eventTitle
		});
		// Takes eight values: year, month, day and time of the start, then the same four for the
		// end.
		AttendanceUIGroup.instance._gui_MsgText[0].Refresh (new object[]{
			WeekEventService.instance._startTime.ToString ("yyyy"),WeekEventService.instance._startTime.ToString ("MM"),WeekEventService.instance._startTime.ToString ("dd"),WeekEventService.instance._startTime.ToString ("HH:mm:ss"),
			WeekEventService.instance._endTime.ToString ("yyyy"),WeekEventService.instance._endTime.ToString ("MM"),WeekEventService.instance._endTime.ToString ("dd"),WeekEventService.instance._endTime.ToString ("HH:mm:ss")
		});

		
		if(_todayAttendEnd)
		{
			AttendanceUIGroup.instance._attendOKButton.gameObject.SetActiveRecursively(false);
			AttendanceUIGroup.instance._gui_MsgText[1].gameObject.SetActiveRecursively(true);
			AttendanceUIGroup.instance._gui_NextTimeObject.gameObject.SetActiveRecursively(true);
		}
		else
		{
			// The else branch hides the two messages but does not switch the attend button on
			// here.
			if(WeekEventService.instance._userAttendCount == 7)	//이미 다 받았음...
			{	
				AttendanceUIGroup.instance._attendOKButton.gameObject.SetActiveRecursively(false);
				AttendanceUIGroup.instance._gui_MsgText[1].gameObject.SetActiveRecursively(false);
				AttendanceUIGroup.instance._gui_NextTimeObject.gameObject.SetActiveRecursively(false);
			}
			else
			{
				AttendanceUIGroup.instance._gui_MsgText[1].gameObject.SetActiveRecursively(false);
				AttendanceUIGroup.instance._gui_NextTimeObject.gameObject.SetActiveRecursively(false);
			}
		}	
	}

	/// <summary>
	/// Builds the display name and icon for day num from the same code that GUI_ViewSetting used.
	/// </summary>
	void Reward_Setting(int num)
	{
		string itemCode = WeekEventService.instance._itemList[num+1];

		// e.g. G150 -> 골드 : 150원
		//      I1232 -> 아이템 <코드 1232번>
		//      C200 -> 캐시 : 200원
		//      S10101 -> 스킬 <코드 10101번>
		string itemType = itemCode.Substring(0,1);
		string itemID = itemCode.Substring(1);

		RewardData rewardData = new RewardData();
		GameObject item = null;
		GameObject icon = null;
		SkillAttribute attribute = null;

		string amountText = string.Empty;
		// Only amount types get a thousands separator, so "C12000" becomes "12,000". Skill and
		// item tails are IDs, so they are not formatted.
		if (itemType != "S" && itemType != "I")
			amountText = string.Format("{0:N0}", int.Parse(itemID));
		
		switch (itemType)
		{
			// TryParse leaves 0 on bad input. If the shop has no matching info, icon and item_name
			// both stay null.
			case "I":
				int itemNo = 0;
				int.TryParse(itemID, out itemNo);
				ShopItemInfo info = ShopData.instance.GetItemInfo(itemNo);
				if (info != null)
				{
					icon = info.GetIconPrefab().transform.FindChild("IconImage").gameObject;

					rewardData.item_name = info.displayName;
				}
				break;
			// The skill's icon prefab is loaded by its resource name, and its "IconImage" child is
			// used.
			case "S":
				int skillNo = 0;
				int.TryParse(itemID, out skillNo);
				attribute = GameManager.instance.skillManager.GetSkillAttribute(skillNo);
				GameObject skillIcon = Resources.Load(attribute._IconName) as GameObject;
				icon = skillIcon.transform.FindChild("IconImage").gameObject;

				rewardData.item_name = "Lv." + attribute.EventSkillLevel + " " + attribute.displayName;
				break;
			case "G":
				icon = AttendanceUIGroup.instance._GoldIconPrefab;

				// Gold and cash put the amount first and the currency name second. Boosts B and X
				// put the boost name first and the amount second.
				rewardData.item_name = string.Format(StringTable.instance.GetItem(StringTable.StringId.EventService_Reward_Message), amountText, StringTable.instance.GetItem(StringTable.StringId.Common_GameMoneyName));
				break;
			case "C":
				icon = AttendanceUIGroup.instance._CashIconPrefab;

				rewardData.item_name = string.Format(StringTable.instance.GetItem(StringTable.StringId.EventService_Reward_Message), amountText, StringTable.instance.GetItem(StringTable.StringId.Common_GameCashName));
				break;
			case "B":
				icon = AttendanceUIGroup.instance._GoldBoostIconPrefab;

				rewardData.item_name = string.Format(StringTable.instance.GetItem(StringTable.StringId.EventService_Reward_Message), StringTable.instance.GetItem(StringTable.StringId.Item_BoostTypeName_COIN), amountText);
				break;
			case "X":
				icon = AttendanceUIGroup.instance._XpBoostIconPrefab;

				rewardData.item_name = string.Format(StringTable.instance.GetItem(StringTable.StringId.EventService_Reward_Message), StringTable.instance.GetItem(StringTable.StringId.Item_BoostTypeName_XP), amountText);
				break;
		}
		
		// A setup run again (the calendar shown again) replaces the slot's icon, and the day's entry:
		// GUI_ViewSetting empties the list first and each day adds one, so RewardItemInfo finds it by day.
		GameObject oldItem;
		if (_itemIcons.TryGetValue(num, out oldItem))
			CommonAction.SafeDestroy(oldItem);
		_itemDatas.Add(rewardData);
		
		// The copy is spawned under the day's slot, 10 units down. item_icon keeps the template,
		// not the spawned copy. The day's button gets the index and this component as its target.
		if (icon != null)
		{
			item = CommonAction.CreateGameObjectAndAttach(icon, AttendanceUIGroup.instance._gui_DayReward_Position[num]);
			item.transform.localPosition = new Vector3(0,-10, 0);
			// 보상 정보 구조체 셋팅
			rewardData.item_icon = icon;
			
			UIDailyItemInfoButton uiDailyButton = AttendanceUIGroup.instance._itemButtons[num];
			uiDailyButton.setButtonData(num);
			uiDailyButton.scriptWithMethodToInvoke = this;			
		}
		else
		{
			// A type with no icon leaves the slot's info button unset.
			Debug.Log("prefab null=" + num);
		}		
		// Stores the spawned copy, or null when no icon was found, so the next run has an entry to
		// look up.
		_itemIcons[num] = item;
	}	
	
	/// <summary>
	/// The day value indexes _itemDatas directly. The popup receives GUI_ViewSetting as its
	/// callback.
	/// </summary>
	public void RewardItemInfo(int day)
	{
		UIPopupDailyEventReward popup = GUIEventHandler.instance.GetRuntimePanel("Panel_Popup_DailyEvent_Reward") as UIPopupDailyEventReward;
		popup.setRewardData(GUI_ViewSetting, StringTable.instance.GetItem(StringTable.StringId.EventService_Reward_Title), _itemDatas[day].item_name, string.Empty, _itemDatas[day].item_icon, false );
		GUIEventHandler.instance.BeginPopup(popup);
	}

	public	void	Reward_Popup()
	{
		// This is set before the code is parsed, so today counts as attended even when the grant
		// fails.
		_todayAttendEnd = true;			

		string itemCode = WeekEventService.instance._itemCode;

		// e.g. G150 -> 골드 : 150원
		//      I1232 -> 아이템 <코드 1232번>
		//      C200 -> 캐시 : 200원
		//      S10101 -> 스킬 <코드 10101번>
		string itemType = itemCode.Substring(0,1);
		string itemID = itemCode.Substring(1);

		bool isError = false;

		int count = 1;
		int value = 0;
		// TryParse leaves value at 0 for a non-numeric tail. B and X treat 0 as an error, while G
		// and C would add 0.
		int.TryParse (itemID, out value);

		string itemName = string.Empty;
		SkillAttribute attribute = null;
		GameObject icon = null;
		string resultMsg ="[ERROR]";

		switch (itemType)
		{
			case "I":
				ShopItemInfo info = ShopData.instance.GetItemInfo(value);
				if(info == null)
					isError = true;
				else				
				{
					itemName = info.displayName;
					icon = info.GetIconPrefab().transform.FindChild("IconImage").gameObject;
					// The granted shop item is recorded as purchased in the save data.
					SaveData.SetItemPurchased (value, true);
				}

				resultMsg = string.Format(StringTable.instance.GetItem(StringTable.StringId.EventService_EventAttend_GetItem_Message), itemName, string.Empty);
			
				break;
			case "S":
				attribute = GameManager.instance.skillManager.GetSkillAttribute(value);
				// The event skill runs for one day, counted from the current NIST-service time.
				GameManager.instance.skillManager.SetEventSkill (value, NISTService.UTCNow, NISTService.UTCNow.AddDays (1));
				SaveData.RestoreMegaPunchSkill ();
				itemName = string.Concat("Lv. ", attribute.EventSkillLevel, " ", attribute.displayName);
				resultMsg = string.Format (StringTable.instance.GetItem (StringTable.StringId.EventService_EventAttend_GetSkill_Message), attribute.EventSkillLevel, attribute.displayName);
				
				GameObject skillIcon = Resources.Load(attribute._IconName) as GameObject;
				icon = skillIcon.transform.FindChild("IconImage").gameObject;
				break;
			case "G":
				itemName = StringTable.instance.GetItem(StringTable.StringId.Common_GameMoneyName);
				// The amount is the code's tail, so "G150" adds 150 game money. C does the same
				// with the cash flag set to true.
				count = value;
				resultMsg = string.Format(StringTable.instance.GetItem(StringTable.StringId.EventService_EventAttend_GetItem_Message), itemName, count);
				icon = AttendanceUIGroup.instance._GoldIconPrefab;
				SaveData.AddMoney(false, count);
				break;
			case "C":				
				itemName = StringTable.instance.GetItem(StringTable.StringId.Common_GameCashName);
				count = value;
				resultMsg = string.Format(StringTable.instance.GetItem(StringTable.StringId.EventService_EventAttend_GetItem_Message), itemName, count);
				icon = AttendanceUIGroup.instance._CashIconPrefab;
				SaveData.AddMoney(true, count);
				break;
			case "B":
			case "X":
				if (value == 0)
				{
					isError = true;
				}
				else
				{
					eBoosterType boosterType = (itemType == "B")? eBoosterType.COIN: eBoosterType.XP;

					if (boosterType == eBoosterType.COIN)
						icon = AttendanceUIGroup.instance._GoldBoostIconPrefab;
					else if (boosterType == eBoosterType.XP)
						icon = AttendanceUIGroup.instance._XpBoostIconPrefab;

					itemName = StringTable.instance.GetItem((boosterType == eBoosterType.COIN)?StringTable.StringId.Item_BoostTypeName_COIN: StringTable.StringId.Item_BoostTypeName_XP);
					count = value;

					resultMsg = string.Format(StringTable.instance.GetItem(StringTable.StringId.EventService_EventAttend_GetItem_Message), itemName, count);

					// Adds to the stored count: 2 boosts stored plus "B3" gives 5.
					SaveData.SetBoostCount(boosterType, SaveData.GetBoostCount(boosterType) + count);					
				}					
				break;
			// Any other type letter is a failure.
			default:
				isError = true;
				break;				
		}

		// A failed grant shows only the failure popup, not the reward.
		if (isError)
		{
			string title = StringTable._instance.GetItem(StringTable.StringId.EventService_EventAttend_Failed_Title);
			// The failure text is built from the raw type letter and the ID tail.
			string msg = string.Format (StringTable._instance.GetItem(StringTable.StringId.EventService_EventAttend_Failed_Message), itemType, itemID);

			GUIEventHandler.instance.PopupDailyEventResult(title, msg);
		}
		else
			GUIEventHandler.instance.OnDailyEventSuccess( resultMsg, icon );
	}			
}
