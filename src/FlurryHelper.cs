/*
 * Sends gameplay analytics through FlurryAndroid. Start opens a session with the API key read from
 * Setting and begins a timed TotalPlayTime event. Pausing or quitting ends that event and the
 * session, and resuming starts a new timed event. Game code calls the static hooks to log mode
 * choices, matches, purchases, training, level-ups and league results, mostly with the player
 * level attached. Most hooks return early until Awake has set the instance. Purchase events arrive
 * through PurchaseManager.sPurchaseSuccessful, subscribed in Awake and removed in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FlurryHelper : MonoBehaviour 
{
	/// <summary>
	/// OnSelectMode logs mode.ToString() as the event name, so MODE_GOLD is sent as "MODE_GOLD";
	/// renaming a member changes the reported event.
	/// </summary>
	public enum eGameMode
	{
		MODE_ARCADE = 0,
		MODE_SILVER = 1,
		MODE_GOLD = 2,
		MODE_SKILL_SHOP = 3,
		MODE_COSTUME_SHOP = 4,
		MODE_ZOMBIE = 5,
		MODE_REGISTER = 6,
		MODE_TRAINING = 7,
	}

	static protected FlurryHelper _instance;
	public static FlurryHelper instance{ get { return _instance; } }
	/// <summary>
	/// The timed event is started and ended by this name, so both calls must use this same string.
	/// </summary>
	protected readonly string eventTotalPlayTime = "TotalPlayTime";

	void Start ()
	{
		string apiKey = Setting.instance.GetStringValue("/setting/flurry/api_key");
		startSession(apiKey);

		logEvent(eventTotalPlayTime, true);
	}

	void Awake()
	{
		// Set in Awake, before any Start runs, so other scripts' Start calls to the static hooks
		// already see an instance.
		_instance = this;
		PurchaseManager.sPurchaseSuccessful += OnInAppPurchase;
	}

	void OnDisable()
	{
		PurchaseManager.sPurchaseSuccessful -= OnInAppPurchase;
	}

	public void OnApplicationPause(bool pause) 
	{
		// On pause the running timed event and the session are closed; on resume only the timed
		// event is logged again.
		if ( pause ) 
		{
			endTimedEvent(eventTotalPlayTime);
			endSession();
		}
		else 
		{
			logEvent(eventTotalPlayTime, true);
		}
	}

	public void OnApplicationQuit()
	{
		endTimedEvent(eventTotalPlayTime);
		endSession();
	}

	public static void OnSelectMode(eGameMode mode)
	{
		if (null == instance )	return;
		logEvent(mode.ToString(), false);
	}

	public static void OnArcadeFirstMatch(string opponentName)
	{
		if (null == instance )	return;

		// For example, opponent "kid" gives the event "Arcade_KID".
		string eventName = string.Format("Arcade_{0}", opponentName.ToUpper());

		Dictionary<string, string> eventParam = new Dictionary<string, string>();
		eventParam.Add("Level", SaveData.GetLevel().ToString());
		eventParam.Add("Achievement", GameManager.instance.achievementManager.numTotalCompletes.ToString());
		logEventWithParameters(eventName, eventParam, false);

	}

	public static void OnArcadeLose(string opponentName)
	{
		if (null == instance )	return;
		
		Dictionary<string, string> eventParam = new Dictionary<string, string>();
		eventParam.Add("Opponent", opponentName);
		logEventWithParameters("Arcade_Lose", eventParam, false);
	}

	public static void OnBuySkill(SkillAttribute skill, int level)
	{
		if (null == instance )	return;

		Dictionary<string, string> eventParam = new Dictionary<string, string>();
		
		eventParam.Add("Skill", skill.name);
		logEventWithParameters("Skill", eventParam, false);	//(디버깅용) skill

		// Every purchase logs the generic Skill event; only a level of 1 or lower continues on to
		// the per-skill event.
		if( 1 < level )
		{
			return;
		}

		// For example, "Power Punch" becomes the event name "POWER_PUNCH".
		string eventName = skill.name.ToUpper().Replace(" ", "_");
		
		// The same dictionary is cleared and reused, so the per-skill event carries only UserLevel
		// and Arcade.
		eventParam.Clear();
		eventParam.Add("UserLevel", SaveData.GetLevel().ToString());
		eventParam.Add("Arcade", SaveData.GetUnlockedBoxerCount().ToString());
		
		logEventWithParameters(eventName, eventParam, false);
	}

	public static void OnBuyItem(string name, bool first)
	{
		if (null == instance )	return;	

		Dictionary<string, string> eventParam = new Dictionary<string, string>();

		// 디버깅용
		eventParam.Add("Name", name);
		logEventWithParameters("Item", eventParam, false);


		eventParam.Clear();
		eventParam.Add("Level", SaveData.GetLevel().ToString());
		// For example, "Iron Glove" becomes "ITEM_IRON_GLOVE", logged with only the Level
		// parameter.
		string eventName = string.Format("ITEM_{0}", name.ToUpper().Replace(" ", "_") );
		logEventWithParameters(eventName, eventParam, false);

	}

	public static void OnLeagueUnlocked(string leagueName)
	{
		if (null == instance)	return;

		Dictionary<string, string> eventParam = new Dictionary<string, string>();
		eventParam.Add("Level", SaveData.GetLevel().ToString());
		string eventName = string.Format("{0}_open", leagueName );
		logEventWithParameters(eventName, eventParam, false);
	}

	public static void OnLeagueEnd(string leagueName, int ranking )
	{

		Dictionary<string, string> eventParam = new Dictionary<string, string>();


		string eventName = string.Format("{0}_Finish", leagueName);
		eventParam.Add("Ranking", ranking.ToString());
		logEventWithParameters(eventName, eventParam, false);

		//(1등한 경우) 최초 1회만
		string key = string.Format ("Flurry/LeagueChampion/{0}", leagueName);
		// Only a ranking of 1 or lower, with no saved count yet, goes on to log "{league}_win1".
		if(ranking  > 1 || SaveData.GetEventCount (key) > 0)return;

		eventName = string.Format("{0}_win1", leagueName);
		eventParam.Clear ();
		eventParam.Add("Level", SaveData.GetLevel().ToString());
		logEventWithParameters(eventName, eventParam, false);

		
		//(최초 1등한 것임을 메모하여 다음번엔 이벤트 전송하지 않도록 한다)
		SaveData.SetEventCount(key, 1);
	}
		

	public static void OnLevelUp()
	{
		if (null == instance )	return;

		int level = SaveData.GetLevel();

		Dictionary<string, string> eventParam = new Dictionary<string, string>();
		eventParam.Add("Level", level.ToString());		
		logEventWithParameters("Level", eventParam, false);


		// Levels above 30 log only the generic Level event.
		if(level > 30) return;//30회 이상 이벤트는 큰 의미가 없으므로 전송하지 않는다

		// Training + Skill + Equipment
		string eventName = string.Format("Level_{0}", level.ToString("00") );
		StatUpgradeInfo itemUpgrade = new StatUpgradeInfo();
		// Equipment points come from applying the worn items' effects to a fresh StatUpgradeInfo
		// and summing its totals.
		ShopData.ApplyItemEffect(itemUpgrade, SaveData.GetWearingItems());
		int totalSkill = GameManager.instance.skillManager.totalLevel;
		int totalTraining = SaveData.GetUpgrade().GetTotalPoint();
		int totalEquipment = itemUpgrade.GetTotalPoint();
		eventParam.Clear();
		eventParam.Add("Training", totalTraining.ToString());
		eventParam.Add("Skill", totalSkill.ToString());
		eventParam.Add("Equipment", totalEquipment.ToString());
		


		logEventWithParameters(eventName, eventParam, false);

	}
	
	public static void OnTraining(string name)
	{
		if (null == instance )	return;

		Dictionary<string, string> eventParam = new Dictionary<string, string>();
		eventParam.Add("Name", name);
		
		logEventWithParameters("Train", eventParam, false);
		
	}

	public void OnInAppPurchase(PurchaseItemData item)
	{
		Dictionary<string, string> eventParam = new Dictionary<string, string>();
		eventParam.Add("Level", SaveData.GetLevel().ToString());

		// The event name is the purchased item's identifier.
		logEventWithParameters(item.identifier, eventParam, false);
	}

#region api
	/// <summary>
	/// Each method in this region passes straight through to the matching FlurryAndroid call.
	/// </summary>
	public static void startSession(string apiKey)
	{
		FlurryAndroid.onStartSession(apiKey);
	}

	public static void endSession()
	{
		FlurryAndroid.onEndSession();
	}
	
	public static void logEvent(string eventName, bool isTimed)
	{
		FlurryAndroid.logEvent(eventName, isTimed);
	}
	
	public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		FlurryAndroid.logEvent(eventName, parameters, isTimed);
	}
	
	public static void endTimedEvent (string eventName)
	{
		FlurryAndroid.endTimedEvent(eventName);
	}
	
	public static void endTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		FlurryAndroid.endTimedEvent(eventName);
	}
	
#endregion	
}
