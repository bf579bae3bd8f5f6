using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The running career league: one league of Constants at one level, its entries (entry 0 is the
/// player, the others drawn from the association's roster, as many as the level's entry pool
/// gives), the rounds, the championship and the award.
/// The player meets every other entry once per turn; the last round is the championship against
/// the best ranked other entry. In each regular round the other entries fight each other, the
/// one with more ranking points more likely to win. After the championship the league waits for
/// the award ceremony, which pays the prize and ends it.
/// Saved under "WorldSeries/" beside the entries, with the league id kept as the player league.
/// </summary>
public class LeagueManager
{
	/// <summary>
	/// The number of left matches the career leave warning names.
	/// </summary>
	public static int maxLeaveCount = 3;

	protected static string keyLevel		= "WorldSeries/Level";
	protected static string keyRound		= "WorldSeries/Round";
	protected static string keyNumEntries	= "WorldSeries/NumEntries";
	protected static string keyAwarding		= "WorldSeries/Awarding";

	protected string _leagueID = string.Empty;
	protected int _leagueLevel;
	protected LeagueInfo _leagueInfo;
	protected LeagueLevelData _levelData;
	protected List<LeagueEntry> _entries = new List<LeagueEntry>();
	protected int _curRound;
	protected bool _awarding;

	/// <summary>
	/// Levels count from 0, shown as the level names of the string table.
	/// </summary>
	public static string GetLeagueLevelString(int level)
	{
		return StringTable.instance.GetItem((StringTable.StringId)((int)StringTable.StringId.WorldSeries_LeagueLevel_01 + level));
	}

	/// <summary>
	/// Empty when Constants has no league at that index.
	/// </summary>
	public static string GetLeagueNameString(int index)
	{
		LeagueInfo info = Constants.GetLeagueInfo(index);
		return (null == info) ? string.Empty : info.displayName;
	}

	/// <summary>
	/// How many seasons of the league the player ended at that ranking (0 is first).
	/// </summary>
	public static int GetLeagueRankingCount(string leagueId, int ranking)
	{
		int[] results = SaveData.GetLeagueResult(leagueId);
		return (null != results && ranking < results.Length) ? results[ranking] : 0;
	}

	/// <summary>
	/// Empty when no league runs.
	/// </summary>
	public string leagueID { get { return _leagueID; } }
	public LeagueInfo leagueInfo { get { return _leagueInfo; } }
	public string leagueName { get { return (null == _leagueInfo) ? string.Empty : _leagueInfo.displayName; } }
	public int leagueLevel { get { return _leagueLevel; } }
	public LeagueLevelData levelData { get { return _levelData; } }
	public int curRound { get { return _curRound; } }
	public int numEntries { get { return _entries.Count; } }
	public bool isAwarding { get { return _awarding; } }

	/// <summary>
	/// Every other entry once per turn, then the championship.
	/// </summary>
	public int numRound
	{
		get { return (null == _leagueInfo) ? 0 : _leagueInfo.numTurn * (_entries.Count - 1) + 1; }
	}

	/// <summary>
	/// True when no league runs or its last round is played and the award is over.
	/// </summary>
	public bool finished
	{
		get { return string.Empty == _leagueID || (!_awarding && _curRound > numRound); }
	}

	public bool isChampionship
	{
		get { return !finished && !_awarding && _curRound == numRound; }
	}

	public bool isNeedCure
	{
		get { return SaveData.GetCondition() < Constants.instance.cureWarning; }
	}

	public int cureFee { get { return (null == _levelData) ? 0 : _levelData.cureFee; } }
	public int fightMoney { get { return (null == _levelData) ? 0 : _levelData.fightMoney; } }
	public int prizeMoney { get { return (null == _levelData) ? 0 : _levelData.prizeMoney; } }

	public int[] rewardItems
	{
		get { return (null == _levelData || null == _levelData.prizeItems) ? new int[0] : _levelData.prizeItems; }
	}

	/// <summary>
	/// The champion wins the level's prize items.
	/// </summary>
	public bool isWinningItems
	{
		get { return _awarding && 0 == player.rankingIndex; }
	}

	public LeagueEntry player
	{
		get { return GetEntryByIndex(0); }
	}

	/// <summary>
	/// The opponent of the current round; null when no match is left.
	/// </summary>
	public LeagueEntry enemy
	{
		get
		{
			if (finished || _awarding)
				return null;

			if (isChampionship)
			{
				// The best ranked entry other than the player.
				LeagueEntry best = null;
				for (int i = 1; i < _entries.Count; ++i)
				{
					if (null == best || _entries[i].rankingIndex < best.rankingIndex)
						best = _entries[i];
				}
				return best;
			}

			return _entries[1 + (_curRound - 1) % (_entries.Count - 1)];
		}
	}

	public LeagueEntry GetEntryByIndex(int index)
	{
		return (0 <= index && index < _entries.Count) ? _entries[index] : null;
	}

	public LeagueEntry GetEntryByName(string name)
	{
		foreach (LeagueEntry entry in _entries)
		{
			if (entry.name == name)
				return entry;
		}
		return null;
	}

	public LeagueEntry GetEntryByRanking(int ranking)
	{
		foreach (LeagueEntry entry in _entries)
		{
			if (entry.rankingIndex == ranking)
				return entry;
		}
		return null;
	}

	/// <summary>
	/// The fight money the player won in this league.
	/// </summary>
	public int GetTotalEarnedMoney()
	{
		return (null == player) ? 0 : player.prizemoney;
	}

	/// <summary>
	/// The prize the award pays: the level's prize money for the champion, nothing for the others.
	/// </summary>
	public int CalcPrizeMoney()
	{
		return isWinningItems ? prizeMoney : 0;
	}

	protected void Clear()
	{
		_leagueID = string.Empty;
		_leagueLevel = 0;
		_leagueInfo = null;
		_levelData = null;
		_entries.Clear();
		_curRound = 0;
		_awarding = false;
	}

	protected void SetLeague(LeagueInfo info, int level)
	{
		_leagueID = info.id;
		_leagueInfo = info;
		_leagueLevel = level;
		_levelData = info.GetLevelData(level);
	}

	public void Load()
	{
		Clear();

		LeagueInfo info = Constants.instance.GetLeagueInfo(SaveData.GetPlayerLeague());
		int count = PlayerPrefsX.GetInt(keyNumEntries, 0);
		if (null == info || count < 2)
			return;

		SetLeague(info, PlayerPrefsX.GetInt(keyLevel, 0));
		_curRound = PlayerPrefsX.GetInt(keyRound, 1);
		_awarding = PlayerPrefsX.GetBool(keyAwarding, false);

		for (int i = 0; i < count; ++i)
		{
			LeagueEntry entry = new LeagueEntry(string.Empty);
			entry.Load(i);
			_entries.Add(entry);
		}
		player.isPlayer = true;
		player.country = SaveData.GetPlayerCountry();
	}

	protected void Save()
	{
		SaveData.SetPlayerLeague(_leagueID);
		PlayerPrefsX.SetInt(keyLevel, _leagueLevel);
		PlayerPrefsX.SetInt(keyRound, _curRound);
		PlayerPrefsX.SetBool(keyAwarding, _awarding);
		PlayerPrefsX.SetInt(keyNumEntries, _entries.Count);
		for (int i = 0; i < _entries.Count; ++i)
			_entries[i].Save(i);
	}

	/// <summary>
	/// Starts a season of the league at the level: the player and boxers of the roster drawn at
	/// random (retired ones sit out).
	/// </summary>
	public void NewLeague(string id, int level)
	{
		Clear();

		LeagueInfo info = Constants.instance.GetLeagueInfo(id);
		if (null != info)
		{
			SetLeague(info, level);
			_curRound = 1;

			LeagueEntry me = new LeagueEntry(SaveData.GetPlayerName());
			me.isPlayer = true;
			me.country = SaveData.GetPlayerCountry();
			_entries.Add(me);

			foreach (BoxerData boxer in DrawEntrants())
			{
				LeagueEntry entry = new LeagueEntry(boxer.name);
				entry.country = boxer.attribute.country;
				entry.rankingPoints = boxer.attribute.rankingPoint;
				_entries.Add(entry);
			}

			List<LeagueEntry> sorted = new List<LeagueEntry>(_entries);
			sorted.Sort(new RankingComparer());
			for (int i = 0; i < sorted.Count; ++i)
				sorted[i].rankingIndex = i;
		}

		Save();
	}

	/// <summary>
	/// The level's entry pool gives the number of entries, the player included, up to the league's
	/// numEntries.
	/// </summary>
	protected List<BoxerData> DrawEntrants()
	{
		LeagueEntryPool pool = _levelData.pool;
		int count = Mathf.Min(CommonAction.RandomValue(pool.min, pool.max), _leagueInfo.numEntries) - 1;

		BoxerAssociation association = GameManager.theAssociation;
		List<BoxerData> candidates = new List<BoxerData>();
		for (int i = 0; i < association.boxerCount; ++i)
		{
			BoxerData boxer = association.GetBoxer(i);
			if (!boxer.custom && boxer.attribute.retired)
				continue;
			candidates.Add(boxer);
		}

		while (candidates.Count > count)
			candidates.RemoveAt(CommonAction.RandomValue(0, candidates.Count - 1));

		return candidates;
	}

	public void AbandonLeague()
	{
		Clear();
		Save();
	}

	public void SetCurrentRound(int round)
	{
		_curRound = round;
		Save();
	}

	/// <summary>
	/// Counts the player's match of the current round (a quit is a loss), fights the other bouts of
	/// a regular round, ranks the entries and moves to the next round; after the championship the
	/// season's result is recorded and the award waits.
	/// </summary>
	public void OnGameOver(bool win, bool isKO)
	{
		if (finished || _awarding)
			return;

		bool championship = isChampionship;
		LeagueEntry opponent = enemy;
		player.OnGameOver(win, isKO);
		opponent.OnGameOver(!win, isKO);
		(win ? player : opponent).prizemoney += fightMoney;

		if (!championship)
			SimulateBouts(opponent);

		UpdateRanking();

		++_curRound;
		if (_curRound > numRound)
			EndSeason();

		Save();
	}

	/// <summary>
	/// Pairs the entries outside the player's match, in an order turning with the round.
	/// </summary>
	protected void SimulateBouts(LeagueEntry opponent)
	{
		List<LeagueEntry> others = new List<LeagueEntry>();
		for (int i = 1; i < _entries.Count; ++i)
		{
			if (_entries[i] != opponent)
				others.Add(_entries[i]);
		}
		if (others.Count < 2)
			return;

		int shift = (_curRound - 1) % others.Count;
		others.AddRange(others.GetRange(0, shift));
		others.RemoveRange(0, shift);

		for (int i = 0; i + 1 < others.Count; i += 2)
			SimulateBout(others[i], others[i + 1]);
	}

	/// <summary>
	/// a wins with the chance of its share of the two ranking points (even when both have none);
	/// half of the wins are knockouts.
	/// </summary>
	protected void SimulateBout(LeagueEntry a, LeagueEntry b)
	{
		int total = a.rankingPoints + b.rankingPoints;
		bool aWins = (0 >= total) ? (0 == CommonAction.RandomValue(0, 1)) : (CommonAction.RandomValue(1, total) <= a.rankingPoints);
		LeagueEntry winner = aWins ? a : b;
		LeagueEntry loser = aWins ? b : a;

		if (0 == CommonAction.RandomValue(0, 1))
			winner.ko++;
		else
			winner.tko++;
		loser.lose++;
		winner.prizemoney += fightMoney;

		winner.UpdatePoints();
		loser.UpdatePoints();
	}

	protected void UpdateRanking()
	{
		List<LeagueEntry> sorted = new List<LeagueEntry>(_entries);
		sorted.Sort(new RankingComparer());
		for (int i = 0; i < sorted.Count; ++i)
			sorted[i].UpdateRanking(i);
	}

	/// <summary>
	/// Records the player's final ranking and best money; the champion opens the next level.
	/// </summary>
	protected void EndSeason()
	{
		_awarding = true;

		int ranking = player.rankingIndex;
		SaveData.SaveLeagueResult(_leagueID, ranking);
		SaveData.SetLeagueBestMoney(_leagueID, GetTotalEarnedMoney() + CalcPrizeMoney());
		if (0 == ranking && null != _leagueInfo.GetLevelData(_leagueLevel + 1))
			SaveData.SetLeagueLevel(_leagueID, _leagueLevel + 1);

		FlurryHelper.OnLeagueEnd(_leagueID, ranking + 1);
	}

	/// <summary>
	/// After the award ceremony: pays the prize money, gives the champion the prize items, and ends
	/// the league.
	/// </summary>
	public void OnAwardingEnd()
	{
		if (!_awarding)
			return;

		int prize = CalcPrizeMoney();
		if (0 < prize)
			SaveData.AddMoney(false, prize);

		if (isWinningItems)
		{
			foreach (int itemID in rewardItems)
				SaveData.SetItemPurchased(itemID, true);
		}

		Clear();
		Save();
	}
}
