/*
 * Stores and reads the game's persistent player state through PlayerPrefsX string keys, with a few
 * flags in Unity's PlayerPrefs. The state covers currency, level, items, skills, leagues,
 * missions, records, gifts and review prompts. Most members are paired getters and setters over
 * one key each, and each getter supplies a default for a missing key. Coin and cash balances are
 * also cached in static fields that start at -1, meaning "not loaded yet". Match statistics are
 * kept as int arrays whose slots follow eMatchResultSave. CheckUnique wipes every PlayerPrefsX
 * value when the stored device id no longer matches the current device.
 */
using System;
using System.Collections.Generic;
using Maldives.Security;
using UnityEngine;

public class SaveData
{
	/// <summary>
	/// Compares the stored "DeviceID" with the id HSPHelper reports, ignoring case. On a match
	/// nothing changes; otherwise all PlayerPrefsX data is reset and the new id is written, so
	/// saved progress is tied to one device.
	/// </summary>
	public static void CheckUnique()
	{
		string savedDeviceId = PlayerPrefsX.GetString("DeviceID");
		if (savedDeviceId.Equals(HSPHelper.Instance.getDeviceId(), StringComparison.OrdinalIgnoreCase))
		{
			return;
		}
		// The reset has to come before the id is written; the other order would erase the new id
		// straight away.
		PlayerPrefsX.Reset();
		PlayerPrefsX.SetString("DeviceID", HSPHelper.Instance.getDeviceId());
	}

	/// <summary>
	/// Routes to the cash balance (GetCoco) when coco is true and to the coin balance (GetCoin)
	/// otherwise; the same flag convention is used by RemoveMoney, AddMoney and SetMoney.
	/// </summary>
	public static int GetMoney(bool coco)
	{
		int result = 0;
		if (coco)
		{
			result = SaveData.GetCoco();
		}
		else
		{
			result = SaveData.GetCoin();
		}
		return result;
	}

	/// <summary>
	/// Subtracts from the current balance and writes it back through the setter, which clamps to
	/// 0..maxMoney. For example, removing 100 from 30 coins gives -70, which is stored as 0.
	/// </summary>
	public static void RemoveMoney(bool coco, int money)
	{
		if (coco)
		{
			SaveData.SetCoco(SaveData.GetCoco() - money);
		}
		else
		{
			SaveData.SetCoin(SaveData.GetCoin() - money);
		}
	}

	/// <summary>
	/// Unlike RemoveMoney and SetMoney, adding money does not write here; it is handed to
	/// HSPHelper.
	/// </summary>
	public static void AddMoney(bool coco, int money)
	{
		HSPHelper.Instance.AddMoney(coco, money);
	}

	public static void SetMoney(bool coco, int money)
	{
		if (coco)
		{
			SaveData.SetCoco(money);
		}
		else
		{
			SaveData.SetCoin(money);
		}
	}

	/// <summary>
	/// A negative sCurGold means the balance has not been loaded yet, so the first call reads
	/// "GameMoney" (default 0) and later calls use the cached value.
	/// </summary>
	public static int GetCoin()
	{
		if (SaveData.sCurGold < 0)
		{
			SaveData.sCurGold = PlayerPrefsX.GetInt("GameMoney", 0);
		}
		// The result is never below zero, even when the cached value is negative.
		return Mathf.Max(SaveData.sCurGold, 0);
	}

	/// <summary>
	/// Clamps to 0..maxMoney and then updates both the cache and the stored key, so GetCoin and
	/// storage stay in step.
	/// </summary>
	public static void SetCoin(int money)
	{
		SaveData.sCurGold = Mathf.Clamp(money, 0, SaveData.maxMoney);
		PlayerPrefsX.SetInt("GameMoney", SaveData.sCurGold);
	}

	/// <summary>
	/// Lazily loads the cash balance from "Cash" into sCurCash on first use, the same way GetCoin
	/// loads coins.
	/// </summary>
	public static int GetCoco()
	{
		if (SaveData.sCurCash < 0)
		{
			SaveData.sCurCash = PlayerPrefsX.GetInt("Cash", 0);
		}
		return Mathf.Max(SaveData.sCurCash, 0);
	}

	public static void SetCoco(int cash)
	{
		// Cash is clamped to the same 0..maxMoney range as coins before it is cached and stored.
		SaveData.sCurCash = Mathf.Clamp(cash, 0, SaveData.maxMoney);
		PlayerPrefsX.SetInt("Cash", SaveData.sCurCash);
	}

	public static void SetModeUnlocked(string modeName, bool unlocked)
	{
		string key = string.Format("UnlockedModes/{0}", modeName);
		PlayerPrefsX.SetBool(key, unlocked);
	}

	public static bool GetModeUnlocked(string modeName)
	{
		string key = string.Format("UnlockedModes/{0}", modeName);
		return PlayerPrefsX.GetBool(key, false);
	}

	/// <summary>
	/// A stored "PaidApp" value wins; until PurchasedApp writes one, the build's BuildParam.paid
	/// value decides, with non-zero meaning paid.
	/// </summary>
	public static bool IsPaidApp()
	{
		int paid = BuildParam.paid;
		return PlayerPrefsX.GetInt("PaidApp", paid) != 0;
	}

	public static bool IsShowTutorial()
	{
		return PlayerPrefsX.GetBool("ShowTutorial", true);
	}

	public static void SetShowTutorial(bool show)
	{
		PlayerPrefsX.SetBool("ShowTutorial", show);
	}

	/// <summary>
	/// Writes 1 for purchased and 0 otherwise, which overrides the build default read by IsPaidApp.
	/// </summary>
	public static void PurchasedApp(bool purchased)
	{
		PlayerPrefsX.SetInt("PaidApp", (!purchased) ? 0 : 1);
	}

	public static bool GetUnlockBoxerLimit()
	{
		return PlayerPrefsX.GetBool("UnlockBoxerLimit", false);
	}

	public static void SetUnlockBoxerLimit(bool enable)
	{
		PlayerPrefsX.SetBool("UnlockBoxerLimit", enable);
	}

	public static bool DidRewardUnlockBoxerAll()
	{
		return PlayerPrefsX.GetBool("UnlockBoxerAll", false);
	}

	public static void SetRewardUnlockBoxerAll(bool reward)
	{
		PlayerPrefsX.SetBool("UnlockBoxerAll", reward);
	}

	public static bool GetInvertWeavingKey()
	{
		return PlayerPrefsX.GetBool("InvertWeavingKey", false);
	}

