using UnityEngine;

/// <summary>
/// One achievement: what is counted (type and param), the count that completes it, and its reward.
/// cur is the progress AchievementManager last counted.
/// </summary>
[System.Serializable]
public class AchievementData
{
	/// <summary>
	/// The value is also the reward icon's animation index.
	/// </summary>
	public enum eRewardType
	{
		Gold = 0,
		Cash,
		Item,
	}

	public string _name;
	public StringTable.StringId _NameID;
	public StringTable.StringId _DescID;
	public eAchievementType _Type;
	/// <summary>
	/// A mode name for the match counts (empty counts career and quick match), an attack category
	/// for HitCount ("JAB"), a league id for the league counts, a boxer name for Defeat and
	/// CompleteGrade.
	/// </summary>
	public string _Param;
	/// <summary>
	/// The items to own for PurchaseItems.
	/// </summary>
	public int[] _Items;
	public int _Count = 1;
	public eRewardType _RewardType;
	/// <summary>
	/// Gold or cash amount, or the item id for an item reward.
	/// </summary>
	public int _Reward;

	protected int _cur;

	public string key { get { return _name; } }
	public eAchievementType type { get { return _Type; } }
	public string param { get { return _Param; } }
	public int[] items { get { return _Items; } }
	public int count { get { return _Count; } }
	public int reward { get { return _Reward; } }
	public eRewardType rewardType { get { return _RewardType; } }

	public int cur
	{
		get { return _cur; }
		set { _cur = value; }
	}

	/// <summary>
	/// The table text of the name id, or the key when no id is set.
	/// </summary>
	public string name
	{
		get { return (StringTable.StringId.Null == _NameID) ? _name : StringTable.instance.GetItem(_NameID); }
	}

	/// <summary>
	/// The description text gets the count as {0}.
	/// </summary>
	public string desc
	{
		get { return (StringTable.StringId.Null == _DescID) ? string.Empty : string.Format(StringTable.instance.GetItem(_DescID), _Count); }
	}

	public string rewardText
	{
		get
		{
			if (eRewardType.Item != _RewardType)
				return _Reward.ToString();

			ShopItemInfo item = ShopData.instance.GetItemInfo(_Reward);
			return (null == item) ? string.Empty : item.displayName;
		}
	}
}
