/*
 * Serialized minimum and maximum pair, read through min and max.
 */
using UnityEngine;

[System.Serializable]
public class LeagueEntryPool {
	public int		_Min;
	public int		_Max;
	
	public int min {
		get {return _Min;}
	}
	
	public int max {
		get {return _Max;}
	}
}
