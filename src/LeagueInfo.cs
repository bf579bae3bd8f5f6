/*
 * Serialized description of one league: its id, a display name taken from the string table, the
 * boxer tied to unlocking it, per-level data, and turn and entry counts.
 */
using UnityEngine;

[System.Serializable]
public class LeagueInfo {
	public string		_Name;

	public string		_DisplayNameHelper;
	public StringTable.StringId	_DisplayNameID;
	protected string	_DisplayName;

	public string		_BoxerForUnlock;

	public LeagueLevelData[]	_Levels;
	
	public int			_NumTurn = 1;
	public int			_NumEntries = 8;
	
	public string name {
		get {return _Name;}
	}

	public string id {
		get {return _Name;}
	}
	
	/// <summary>
	/// Looked up on first read and then cached. A null lookup result is retried on the next read.
	/// </summary>
	public string displayName {
		get {
			if (null == _DisplayName) {
				_DisplayName = StringTable.instance.GetItem(_DisplayNameID);
			}
			return _DisplayName;
		}
	}
	
	public string boxerForUnlock {
		get {return _BoxerForUnlock;}
	}
	
	public int numTurn {
		get {return _NumTurn;}
	}
	
	public int numEntries {
		get {return _NumEntries;}
	}
	
	public void UpdateStringID() {
		if (StringTable.Parse(ref _DisplayNameID, _DisplayNameHelper)) {
			_DisplayNameHelper = string.Empty;
		}
	}
	
	/// <summary>
	/// Returns null when there are no levels or the level is at or past the end.
	/// </summary>
	public LeagueLevelData GetLevelData(int level) {
		if (null == _Levels || level >= _Levels.Length) {
			return null;
		}
		
		return _Levels[level];
	}
}