	public static void SetInvertWeavingKey(bool revert)
	{
		PlayerPrefsX.SetBool("InvertWeavingKey", revert);
	}

	/// <summary>
	/// Registration is judged only by whether a "Country" key exists, so any call to
	/// SetPlayerCountry marks the player as registered.
	/// </summary>
	public static bool IsPlayerRegistered()
	{
		return PlayerPrefsX.HasKey("Country");
	}

	/// <summary>
	/// These two use Unity's PlayerPrefs directly rather than PlayerPrefsX, so this flag lives
	/// apart from the other keys.
	/// </summary>
	public static bool IsGameCenterOn()
	{
		return PlayerPrefs.GetInt("GameCenter/Enable") != 0;
	}

	public static void EnableGameCenter(bool enable)
	{
		PlayerPrefs.SetInt("GameCenter/Enable", (!enable) ? 0 : 1);
	}

	public static void SetPlayerName(string name)
	{
		PlayerPrefsX.SetString("ID", name);
	}

	/// <summary>
	/// GetPlayerID and GetPlayerName read the same "ID" key; they differ only in fallback, an empty
	/// string here and "Unknown" in GetPlayerName.
	/// </summary>
	public static string GetPlayerID()
	{
		return PlayerPrefsX.GetString("ID", string.Empty);
	}

	public static string GetPlayerName()
	{
		return PlayerPrefsX.GetString("ID", "Unknown");
	}

	/// <summary>
	/// The fallback comes from the "/setting/game/country" setting, or "wd" when that setting is
	/// null or empty. It is used only when no country has been stored.
	/// </summary>
	public static string GetPlayerCountry()
	{
		string defaultCountry = Setting.instance.GetStringValue("/setting/game/country");
		if (defaultCountry == null || defaultCountry.Length == 0)
		{
			defaultCountry = "wd";
		}
		return PlayerPrefsX.GetString("Country", defaultCountry);
	}

	public static void SetPlayerCountry(string country)
	{
		PlayerPrefsX.SetString("Country", country);
	}

	public static bool IsShowNickNameInfo()
	{
		return PlayerPrefsX.GetBool("NickNameInfo", false);
	}

	public static void ShowOverNickNameInfo()
	{
		PlayerPrefsX.SetBool("NickNameInfo", true);
	}

	public static int GetExp()
	{
		return PlayerPrefsX.GetInt("Exp", 0);
	}

	/// <summary>
	/// Negative experience is stored as 0.
	/// </summary>
	public static void SetExp(int exp)
	{
		PlayerPrefsX.SetInt("Exp", Mathf.Max(0, exp));
	}

	/// <summary>
	/// Defaults to level 1 when nothing is stored, matching the lower bound SetLevel enforces.
	/// </summary>
	public static int GetLevel()
	{
		return PlayerPrefsX.GetInt("Level", 1);
	}

	public static void ReserveLevelUp(bool reserve)
	{
		PlayerPrefsX.SetBool("ReserveLevelup", reserve);
	}

	public static bool IsReserveLevelUp()
	{
		return PlayerPrefsX.GetBool("ReserveLevelup", false);
	}

	/// <summary>
	/// Clamps the level to 1..Constants.instance.maxLevel before storing it.
	/// </summary>
	public static void SetLevel(int level)
	{
		int maxLevel = Constants.instance.maxLevel;
		PlayerPrefsX.SetInt("Level", Mathf.Clamp(level, 1, maxLevel));
	}

	public static void SetWearedItemID(int wearPos, int itemID)
	{
		PlayerPrefsX.SetInt("WearedItem" + wearPos, itemID);
	}

	/// <summary>
	/// -1 marks an empty equip slot; it is both the default for a missing key and the value
	/// ResetPurchase writes.
	/// </summary>
	public static int GetWearedItemID(int wearPos)
	{
		return PlayerPrefsX.GetInt("WearedItem" + wearPos, -1);
	}

	/// <summary>
	/// Returns one entry per equip position from 0 to ShopItemInfo.EquipPosCount - 1, with -1 where
	/// nothing is worn.
	/// </summary>
	public static int[] GetWearingItems()
	{
		int equipPosCount = ShopItemInfo.EquipPosCount;
		int[] items = new int[equipPosCount];
		for (int i = 0; i < equipPosCount; i++)
		{
			items[i] = SaveData.GetWearedItemID(i);
		}
		return items;
	}

