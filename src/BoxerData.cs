using UnityEngine;

/// <summary>
/// One boxer of the association: a built-in boxer of Constants' enemy table, or a boxer the player
/// registered on top of a built-in one (custom), with its own name, shorts, face and stats.
/// </summary>
public class BoxerData
{
	protected string _name;
	protected bool _custom;
	protected bool _unlocked;
	protected bool _deleted;
	protected EnemyAttribute _attribute;
	protected int[] _items;
	protected string _faceFileName;
	protected StatUpgradeInfo _upgrades;

	/// <summary>
	/// A built-in boxer, unlocked from the start when its unlock condition names no opponent.
	/// </summary>
	public BoxerData(EnemyAttribute attribute)
	{
		_name = attribute.name;
		_attribute = attribute;
		_items = attribute.items;
		_faceFileName = string.Empty;
		_upgrades = attribute.commonStats.upgrades;
		_unlocked = string.IsNullOrEmpty(attribute.unlockCondition.defeat) || SaveData.GetBoxerUnlocked(_name);
	}

	/// <summary>
	/// A registered boxer: the base boxer's attribute (country, skills, AI) with its own look and
	/// stats. It is always unlocked.
	/// </summary>
	public BoxerData(string name, EnemyAttribute baseAttribute, int[] items, string faceFileName, StatUpgradeInfo upgrades)
	{
		_name = name;
		_custom = true;
		_unlocked = true;
		_attribute = baseAttribute;
		_items = items;
		_faceFileName = faceFileName;
		_upgrades = upgrades;
	}

	public string name { get { return _name; } }
	public bool custom { get { return _custom; } }
	public EnemyAttribute attribute { get { return _attribute; } }
	public int[] items { get { return _items; } }
	public string faceFileName { get { return _faceFileName; } }
	public StatUpgradeInfo upgrades { get { return _upgrades; } }
	public CommonStats commonStats { get { return _attribute.commonStats; } }
	public AttackAIStats aiStats { get { return _attribute.aiStats; } }

	public bool unlocked
	{
		get { return _unlocked; }
		set { _unlocked = value; }
	}

	/// <summary>
	/// A deleted custom boxer still named by a running league: out of the roster, kept for the
	/// league until the next one starts.
	/// </summary>
	public bool deleted
	{
		get { return _deleted; }
		set { _deleted = value; }
	}

	/// <summary>
	/// Beaten at least once in quick match.
	/// </summary>
	public bool cleared
	{
		get
		{
			int win, lose;
			SaveData.GetMatchRecord(_name, out win, out lose);
			return 0 < win;
		}
	}
}
