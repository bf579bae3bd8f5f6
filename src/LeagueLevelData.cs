/*
 * Serialized settings for one league level: fight money, cure fee, prize money and prize item ids,
 * plus the entry pool bounds and HP and attack power values.
 */
using UnityEngine;

[System.Serializable]
public class LeagueLevelData {
	public int		_FightMoney;
	public int		_CureFee;
	public int		_PrizeMoney;
	public int[]	_PrizeItems;

	public LeagueEntryPool		_EntryPool;
	public LeagueLevelHandler	_Handlers;
	
	public LeagueEntryPool pool {get {return _EntryPool;}}
	public LeagueLevelHandler handlers {get {return _Handlers;}}
	
	public int fightMoney {
		get {return _FightMoney;}
	}

	public int cureFee {
		get {return _CureFee;}
	}

	public int prizeMoney {
		get {return _PrizeMoney;}
	}

	public int[] prizeItems {
		get {return _PrizeItems;}
	}
}