	/// <summary>
	/// Scans every equip position and returns true on the first slot holding itemID.
	/// </summary>
	public static bool IsWearedItem(int itemID)
	{
		int equipPosCount = ShopItemInfo.EquipPosCount;
		for (int i = 0; i < equipPosCount; i++)
		{
			if (SaveData.GetWearedItemID(i) == itemID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Buying stores 1 and un-buying deletes the key, so a missing key and false mean the same
	/// thing to IsItemPurchased.
	/// </summary>
	public static void SetItemPurchased(int itemID, bool bBuy)
	{
		string key = string.Format("ItemBuy{0}", itemID);
		if (bBuy)
		{
			PlayerPrefsX.SetInt(key, 1);
		}
		else
		{
			PlayerPrefsX.DeleteKey(key);
		}
	}

	public static bool IsItemPurchased(int itemID)
	{
		string key = string.Format("ItemBuy{0}", itemID);
		if (!PlayerPrefsX.HasKey(key))
		{
			return false;
		}
		return PlayerPrefsX.GetInt(key, 0) != 0;
	}

	/// <summary>
	/// A null or empty list deletes the key instead of storing an empty array.
	/// </summary>
	public static void SetNewItems(int[] items)
	{
		string key = "NewItems";
		if (items == null || items.Length == 0)
		{
			PlayerPrefsX.DeleteKey(key);
		}
		else
		{
			PlayerPrefsX.SetIntArray(key, items);
		}
	}

	/// <summary>
	/// Returns an empty array rather than null when nothing is stored, so callers can iterate
	/// without a null check.
	/// </summary>
	public static int[] GetNewItems()
	{
		string key = "NewItems";
		if (PlayerPrefsX.HasKey(key))
		{
			return PlayerPrefsX.GetIntArray(key);
		}
		return new int[0];
	}

	/// <summary>
	/// Mirrors SetNewItems for set items: null or empty deletes the key.
	/// </summary>
	public static void SetNewSetItems(int[] items)
	{
		string key = "NewSetItems";
		if (items == null || items.Length == 0)
		{
			PlayerPrefsX.DeleteKey(key);
		}
		else
		{
			PlayerPrefsX.SetIntArray(key, items);
		}
	}

	public static int[] GetNewSetItems()
	{
		string key = "NewSetItems";
		if (PlayerPrefsX.HasKey(key))
		{
			return PlayerPrefsX.GetIntArray(key);
		}
		return new int[0];
	}

	/// <summary>
	/// Deletes the purchase flags for item ids 0 through 998 and then clears every equip slot to
	/// -1. Ids outside that range keep their purchase flags.
	/// </summary>
	public static void ResetPurchase()
	{
		for (int i = 0; i < 999; i++)
		{
			PlayerPrefsX.DeleteKey("ItemBuy" + i);
		}
		int equipPosCount = ShopItemInfo.EquipPosCount;
		for (int j = 0; j < equipPosCount; j++)
		{
			SaveData.SetWearedItemID(j, -1);
		}
	}

	/// <summary>
	/// Returns 0 for a skill that has never been set, matching the way SetSkillLevel deletes the
	/// key for level 0.
	/// </summary>
	public static int GetSkillLevel(int id)
	{
		string key = string.Format("Skills/{0}", id);
		if (!PlayerPrefsX.HasKey(key))
		{
			return 0;
		}
		return PlayerPrefsX.GetInt(key, 0);
	}

	/// <summary>
	/// Level 0 is stored as an absent key, so saving 0 and never saving give the same result.
	/// </summary>
	public static void SetSkillLevel(int id, int level)
	{
		string key = string.Format("Skills/{0}", id);
		if (level == 0)
		{
			PlayerPrefsX.DeleteKey(key);
		}
		else
		{
			PlayerPrefsX.SetInt(key, level);
		}
	}

	/// <summary>
	/// Returns false when the key is missing and otherwise returns the stored flag.
	/// </summary>
	public static bool IsSkillNoticed(int id)
	{
		string key = string.Format("SkillNotice/{0}", id);
		if (!PlayerPrefsX.HasKey(key))
		{
			return false;
		}
		return PlayerPrefsX.GetBool(key, false);
	}

	public static void SetSkillNoticed(int id, bool noticed)
	{
		string key = string.Format("SkillNotice/{0}", id);
		PlayerPrefsX.SetBool(key, noticed);
	}

	/// <summary>
	/// Applies a backup made by BackupMegaPunchSkill and then deletes it, so a backup is restored
	/// at most once. Nothing happens when no backup exists.
	/// </summary>
	public static void RestoreMegaPunchSkill()
	{
		string key = "Skills/MegaPunch_BAK";
		if (!PlayerPrefsX.HasKey(key))
		{
			return;
		}
		SaveData.SetMegaPunchSkill(PlayerPrefsX.GetInt(key));
		PlayerPrefsX.DeleteKey(key);
	}

	/// <summary>
	/// Copies the current MegaPunch value, including -1 for none, into the backup key; a later
	/// backup overwrites an earlier one.
	/// </summary>
	public static void BackupMegaPunchSkill()
	{
		string key = "Skills/MegaPunch_BAK";
		PlayerPrefsX.SetInt(key, SaveData.GetMegaPunchSkill());
	}

	/// <summary>
	/// -1 means no MegaPunch skill is set, and it is returned when the key is missing.
	/// </summary>
	public static int GetMegaPunchSkill()
	{
		string key = "Skills/MegaPunch";
		if (!PlayerPrefsX.HasKey(key))
		{
			return -1;
		}
		return PlayerPrefsX.GetInt(key, -1);
	}

	/// <summary>
	/// Passing -1 deletes the key, so GetMegaPunchSkill reports -1 again.
	/// </summary>
	public static void SetMegaPunchSkill(int id)
	{
		string key = "Skills/MegaPunch";
		if (id == -1)
		{
			PlayerPrefsX.DeleteKey(key);
		}
		else
		{
			PlayerPrefsX.SetInt(key, id);
		}
	}

	public static bool IsFirstTimeBuyItem()
	{
		return PlayerPrefsX.GetBool("HaveDoneBuyItem", false);
	}

	public static void FirstTimeBuyItem(bool done)
	{
		PlayerPrefsX.SetBool("HaveDoneBuyItem", done);
	}

	public static void SetItemPurchaseCount(int count)
	{
		PlayerPrefsX.SetInt("ItemPurchaseCount", count);
	}

	public static void SetEventCount(string name, int count)
	{
		string key = string.Format("EventCount/{0}", name);
		PlayerPrefsX.SetInt(key, count);
	}

	/// <summary>
	/// Reads the current count (default 0), adds the amount and writes it back. A negative amount
	/// lowers the count, for example 5 plus -2 gives 3.
	/// </summary>
	public static void AddEventCount(string name, int add)
	{
		string key = string.Format("EventCount/{0}", name);
		int count = PlayerPrefsX.GetInt(key, 0) + add;
		PlayerPrefsX.SetInt(key, count);
	}

	public static int GetEventCount(string name)
	{
		string key = string.Format("EventCount/{0}", name);
		return PlayerPrefsX.GetInt(key, 0);
	}

	/// <summary>
	/// Setting stores true under "Notice/&lt;name&gt;". Clearing first hides the first
	/// ShowHideNewIcon in the scene whose _EventName matches, and then deletes the key.
	/// </summary>
	public static void SetNoticeNew(string name, bool set)
	{
		string key = string.Format("Notice/{0}", name);
		if (set)
		{
			PlayerPrefsX.SetBool(key, set);
		}
		else
		{
			// Only objects found by FindObjectsOfType are affected; the loop stops after the first
			// match.
			ShowHideNewIcon[] icons = UnityEngine.Object.FindObjectsOfType(typeof(ShowHideNewIcon)) as ShowHideNewIcon[];
			foreach (ShowHideNewIcon showHideNewIcon in icons)
			{
				if (showHideNewIcon._EventName == name)
				{
					showHideNewIcon.Show(false);
					break;
				}
			}
			PlayerPrefsX.DeleteKey(key);
		}
	}

	public static bool GetNoticeNew(string name)
	{
		string key = string.Format("Notice/{0}", name);
		return PlayerPrefsX.GetBool(key);
	}

	public static int GetBoostCount(eBoosterType type)
	{
		return PlayerPrefsX.GetInt(string.Format("Boost/{0}", type.ToString()), 0);
	}

	/// <summary>
	/// Negative booster counts are stored as 0; the key uses the enum name, e.g.
	/// "Boost/&lt;type&gt;".
	/// </summary>
	public static void SetBoostCount(eBoosterType type, int count)
	{
		Debug.Log(type + " / " + count);
		PlayerPrefsX.SetInt(string.Format("Boost/{0}", type.ToString()), Mathf.Max(0, count));
	}

	/// <summary>
	/// Returns a new StatUpgradeInfo filled by Load from the "Level" section; the same pattern with
	/// other section names serves the "Player" upgrade and "FriendPower" data below.
	/// </summary>
	public static StatUpgradeInfo GetLevelStatus()
	{
		StatUpgradeInfo statUpgradeInfo = new StatUpgradeInfo();
		statUpgradeInfo.Load("Level");
		return statUpgradeInfo;
	}

	public static void SetLevelStatus(StatUpgradeInfo status)
	{
		status.Save("Level");
	}

	public static StatUpgradeInfo GetUpgrade()
	{
		StatUpgradeInfo statUpgradeInfo = new StatUpgradeInfo();
		statUpgradeInfo.Load("Player");
		return statUpgradeInfo;
	}

	public static StatUpgradeInfo GetFriendPower()
	{
		StatUpgradeInfo statUpgradeInfo = new StatUpgradeInfo();
		statUpgradeInfo.Load("FriendPower");
		return statUpgradeInfo;
	}

	public static void SetFriendPower(StatUpgradeInfo friendPower)
	{
		friendPower.Save("FriendPower");
	}

	public static void SetUpgrade(StatUpgradeInfo upgrade)
	{
		upgrade.Save("Player");
	}

	/// <summary>
	/// Saving a freshly constructed StatUpgradeInfo over "Player" replaces the stored upgrade with
	/// the values a new instance starts with.
	/// </summary>
	public static void ResetUpgrade()
	{
		new StatUpgradeInfo().Save("Player");
	}

	/// <summary>
	/// Defaults to 100 when no condition has been stored.
	/// </summary>
	public static int GetCondition()
	{
		return PlayerPrefsX.GetInt("Condition", 100);
	}

	public static void SetCondition(int condition)
	{
		PlayerPrefsX.SetInt("Condition", condition);
	}

	public static string GetPlayerLeague()
	{
		return PlayerPrefsX.GetString("League", "kr");
	}

	public static void SetPlayerLeague(string league)
	{
		PlayerPrefsX.SetString("League", league);
	}

	/// <summary>
	/// Keeps the league's best money: the value is written only when it is strictly greater than
	/// the stored best, which defaults to 0.
	/// </summary>
	public static void SetLeagueBestMoney(string name, int money)
	{
		int leagueBestMoney = SaveData.GetLeagueBestMoney(name);
		if (money > leagueBestMoney)
		{
			PlayerPrefsX.SetInt("WorldSeries/BestMoney/" + name, money);
		}
	}

	public static int GetLeagueBestMoney(string name)
	{
		return PlayerPrefsX.GetInt("WorldSeries/BestMoney/" + name, 0);
	}

	public static void SetLeagueLosingStreaks(int count)
	{
		PlayerPrefsX.SetInt("WorldSeries/LosingStreaks", count);
	}

	public static int GetLeagueLosingStreaks()
	{
		return PlayerPrefsX.GetInt("WorldSeries/LosingStreaks", 0);
	}

	/// <summary>
	/// The match leave count is kept as the "LeaveMatch" event counter, so it shares storage with
	/// SetEventCount and AddEventCount under that name.
	/// </summary>
	public static int GetMatchLeaveCount()
	{
		return SaveData.GetEventCount("LeaveMatch");
	}

	public static void SetMatchLeaveCount(int count)
	{
		SaveData.SetEventCount("LeaveMatch", count);
	}

	/// <summary>
	/// An empty name deletes the key; a null name would throw on .Length.
	/// </summary>
	public static void SetNewestLeague(string name)
	{
		string key = "NewestLeague";
		if (name.Length == 0)
		{
			PlayerPrefsX.DeleteKey(key);
		}
		else
		{
			PlayerPrefsX.SetString(key, name);
		}
	}

	public static string GetNewestLeague()
	{
		string key = "NewestLeague";
		return PlayerPrefsX.GetString(key);
	}

	/// <summary>
	/// Null or empty names are ignored. The newest-league marker is updated whenever the league was
	/// not already stored as unlocked, and this happens after the flag itself is written.
	/// </summary>
	public static void SetLeagueUnlocked(string name, bool unlocked)
	{
		if (name == null || name.Length == 0)
		{
			return;
		}
		string key = "UnlockedLeague/" + name;
		bool setNewest = true;
		// setNewest becomes false only when the key exists and already reads true, so unlocking a
		// league a second time leaves the newest marker alone.
		if (PlayerPrefsX.HasKey(key) && SaveData.GetLeagueUnlocked(name))
		{
			setNewest = false;
		}
		PlayerPrefsX.SetBool(key, unlocked);
		if (setNewest)
		{
			SaveData.SetNewestLeague(name);
		}
	}

	public static bool GetLeagueUnlocked(string name)
	{
		string key = "UnlockedLeague/" + name;
		return PlayerPrefsX.GetBool(key, false);
	}

	/// <summary>
	/// The stored level never goes down: the larger of the new and saved values is written, so
	/// saving 2 over a stored 5 keeps 5.
	/// </summary>
	public static void SetLeagueLevel(string name, int level)
	{
		string key = "LeagueLevel/" + name;
		int savedLevel = PlayerPrefsX.GetInt(key);
		PlayerPrefsX.SetInt(key, Mathf.Max(level, savedLevel));
	}

	public static int GetLeagueLevel(string name)
	{
		string key = "LeagueLevel/" + name;
		return PlayerPrefsX.GetInt(key, 0);
	}

	/// <summary>
	/// Unlocking stores 1 under "UnlockedBoxer/&lt;name&gt;" and adds one to the "NumUnlockedBoxer"
	/// total. Relocking deletes the key and subtracts one. The total is read, changed by one and
	/// written back on every call.
	/// </summary>
	public static void SetBoxerUnlocked(string name, bool unlocked)
	{
		string key = "UnlockedBoxer/" + name;
		if (unlocked)
		{
			PlayerPrefsX.SetInt(key, 1);
			key = "NumUnlockedBoxer";
			PlayerPrefsX.SetInt(key, SaveData.GetUnlockedBoxerCount() + 1);
		}
		else
		{
			PlayerPrefsX.DeleteKey(key);
			key = "NumUnlockedBoxer";
			PlayerPrefsX.SetInt(key, SaveData.GetUnlockedBoxerCount() - 1);
		}
	}

	/// <summary>
	/// Only a stored value of exactly 1 counts as unlocked.
	/// </summary>
	public static bool GetBoxerUnlocked(string name)
	{
		string key = "UnlockedBoxer/" + name;
		return PlayerPrefsX.GetInt(key, 0) == 1;
	}

	public static int GetUnlockedBoxerCount()
	{
		string key = "NumUnlockedBoxer";
		return PlayerPrefsX.GetInt(key, 0);
	}

	public static void SetLastSelectedBoxer(string name)
	{
		string key = "Exhibition/LastBoxer";
		PlayerPrefsX.SetString(key, name);
	}

	public static string GetLastSelectedBoxer()
	{
		string key = "Exhibition/LastBoxer";
		return PlayerPrefsX.GetString(key, string.Empty);
	}

	public static void SetCurrentMission(string name)
	{
		string key = "Mission/Current";
		PlayerPrefsX.SetString(key, name);
	}

	public static string GetCurrentMission()
	{
		string key = "Mission/Current";
		return PlayerPrefsX.GetString(key, string.Empty);
	}

	public static void SetMatchCountNoMission(int count)
	{
		PlayerPrefsX.SetInt("Mission/NoMission", count);
	}

	public static int GetMatchCountNoMission()
	{
		return PlayerPrefsX.GetInt("Mission/NoMission", 0);
	}

	/// <summary>
	/// The record holds two counters: slot 0 counts completions and slot 1 counts every call. For
	/// example, [3, 5] followed by a failed attempt becomes [3, 6].
	/// </summary>
	public static void SetMissionComplete(string name, bool complete)
	{
		string key = string.Format("Mission/Record/{0}", name);
		int[] missionRecord = SaveData.GetMissionRecord(name);
		if (complete)
		{
			missionRecord[0]++;
		}
		missionRecord[1]++;
		PlayerPrefsX.SetIntArray(key, missionRecord);
	}

	/// <summary>
	/// Reads "Mission/Record/&lt;name&gt;" with the arguments 0 and 2; SetMissionComplete relies on
	/// the result having at least two entries.
	/// </summary>
	public static int[] GetMissionRecord(string name)
	{
		string key = string.Format("Mission/Record/{0}", name);
		return PlayerPrefsX.GetIntArray(key, 0, 2);
	}

	public static void SetLastMissionComplete(bool complete)
	{
		PlayerPrefsX.SetBool("Mission/Last/Complete", complete);
	}

	public static bool GetLastMissionComplete()
	{
		return PlayerPrefsX.GetBool("Mission/Last/Complete", false);
	}

	/// <summary>
	/// Completion is stored as true, and clearing deletes the key, so GetAchievementComplete falls
	/// back to false.
	/// </summary>
	public static void SetAchievementComplete(string name, bool complete)
	{
		string key = string.Format("Achievements/Clear/{0}", name);
		if (complete)
		{
			PlayerPrefsX.SetBool(key, complete);
		}
		else
		{
			PlayerPrefsX.DeleteKey(key);
		}
	}

	public static bool GetAchievementComplete(string name)
	{
		string key = string.Format("Achievements/Clear/{0}", name);
		return PlayerPrefsX.GetBool(key, false);
	}

	public static void SetAchievementCount(string name, int count)
	{
		string key = string.Format("Achievements/Count/{0}", name);
		PlayerPrefsX.SetInt(key, count);
	}

	public static int GetAchievementCount(string name)
	{
		string key = string.Format("Achievements/Count/{0}", name);
		return PlayerPrefsX.GetInt(key);
	}

	/// <summary>
	/// The two-part overload builds "Records/&lt;mode&gt;/&lt;type&gt;", while the overloads below
	/// build "Records/&lt;type&gt;". The int and float variants of the one-part form share the same
	/// key format.
	/// </summary>
	public static void SetRecord(string mode, string type, int record)
	{
		string key = string.Format("Records/{0}/{1}", mode, type);
		PlayerPrefsX.SetInt(key, record);
	}

	public static int GetRecord(string mode, string type)
	{
		string key = string.Format("Records/{0}/{1}", mode, type);
		return PlayerPrefsX.GetInt(key, 0);
	}

	public static void SetRecord(string type, int record)
	{
		string key = string.Format("Records/{0}", type);
		PlayerPrefsX.SetInt(key, record);
	}

	public static void SetRecord(string type, float record)
	{
		string key = string.Format("Records/{0}", type);
		PlayerPrefsX.SetFloat(key, record);
	}

	public static float GetFloatRecord(string type)
	{
		string key = string.Format("Records/{0}", type);
		return PlayerPrefsX.GetFloat(key, 0f);
	}

	public static int GetRecord(string type)
	{
		string key = string.Format("Records/{0}", type);
		return PlayerPrefsX.GetInt(key, 0);
	}

	/// <summary>
	/// Int array records reuse the "Records/&lt;type&gt;" prefix; match results, win rounds and
	/// league rankings are all stored through this method.
	/// </summary>
	public static void SetRecord(string type, int[] records)
	{
		string key = string.Format("Records/{0}", type);
		PlayerPrefsX.SetIntArray(key, records);
	}

	public static int[] GetRecordArray(string type)
	{
		string key = string.Format("Records/{0}", type);
		return PlayerPrefsX.GetIntArray(key);
	}

	/// <summary>
	/// A negative cache value means the score has not been loaded yet, so the first call reads
	/// "Records/Graves/BestScore" (default 0) and caches it.
	/// </summary>
	public static int GetGravesBestScore()
	{
		if (SaveData.sZombieBestScore < 0)
		{
			SaveData.sZombieBestScore = SaveData.GetRecord("Graves", "BestScore");
		}
		return SaveData.sZombieBestScore;
	}

	public static int GetGravesBestDownCount()
	{
		return SaveData.GetRecord("Graves", "BestDownCount");
	}

	/// <summary>
	/// Keeps the higher down count; an equal value is written again, and a lower one is ignored.
	/// </summary>
	public static void SetGravesBestDownCount(int downCount)
	{
		int gravesBestDownCount = SaveData.GetGravesBestDownCount();
		if (downCount < gravesBestDownCount)
		{
			return;
		}
		SaveData.SetRecord("Graves", "BestDownCount", downCount);
	}

	/// <summary>
	/// Writes unconditionally with no comparison, updating the cache first so GetGravesBestScore
	/// returns the new value without a reload.
	/// </summary>
	public static void SetGravesBestScore(int score)
	{
		SaveData.sZombieBestScore = score;
		SaveData.SetRecord("Graves", "BestScore", SaveData.sZombieBestScore);
	}

	/// <summary>
	/// Win and lose totals against one opponent are stored under "Records/Arcade/Win/&lt;name&gt;"
	/// and "Records/Arcade/Lose/&lt;name&gt;".
	/// </summary>
	public static void SetMatchRecord(string enemyName, int win, int lose)
	{
		SaveData.SetRecord("Arcade", string.Format("Win/{0}", enemyName), win);
		SaveData.SetRecord("Arcade", string.Format("Lose/{0}", enemyName), lose);
	}

	public static void GetMatchRecord(string enemyName, out int win, out int lose)
	{
		win = SaveData.GetRecord("Arcade", string.Format("Win/{0}", enemyName));
		lose = SaveData.GetRecord("Arcade", string.Format("Lose/{0}", enemyName));
	}

	/// <summary>
	/// Only a combo strictly greater than the stored maximum (default 0) is saved.
	/// </summary>
	public static void SetMaxComboHit(int combo)
	{
		int maxComboHit = SaveData.GetMaxComboHit();
		if (combo > maxComboHit)
		{
			SaveData.SetRecord("MaxComboHit", combo);
		}
	}

	public static int GetMaxComboHit()
	{
		return SaveData.GetRecord("MaxComboHit");
	}

	/// <summary>
	/// Builds the same "Hit/&lt;type&gt;" key format as SetSuccessPercent; this method stores an
	/// int and that one stores a float.
	/// </summary>
	public static void SetHitCount(string type, int count)
	{
		string recordType = string.Format("Hit/{0}", type);
		SaveData.SetRecord(recordType, count);
	}

	public static void SetSuccessPercent(string type, float percent)
	{
		string recordType = string.Format("Hit/{0}", type);
		SaveData.SetRecord(recordType, percent);
	}

	public static float GetSuccessPercent(string type)
	{
		string recordType = string.Format("Hit/{0}", type);
		return SaveData.GetFloatRecord(recordType);
	}

	public static int GetHitCount(string type)
	{
		string recordType = string.Format("Hit/{0}", type);
		return SaveData.GetRecord(recordType);
	}

	public static int[] GetWinRound(string mode)
	{
		string type = string.Format("MatchResult/{0}/KoWinRound", mode);
		return SaveData.GetRecordArray(type);
	}

	public static void SetWinRound(string mode, int[] records)
	{
		string type = string.Format("MatchResult/{0}/KoWinRound", mode);
		SaveData.SetRecord(type, records);
	}

	/// <summary>
	/// Sums only the first four slots (KO and TKO wins and losses). The perfect slots are excluded
	/// because SaveMatchResult counts a perfect match in one of those four slots as well. For
	/// example, [2,1,3,0,1,0] gives 6.
	/// </summary>
	public static int GetMatchCount(string mode)
	{
		int[] matchResults = SaveData.GetMatchResults(mode);
		if (matchResults == null || matchResults.Length == 0)
		{
			return 0;
		}
		int count = 0;
		int slotCount = Mathf.Min(4, matchResults.Length);
		for (int i = 0; i < slotCount; i++)
		{
			count += matchResults[i];
		}
		return count;
	}

	public static int GetArcadeMatchCount(string opponentName)
	{
		string key = string.Format("Arcade/MatchCount/{0}", opponentName);
		return PlayerPrefsX.GetInt(key);
	}

	public static void SetArcadeMatchCount(string opponentName, int count)
	{
		string key = string.Format("Arcade/MatchCount/{0}", opponentName);
		PlayerPrefsX.SetInt(key, count);
	}

	/// <summary>
	/// -1 means no grade is recorded, and it is returned when the key is missing.
	/// </summary>
	public static int GetArcadeCompleteGrade(string opponentName)
	{
		string key = string.Format("Arcade/Complete/{0}", opponentName);
		return PlayerPrefsX.GetInt(key, -1);
	}

	/// <summary>
	/// Any negative grade deletes the key, so GetArcadeCompleteGrade returns -1 again.
	/// </summary>
	public static void SetArcadeCompleteGrade(string opponentName, int grade)
	{
		string key = string.Format("Arcade/Complete/{0}", opponentName);
		if (0 > grade)
		{
			PlayerPrefsX.DeleteKey(key);
		}
		else
		{
			PlayerPrefsX.SetInt(key, grade);
		}
	}

	/// <summary>
	/// With no record, float.MaxValue is returned, so the first real time always counts as faster.
	/// </summary>
	public static float GetFastestKO()
	{
		string key = "Records/FastestKO";
		return PlayerPrefsX.GetFloat(key, float.MaxValue);
	}

	protected static void SetFastestKO(float time)
	{
		string key = "Records/FastestKO";
		PlayerPrefsX.SetFloat(key, time);
	}

	public static float GetFastestKO(string name)
	{
		string key = string.Format("Records/FastestKO/{0}", name);
		return PlayerPrefsX.GetFloat(key, float.MaxValue);
	}

	/// <summary>
	/// Updates the overall record and the per-opponent record independently. For example, with an
	/// overall best of 30 and no record for this opponent, a time of 45 leaves the overall best at
	/// 30 and stores 45 for the opponent.
	/// </summary>
	public static void SetFastestKO(string name, float time)
	{
		float fastestKO = SaveData.GetFastestKO();
		float opponentFastestKO = SaveData.GetFastestKO(name);
		if (time < fastestKO)
		{
			SaveData.SetFastestKO(time);
		}
		if (time < opponentFastestKO)
		{
			string key = string.Format("Records/FastestKO/{0}", name);
			PlayerPrefsX.SetFloat(key, time);
		}
	}

	/// <summary>
	/// Adds one match to the mode's result counters and one to its win-round counter. A missing
	/// array is created with MATCH_RESULT_SAVE_COUNT slots for results and 3 slots for rounds.
	/// </summary>
	public static void SaveMatchResult(string mode, bool win, bool ko, bool perfect, int round)
	{
		int[] matchResults = SaveData.GetMatchResults(mode);
		if (matchResults == null || matchResults.Length == 0)
		{
			matchResults = new int[(int)SaveData.eMatchResultSave.MATCH_RESULT_SAVE_COUNT];
		}
		// KO matches use slot 0 for a win and 1 for a loss; other matches use 2 and 3. A perfect
		// match also increments slot 4 or 5, so a perfect KO win increments slots 0 and 4.
		int slot = 0;
		if (ko)
		{
			slot = ((!win) ? 1 : 0);
		}
		else
		{
			slot = ((!win) ? 3 : 2);
		}
		matchResults[slot]++;
		if (perfect)
		{
			slot = ((!win) ? 5 : 4);
			matchResults[slot]++;
		}
		SaveData.SetMatchResults(mode, matchResults);
		int[] winRound = SaveData.GetWinRound(mode);
		if (winRound == null || winRound.Length == 0)
		{
			winRound = new int[3];
		}
		// round indexes the round array directly; with a freshly created array only 0 to 2 are
		// valid.
		winRound[round]++;
		SaveData.SetWinRound(mode, winRound);
	}

	public static int[] GetMatchResults(string mode)
	{
		string type = string.Format("MatchResult/{0}", mode);
		return SaveData.GetRecordArray(type);
	}

	public static void SetMatchResults(string mode, int[] records)
	{
		string type = string.Format("MatchResult/{0}", mode);
		SaveData.SetRecord(type, records);
	}

	/// <summary>
	/// Returns 0 when no array is stored or the array is too short for the requested slot.
	/// </summary>
	public static int GetMatchResult(string mode, SaveData.eMatchResultSave type)
	{
		int[] matchResults = SaveData.GetMatchResults(mode);
		int index = (int)type;
		if (matchResults != null && matchResults.Length > index)
		{
			return matchResults[index];
		}
		return 0;
	}

	public static int GetKoCount(string mode)
	{
		return SaveData.GetMatchResult(mode, SaveData.eMatchResultSave.KO_WIN);
	}

	public static int GetTkoCount(string mode)
	{
		return SaveData.GetMatchResult(mode, SaveData.eMatchResultSave.TKO_WIN);
	}

	/// <summary>
	/// Losses combine the KO_LOSE and TKO_LOSE slots.
	/// </summary>
	public static int GetLoseCount(string mode)
	{
		int count = 0;
		count += SaveData.GetMatchResult(mode, SaveData.eMatchResultSave.KO_LOSE);
		return count + SaveData.GetMatchResult(mode, SaveData.eMatchResultSave.TKO_LOSE);
	}

	public static int GetPerfectCount(string mode)
	{
		return SaveData.GetMatchResult(mode, SaveData.eMatchResultSave.PERFECT_WIN);
	}

	public static int[] GetLeagueResult(string league)
	{
		string type = string.Format("LeagueRanking/{0}", league);
		return SaveData.GetRecordArray(type);
	}

	public static void SetLeagueResult(string league, int[] records)
	{
		string type = string.Format("LeagueRanking/{0}", league);
		SaveData.SetRecord(type, records);
	}

	/// <summary>
	/// Increments a four-slot ranking histogram; the ranking is clamped to 0..3, so ranking 7
	/// counts in slot 3 and -1 counts in slot 0.
	/// </summary>
	public static void SaveLeagueResult(string league, int ranking)
	{
		int[] leagueResult = SaveData.GetLeagueResult(league);
		if (leagueResult == null || leagueResult.Length == 0)
		{
			leagueResult = new int[4];
		}
		int slot = Mathf.Clamp(ranking, 0, 3);
		leagueResult[slot]++;
		SaveData.SetLeagueResult(league, leagueResult);
	}

	public static void SetCureCount(int count)
	{
		SaveData.SetRecord("Cure", count);
	}

	public static int GetCureCount()
	{
		return SaveData.GetRecord("Cure");
	}

	public static void SetRegisterBoxerCount(int count)
	{
		SaveData.SetRecord("RegisterBoxer", count);
	}

	public static int GetRegisterBoxerCount()
	{
		return SaveData.GetRecord("RegisterBoxer");
	}

	public static int GetReviewShowCount()
	{
		return PlayerPrefsX.GetInt("Review/Showed", 0);
	}

	public static void SetReviewShowCount(int count)
	{
		PlayerPrefsX.SetInt("Review/Showed", count);
	}

	public static int GetReviewPeriod()
	{
		return PlayerPrefsX.GetInt("Review/Period", 0);
	}

	public static void SetReviewPeriod(int period)
	{
		PlayerPrefsX.SetInt("Review/Period", Mathf.Max(0, period));
	}

	/// <summary>
	/// Review prompting counts as done once the show count reaches Constants.reviewCount, which
	/// OnReviewDone sets directly.
	/// </summary>
	public static bool IsReviewDone()
	{
		return SaveData.GetReviewShowCount() >= Constants.reviewCount;
	}

	/// <summary>
	/// Acts as a countdown that also writes on every call. A stored 0 returns true and restarts at
	/// reviewPeriod - 1; any other value is decremented and returns false. If reviewPeriod were 5,
	/// the 1st, 6th and 11th calls would return true.
	/// </summary>
	public static bool IsReviewTime()
	{
		if (SaveData.IsReviewDone())
		{
			return false;
		}
		int reviewPeriod = SaveData.GetReviewPeriod();
		if (reviewPeriod == 0)
		{
			SaveData.SetReviewPeriod(Constants.reviewPeriod - 1);
			return true;
		}
		SaveData.SetReviewPeriod(reviewPeriod - 1);
		return false;
	}

	public static void OnReviewDone()
	{
		SaveData.SetReviewShowCount(Constants.reviewCount);
	}

	public static void OnReviewShowed()
	{
		SaveData.SetReviewShowCount(SaveData.GetReviewShowCount() + 1);
	}

	/// <summary>
	/// Gifts form a first-in, first-out queue held in two parallel arrays, indexes and amounts;
	/// appending to both keeps entry i of each array together.
	/// </summary>
	public static void PushGiftItem(int itemIndex, int itemAmount)
	{
		List<int> indexes = new List<int>(PlayerPrefsX.GetIntArray("GiftItemIndexes", 0, 0));
		List<int> amounts = new List<int>(PlayerPrefsX.GetIntArray("GiftItemAmounts", 0, 0));
		indexes.Add(itemIndex);
		amounts.Add(itemAmount);
		PlayerPrefsX.SetIntArray("GiftItemIndexes", indexes.ToArray());
		PlayerPrefsX.SetIntArray("GiftItemAmounts", amounts.ToArray());
	}

	/// <summary>
	/// Takes the oldest gift from the front of both arrays and writes the shortened arrays back. An
	/// empty queue yields -1 for both outputs and leaves storage unchanged.
	/// </summary>
	public static void PopGiftItem(ref int itemIndex, ref int itemAmount)
	{
		List<int> indexes = new List<int>(PlayerPrefsX.GetIntArray("GiftItemIndexes", 0, 0));
		List<int> amounts = new List<int>(PlayerPrefsX.GetIntArray("GiftItemAmounts", 0, 0));
		if (indexes.Count < 1)
		{
			itemIndex = -1;
			itemAmount = -1;
			return;
		}
		itemIndex = indexes[0];
		itemAmount = amounts[0];
		indexes.RemoveAt(0);
		amounts.RemoveAt(0);
		PlayerPrefsX.SetIntArray("GiftItemIndexes", indexes.ToArray());
		PlayerPrefsX.SetIntArray("GiftItemAmounts", amounts.ToArray());
	}

	public static int GetGiftItemCount()
	{
		List<int> indexes = new List<int>(PlayerPrefsX.GetIntArray("GiftItemIndexes", 0, 0));
		List<int> amounts = new List<int>(PlayerPrefsX.GetIntArray("GiftItemAmounts", 0, 0));
		// When the two arrays have drifted to different lengths the whole queue is cleared and
		// nothing is left to count.
		if (indexes.Count != amounts.Count)
		{
			PlayerPrefsX.SetIntArray("GiftItemIndexes", new int[0]);
			PlayerPrefsX.SetIntArray("GiftItemAmounts", new int[0]);
			return 0;
		}
		return indexes.Count;
	}

	public static void SaveCurrentFriendPower()
	{
		PlayerPrefsX.SetInt("FriendPower/CurrentFriendPower", (int)GameManager.instance.player.FriendShipPowerCount);
	}

	/// <summary>
	/// Reads the value written by SaveCurrentFriendPower, or 0 when none is stored.
	/// </summary>
	public static ev_int GetSavedFriendPower()
	{
		ev_int @int = PlayerPrefsX.GetInt("FriendPower/CurrentFriendPower", 0);
		return @int;
	}

	/// <summary>
	/// Stores the ticks of 23:59:59 today in local time for this member, which blocks sending to
	/// them again until that moment passes.
	/// </summary>
	public static void SaveSendMember(long memberNo)
	{
		DateTime now = DateTime.Now;
		DateTime dateTime = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59);
		Debug.Log("SAVE : " + dateTime);
		PlayerPrefsX.SetLong("FriendPower/" + memberNo.ToString(), dateTime.Ticks);
	}

	/// <summary>
	/// Non-positive member numbers are never available. A member with no stored time reads 0 ticks,
	/// which is the earliest DateTime, so they are available.
	/// </summary>
	public static bool GetSendAvailable(long memberNo)
	{
		if (memberNo <= 0L)
		{
			return false;
		}
		long @long = PlayerPrefsX.GetLong("FriendPower/" + memberNo.ToString(), 0L);
		DateTime d = new DateTime(@long);
		return d < DateTime.Now;
	}

	/// <summary>
	/// Only ranks 1 to 3 are counted. The rank is cast to PubMode.eMedalType, and the medal's name
	/// forms the key, such as "ZombieAward/&lt;medal&gt;".
	/// </summary>
	public static void SaveZombieAward(int rank)
	{
		if (rank <= 0 || rank > 3)
		{
			return;
		}
		PubMode.eMedalType medal = (PubMode.eMedalType)rank;
		string key = string.Format("ZombieAward/{0}", medal.ToString());
		int count = PlayerPrefsX.GetInt(key, 0);
		PlayerPrefsX.SetInt(key, ++count);
		Debug.Log(medal + " : " + PlayerPrefsX.GetInt(key, 0));
	}

	public static int GetZombieAward(PubMode.eMedalType medal)
	{
		string key = string.Format("ZombieAward/{0}", medal.ToString());
		return PlayerPrefsX.GetInt(key, 0);
	}

	public static void SaveZombieResetTime(DateTime t)
	{
		string key = "ZombieAward/ResetTime";
		PlayerPrefsX.SetLong(key, t.Ticks);
	}

	/// <summary>
	/// Returns a DateTime of 0 ticks, the earliest DateTime, when no reset time has been saved.
	/// </summary>
	public static DateTime GetZombieResetTime()
	{
		string key = "ZombieAward/ResetTime";
		return new DateTime(PlayerPrefsX.GetLong(key, 0L));
	}

	public static void SaveInviteFriend(string mid)
	{
		string prefix = "InviteFriend/";
		PlayerPrefsX.SetBool(prefix + mid, true);
	}

	public static bool GetInvitedFriend(string mid)
	{
		string prefix = "InviteFriend/";
		return PlayerPrefsX.GetBool(prefix + mid, false);
	}

	/// <summary>
	/// Builds "InitialPay/cash" for cash and "InitialPay/money" for coins; GetInitialPay uses these
	/// keys.
	/// </summary>
	public static string Path_InitialPay(bool isCoco)
	{
		string prefix = "InitialPay/";
		string currency = string.Empty;
		if (isCoco)
		{
			currency = "cash";
		}
		else
		{
			currency = "money";
		}
		return prefix + currency;
	}

	/// <summary>
	/// Acts as a one-shot grant. The first call returns the stored value or, when none exists, the
	/// configured starting amount from settings. It then writes 0, so every later call returns 0.
	/// </summary>
	public static int GetInitialPay(bool isCoco)
	{
		int pay = 0;
		if (isCoco)
		{
			pay = Setting.instance.GetIntValue("/setting/game/cash");
		}
		else
		{
			pay = Setting.instance.GetIntValue("/setting/game/money");
		}
		pay = PlayerPrefsX.GetInt(SaveData.Path_InitialPay(isCoco), pay);
		PlayerPrefsX.SetInt(SaveData.Path_InitialPay(isCoco), 0);
		return pay;
	}

	/// <summary>
	/// Upper bound applied by SetCoin and SetCoco.
	/// </summary>
	public static int maxMoney
	{
		get
		{
			return 999999999;
		}
	}

	/// <summary>
	/// The coin balance cache. -1 means it has not been read from storage yet.
	/// </summary>
	protected static ev_int sCurGold = -1;

	protected static ev_int sCurCash = -1;

	protected static ev_int sCurFreeGold = -1;

	protected static ev_int sCurFreeCash = -1;

	/// <summary>
	/// The best-score cache used by GetGravesBestScore and SetGravesBestScore; -1 means it has not
	/// been loaded.
	/// </summary>
	protected static ev_int sZombieBestScore = -1;

	/// <summary>
	/// Slot layout of the "MatchResult/&lt;mode&gt;" array: wins sit at even positions and losses
	/// at the odd position after them. MATCH_RESULT_SAVE_COUNT (6) is the array length
	/// SaveMatchResult creates.
	/// </summary>
	public enum eMatchResultSave
	{
		KO_WIN,
		KO_LOSE,
		TKO_WIN,
		TKO_LOSE,
		PERFECT_WIN,
		PERFECT_LOSE,
		MATCH_RESULT_SAVE_COUNT
	}
}
