using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// The quick-match roster: the built-in boxers of Constants' enemy table (hidden ones are known but
/// left out of the roster) followed by the boxers the player registered. It keeps their unlock and
/// clear state and is the source of their display names and attributes.
/// Registered boxers are saved under "CustomBoxer/": a count and the names by index, and per name
/// the base boxer, items, face file, deleted flag and stats.
/// </summary>
public class BoxerAssociation
{
	protected static string keyCustom		= "CustomBoxer";
	protected static string keyCount		= "Count";
	protected static string keyBase			= "Base";
	protected static string keyItems		= "Items";
	protected static string keyFace			= "Face";
	protected static string keyDeleted		= "Deleted";

	protected List<BoxerData> _boxers = new List<BoxerData>();
	protected List<BoxerData> _customs = new List<BoxerData>();
	protected Dictionary<string, BoxerData> _all = new Dictionary<string, BoxerData>();
	protected BoxerData _challenger;

	public int boxerCount { get { return _boxers.Count; } }
	public BoxerData challenger { get { return _challenger; } }
	public int registrationFee { get { return Constants.instance.registrationFee; } }

	public int customBoxerCount
	{
		get
		{
			int count = 0;
			foreach (BoxerData boxer in _boxers)
			{
				if (boxer.custom)
					++count;
			}
			return count;
		}
	}

	/// <summary>
	/// Built-in roster boxers beaten at least once.
	/// </summary>
	public int clearCount
	{
		get
		{
			int count = 0;
			foreach (BoxerData boxer in _boxers)
			{
				if (!boxer.custom && boxer.cleared)
					++count;
			}
			return count;
		}
	}

	public bool isClearAll
	{
		get { return clearCount == boxerCount - customBoxerCount; }
	}

	/// <summary>
	/// Rebuilds the roster from Constants and the saved registered boxers.
	/// </summary>
	public void Load()
	{
		_boxers.Clear();
		_customs.Clear();
		_all.Clear();

		foreach (EnemyAttribute attribute in Constants.instance._enemyAttributeTable)
		{
			BoxerData boxer = new BoxerData(attribute);
			_all[boxer.name] = boxer;
			if (!attribute.hide)
				_boxers.Add(boxer);
		}

		int count = PlayerPrefsX.GetInt(keyCustom + "/" + keyCount, 0);
		for (int i = 0; i < count; ++i)
		{
			BoxerData boxer = LoadCustomBoxer(PlayerPrefsX.GetString(keyCustom + "/" + i.ToString()));
			if (null == boxer)
				continue;

			_customs.Add(boxer);
			_all[boxer.name] = boxer;
			if (!boxer.deleted)
				_boxers.Add(boxer);
		}

		UpdateChallenger();
	}

	protected BoxerData LoadCustomBoxer(string name)
	{
		string key = GetCustomKey(name);
		BoxerData baseBoxer = GetBuiltInBoxer(PlayerPrefsX.GetString(key + keyBase, string.Empty));
		if (null == baseBoxer)
			return null;

		StatUpgradeInfo upgrades = new StatUpgradeInfo();
		upgrades.Load(GetCustomRoot(name));

		BoxerData boxer = new BoxerData(name, baseBoxer.attribute, PlayerPrefsX.GetIntArray(key + keyItems),
			PlayerPrefsX.GetString(key + keyFace, string.Empty), upgrades);
		boxer.deleted = PlayerPrefsX.GetBool(key + keyDeleted, false);
		return boxer;
	}

	protected static string GetCustomRoot(string name)
	{
		return keyCustom + "/" + name;
	}

	protected static string GetCustomKey(string name)
	{
		return GetCustomRoot(name) + "/";
	}

	protected BoxerData GetBuiltInBoxer(string name)
	{
		BoxerData boxer = GetBoxer(name);
		return (null != boxer && !boxer.custom) ? boxer : null;
	}

	/// <summary>
	/// Any boxer known by that name, hidden and deleted ones still in a league included; null if
	/// none.
	/// </summary>
	public BoxerData GetBoxer(string name)
	{
		BoxerData boxer = null;
		if (null != name)
			_all.TryGetValue(name, out boxer);
		return boxer;
	}

