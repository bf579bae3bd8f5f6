using UnityEngine;

/// <summary>
/// One career match mission: what the player must do in the match, and the gold it pays when done.
/// </summary>
[System.Serializable]
public class MatchMissionInfo
{
	/// <summary>
	/// Every condition also needs the match to be won. The param is an attack category
	/// (0 jab, 1 hook, 2 uppercut) for COUNTER_FINISH and NO_ATTACK, and a round for KO_ROUND.
	/// </summary>
	public enum eCondition
	{
		PERFECT = 0,
		COUNTER_FINISH,
		NO_DOWN,
		NO_GROGGY,
		KO_ROUND,
		NO_ATTACK,
	}

	public string _name;
	public StringTable.StringId _NameID;
	public eCondition _Condition;
	public int _Param;
	public int _Reward;

	public string name { get { return _name; } }
	public StringTable.StringId nameID { get { return _NameID; } }
	public eCondition condition { get { return _Condition; } }
	public int param { get { return _Param; } }
	public int reward { get { return _Reward; } }
}
