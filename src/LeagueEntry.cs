/*
 * Holds one boxer's league record: name, prize money, KO, TKO and loss counts, ranking position,
 * and the points derived from them. Records are written and read through PlayerPrefsX under
 * per-slot keys. Load also rebuilds the points and pulls ranking points and country from the
 * association by name. OnGameOver updates the counts after a bout, and UpdateRanking records
 * whether the position rose, fell or held.
 */
using UnityEngine;

public class LeagueEntry {
	protected string		_Name;
	protected bool			_IsPlayer;
	protected int			_PrizeMoney;
	protected int			_KO;
	protected int			_TKO;
	protected int			_Lose;

	/// <summary>
	/// A smaller value is a higher place, so UpdateRanking marks a move from 5 to 3 as UP.
	/// </summary>
	protected int			_RankingIndex;
	protected int			_Points;
	protected int			_RankingPoints;
	
	protected string		_Country;
	
	protected RankingStatus	_RankingStatus = RankingStatus.STAY;

	public LeagueEntry(string name) {
		_Name = name; _PrizeMoney = 0; _TKO = 0; _Lose = 0; _KO = 0;
		_RankingStatus = RankingStatus.STAY;
	}
	
	protected static string keyEntry			= "WorldSeries/Entry";
	protected static string keyEntryName		= "Name";
	protected static string keyEntryMoney		= "Money";
	protected static string keyEntryLose		= "Lose";
	protected static string keyEntryKO			= "KO";
	protected static string keyEntryTKO			= "TKO";
	protected static string keyEntryRanking		= "Ranking";
	protected static string keyEntryRankingStatus= "RankingStatus";
	protected static string keyEntryRankingPoints= "RankingPoints";

	public string name {
		get {return _Name;}
		set {_Name = value;}
	}
	public string country {
		get {return _Country;}
		set {_Country = value;}
	}
	
	public int prizemoney {
		get {return _PrizeMoney;}
		set {_PrizeMoney = value;}
	}
	
	public int ko {
		get {return _KO;}
		set {_KO = value;}
	}
	
	public int tko {
		get {return _TKO;}
		set {_TKO = value;}
	}
	
	public int lose {
		get {return _Lose;}
		set {_Lose = value;}
	}
	
	public int points {
		get {return _Points;}
		set {_Points = value;}
	}
	
	public int rankingPoints {
		get {return _RankingPoints;}
		set {_RankingPoints = value;}
	}

	public int rankingIndex {
		get {return _RankingIndex;}
		set {_RankingIndex = value;}
	}
	
	public RankingStatus rankingStatus {
		get {return _RankingStatus;}
	}
	
	public bool isPlayer {
		get {return _IsPlayer;}
		set {_IsPlayer = value;}
	}
	
	public void Save(int index) {
		// Keys take the form WorldSeries/Entry{index}/Field, so slot 3 stores its KO count under
		// WorldSeries/Entry3/KO. Load must be given the same index.
		string keyHeader	= keyEntry + index.ToString() + "/";
		PlayerPrefsX.SetString(keyHeader + LeagueEntry.keyEntryName, name);
		PlayerPrefsX.SetInt(keyHeader + LeagueEntry.keyEntryMoney, prizemoney);
		PlayerPrefsX.SetInt(keyHeader + LeagueEntry.keyEntryRanking, rankingIndex);
		PlayerPrefsX.SetInt(keyHeader + LeagueEntry.keyEntryRankingStatus, (int)rankingStatus);
		PlayerPrefsX.SetInt(keyHeader + LeagueEntry.keyEntryKO, ko);
		PlayerPrefsX.SetInt(keyHeader + LeagueEntry.keyEntryTKO, tko);
		PlayerPrefsX.SetInt(keyHeader + LeagueEntry.keyEntryLose, lose);
	}
	
	public void Load(int index) {
		string keyHeader = keyEntry + index.ToString() + "/";
		_Name				= PlayerPrefsX.GetString(keyHeader + LeagueEntry.keyEntryName);
		_PrizeMoney			= PlayerPrefsX.GetInt(keyHeader + LeagueEntry.keyEntryMoney);
		_RankingIndex		= PlayerPrefsX.GetInt(keyHeader + LeagueEntry.keyEntryRanking);
		// The ranking status defaults to STAY when none was stored.
		_RankingStatus		= (RankingStatus)PlayerPrefsX.GetInt(keyHeader + LeagueEntry.keyEntryRankingStatus, (int)RankingStatus.STAY);
		_KO					= PlayerPrefsX.GetInt(keyHeader + LeagueEntry.keyEntryKO);
		_TKO				= PlayerPrefsX.GetInt(keyHeader + LeagueEntry.keyEntryTKO);
		_Lose				= PlayerPrefsX.GetInt(keyHeader + LeagueEntry.keyEntryLose);
		
		// Points are not stored; they are recomputed from the loaded counts.
		_Points				= GameEventHandler.CalcRankingPoints(_KO, _TKO, _Lose);
		
		// Ranking points and country come from the association's attribute for this name. With no
		// association or no matching attribute, they keep their previous values.
		if (null != GameManager.theAssociation) {
			EnemyAttribute attribute = GameManager.theAssociation.GetAttribute(name);
			if (null != attribute) {
				_RankingPoints	= attribute.rankingPoint;
				_Country		= attribute.country;
			}
		}
	}
	
	public void UpdatePoints() {
		points = GameEventHandler.CalcRankingPoints(ko, tko, lose);
	}
	
	/// <summary>
	/// Compares against the stored index before overwriting it, so setting rankingIndex directly
	/// leaves the status unchanged.
	/// </summary>
	public void UpdateRanking(int ranking) {
		if (_RankingIndex > ranking) {
			_RankingStatus = RankingStatus.UP;
		}
		else if (_RankingIndex < ranking) {
			_RankingStatus = RankingStatus.DOWN;
		}
		else {
			_RankingStatus = RankingStatus.STAY;
		}
		
		_RankingIndex = ranking;
	}
	
	/// <summary>
	/// A win adds a KO when isKO is set and a TKO otherwise, and isKO is ignored on a loss. Points
	/// are then recomputed from the new counts.
	/// </summary>
	public void OnGameOver(bool isWin, bool isKO) {
		if (isWin) {
			if (isKO) {
				ko++;
			}
			else {
				tko++;
			}
		}
		else {
			lose++;
		}
		
		points = GameEventHandler.CalcRankingPoints(ko, tko, lose);
	}
}