	/// <summary>
	/// The boxer at that roster index, or null past the roster.
	/// </summary>
	public BoxerData GetBoxer(int index)
	{
		return (0 <= index && index < _boxers.Count) ? _boxers[index] : null;
	}

	public string GetBoxerName(int index)
	{
		return _boxers[index].name;
	}

	/// <summary>
	/// The roster index of the boxer, or -1 when it is not in the roster.
	/// </summary>
	public int GetRankingIndex(string name)
	{
		BoxerData boxer = GetBoxer(name);
		return (null == boxer) ? -1 : _boxers.IndexOf(boxer);
	}

	public bool IsExist(string name)
	{
		return null != GetBoxer(name);
	}

	/// <summary>
	/// A new boxer's name must differ, ignoring case, from every boxer known.
	/// </summary>
	public bool IsAvailableName(string name)
	{
		foreach (string known in _all.Keys)
		{
			if (known.Equals(name, System.StringComparison.OrdinalIgnoreCase))
				return false;
		}
		return true;
	}

	public EnemyAttribute GetAttribute(string name)
	{
		BoxerData boxer = GetBoxer(name);
		return (null == boxer) ? null : boxer.attribute;
	}

	/// <summary>
	/// A registered boxer shows its own name; a built-in one its name from the string table, or
	/// the raw name when the table has none.
	/// </summary>
	public string GetDisplayName(BoxerData boxer)
	{
		if (boxer.custom)
			return boxer.name;

		string displayName = StringTable.instance.GetItem(Athlete.EnemyNameToStringId(boxer.name));
		return (string.IsNullOrEmpty(displayName) || StringTable.errorString == displayName) ? boxer.name : displayName;
	}

	public string GetDisplayName(string name)
	{
		BoxerData boxer = GetBoxer(name);
		return (null == boxer) ? name : GetDisplayName(boxer);
	}

	/// <summary>
	/// Unlocks every locked built-in boxer whose condition the defeat of defeatedName meets, and
	/// returns how many were unlocked.
	/// </summary>
	public int UnlockBoxer(string defeatedName)
	{
		int count = 0;
		foreach (BoxerData boxer in _boxers)
		{
			if (boxer.custom || boxer.unlocked)
				continue;
			if (!boxer.attribute.unlockCondition.Check(defeatedName))
				continue;

			boxer.unlocked = true;
			SaveData.SetBoxerUnlocked(boxer.name, true);
			++count;
		}

		UpdateChallenger();
		return count;
	}

	/// <summary>
	/// Counts the quick-match win or loss against the boxer.
	/// </summary>
	public void OnGameOver(bool win, string enemyName)
	{
		int winCount, loseCount;
		SaveData.GetMatchRecord(enemyName, out winCount, out loseCount);
		if (win)
			++winCount;
		else
			++loseCount;
		SaveData.SetMatchRecord(enemyName, winCount, loseCount);

		UpdateChallenger();
	}

	/// <summary>
	/// The default opponent is the first unlocked built-in boxer not beaten yet; once all are
	/// beaten it is the first of the roster.
	/// </summary>
	public void UpdateChallenger()
	{
		_challenger = (0 < _boxers.Count) ? _boxers[0] : null;
		foreach (BoxerData boxer in _boxers)
		{
			if (!boxer.custom && boxer.unlocked && !boxer.cleared)
			{
				_challenger = boxer;
				break;
			}
		}
	}

	/// <summary>
	/// Registers a boxer on top of the built-in boxer randomName, wearing shortsItem (-1 keeps the
	/// base boxer's) with the face just taken and the given stats. The fee is paid in cash first;
	/// a free registration adds the boxer at once.
	/// </summary>
	public void Register(string name, string randomName, int shortsItem, StatUpgradeInfo upgrades)
	{
		int fee = registrationFee;
		if (0 == fee)
		{
			AddCustomBoxer(name, randomName, shortsItem, upgrades);
			return;
		}

		HSPHelper.Instance.RemoveMoney(true, fee, eItemCode.CHALLENGER, delegate(long totalCoinBalance, HSPResult result)
		{
			if (HSPHelper.isAvailableResult(result))
			{
				SaveData.SetMoney(true, (int)totalCoinBalance);
				AddCustomBoxer(name, randomName, shortsItem, upgrades);
			}
			else
			{
				GameManager.instance.PurchaseErrorHandler(result.GetCode());
			}
		});
	}

	protected void AddCustomBoxer(string name, string randomName, int shortsItem, StatUpgradeInfo upgrades)
	{
		BoxerData baseBoxer = GetBuiltInBoxer(randomName);
		int[] items = WearShorts(baseBoxer.items, shortsItem);

		// The face photo is copied out of the one cache file, which the next photo overwrites.
		string face = string.Empty;
		if (File.Exists(TextureUtil.tempCacheFilePath))
		{
			face = Path.Combine(Path.GetDirectoryName(TextureUtil.tempCacheFilePath), "customface_" + name + ".png");
			File.Copy(TextureUtil.tempCacheFilePath, face, true);
			ResourceManager.UnloadTexture(face);
		}

		string key = GetCustomKey(name);
		PlayerPrefsX.SetString(key + keyBase, randomName);
		PlayerPrefsX.SetIntArray(key + keyItems, items);
		PlayerPrefsX.SetString(key + keyFace, face);
		upgrades.Save(GetCustomRoot(name));

		BoxerData boxer = new BoxerData(name, baseBoxer.attribute, items, face, upgrades);
		_customs.Add(boxer);
		_all[name] = boxer;
		_boxers.Add(boxer);
		SaveCustomNames();

		SaveData.SetRegisterBoxerCount(SaveData.GetRegisterBoxerCount() + 1);
		// The fee is a purchase, and the registration count is one of the achievements.
		GameManager.instance.achievementManager.OnBuyItem();
		GUIEventHandler.instance.OnRegisterBoxerSuccess();
	}

	/// <summary>
	/// The base boxer's items with its shorts replaced by shortsItem.
	/// </summary>
	protected static int[] WearShorts(int[] items, int shortsItem)
	{
		List<int> list = new List<int>(items);
		if (-1 == shortsItem)
			return list.ToArray();

		list.RemoveAll(id =>
		{
			ShopItemInfo item = ShopData.instance.GetItemInfo(id);
			return null != item && ShopItemInfo.ItemType.PANTS == item.itemType;
		});
		list.Add(shortsItem);
		return list.ToArray();
	}

	protected void SaveCustomNames()
	{
		PlayerPrefsX.SetInt(keyCustom + "/" + keyCount, _customs.Count);
		for (int i = 0; i < _customs.Count; ++i)
			PlayerPrefsX.SetString(keyCustom + "/" + i.ToString(), _customs[i].name);
	}

	/// <summary>
	/// Takes a registered boxer out of the roster. With delOnPeer its data goes at once; otherwise a
	/// running league still names it, so it is kept, marked deleted, until the next league starts.
	/// </summary>
	public void Delete(string name, bool delOnPeer)
	{
		BoxerData boxer = GetBoxer(name);
		if (null == boxer || !boxer.custom)
			return;

		_boxers.Remove(boxer);
		if (delOnPeer)
		{
			RemoveCustomBoxer(boxer);
		}
		else
		{
			boxer.deleted = true;
			PlayerPrefsX.SetBool(GetCustomKey(name) + keyDeleted, true);
		}

		UpdateChallenger();
	}

	/// <summary>
	/// Drops the data of the boxers deleted while a league named them.
	/// </summary>
	public void ClearDeletedCustomBoxers()
	{
		foreach (BoxerData boxer in _customs.ToArray())
		{
			if (boxer.deleted)
				RemoveCustomBoxer(boxer);
		}
	}

	protected void RemoveCustomBoxer(BoxerData boxer)
	{
		string key = GetCustomKey(boxer.name);
		PlayerPrefsX.DeleteKey(key + keyBase);
		PlayerPrefsX.DeleteKey(key + keyItems);
		PlayerPrefsX.DeleteKey(key + keyFace);
		PlayerPrefsX.DeleteKey(key + keyDeleted);
		StatUpgradeInfo.Delete(GetCustomRoot(boxer.name));
		if (!string.IsNullOrEmpty(boxer.faceFileName) && File.Exists(boxer.faceFileName))
			File.Delete(boxer.faceFileName);

		_customs.Remove(boxer);
		_all.Remove(boxer.name);
		PlayerPrefsX.DeleteKey(keyCustom + "/" + _customs.Count.ToString());
		SaveCustomNames();
	}
}
