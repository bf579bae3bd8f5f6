using UnityEngine;

/// <summary>
/// The mission of the next career match. After each match a new one may be drawn from Constants'
/// missions: with the chance Constants gives after a completed mission, or after a failed or
/// missing one, raised by one step for every match in a row that had none. A mission is judged
/// at game over and, when done, pays its reward in gold.
/// </summary>
public class MatchMission
{
	protected MatchMissionInfo _currentMission;
	protected bool _complete;
	protected int _reward;

	/// <summary>
	/// Null when the match has no mission.
	/// </summary>
	public MatchMissionInfo currentMission { get { return _currentMission; } }

	/// <summary>
	/// Whether the mission of the last match was done; its reward is 0 otherwise.
	/// </summary>
	public bool complete { get { return _complete; } }
	public int reward { get { return _reward; } }

	public void Init()
	{
		_currentMission = null;
		_complete = false;
		_reward = 0;
	}

	public void Load()
	{
		_currentMission = Constants.instance.GetMissionInfo(SaveData.GetCurrentMission());
	}

	protected void SetMission(MatchMissionInfo mission)
	{
		_currentMission = mission;
		SaveData.SetCurrentMission((null == mission) ? string.Empty : mission._name);
	}

	/// <summary>
	/// A new league starts with a mission drawn for its first match.
	/// </summary>
	public void OnNewLeague()
	{
		SaveData.SetMatchCountNoMission(0);
		RandomSelect();
	}

	public void Reset()
	{
		Init();
		SetMission(null);
	}

	public void OnGameStart()
	{
		_complete = false;
		_reward = 0;
	}

	/// <summary>
	/// Judges the mission of the match just over, records it, and pays the reward when done.
	/// </summary>
	public void OnGameOver()
	{
		_complete = false;
		_reward = 0;
		if (null == _currentMission)
			return;

		_complete = Check(_currentMission);
		SaveData.SetMissionComplete(_currentMission._name, _complete);
		SaveData.SetLastMissionComplete(_complete);
		if (!_complete)
			return;

		_reward = _currentMission.reward;
		if (0 < _reward)
			SaveData.AddMoney(false, _reward);
	}

	protected bool Check(MatchMissionInfo mission)
	{
		GameManager manager = GameManager.instance;
		if (!manager.wonMatch)
			return false;

		MatchRecord record = manager.player.record;
		switch (mission.condition)
		{
		case MatchMissionInfo.eCondition.PERFECT:
			return manager.wonPerfect;
		case MatchMissionInfo.eCondition.COUNTER_FINISH:
			NewAttackResult finish = record.finish;
			return null != finish && finish.counter && mission.param == (int)finish.attack.category;
		case MatchMissionInfo.eCondition.NO_DOWN:
			return 0 == record.down;
		case MatchMissionInfo.eCondition.NO_GROGGY:
			return 0 == record.groggy;
		case MatchMissionInfo.eCondition.KO_ROUND:
			return manager.wonKO && manager.curRound <= mission.param;
		case MatchMissionInfo.eCondition.NO_ATTACK:
			return 0 == record.GetAttackCount(mission.param);
		}
		return false;
	}

	/// <summary>
	/// Draws the mission of the next match, or none.
	/// </summary>
	public void RandomSelect()
	{
		MatchMissionInfo[] missions = Constants.instance.missions;
		int chance = SaveData.GetLastMissionComplete() ? Constants.instance._MissionChanceSuccess : Constants.instance._MissionChanceFail;
		int noMission = SaveData.GetMatchCountNoMission();

		if (0 < missions.Length && CommonAction.RandomValue(1, 100) <= chance * (noMission + 1))
		{
			SetMission(missions[CommonAction.RandomValue(0, missions.Length - 1)]);
			SaveData.SetMatchCountNoMission(0);
		}
		else
		{
			SetMission(null);
			SaveData.SetMatchCountNoMission(noMission + 1);
		}
	}

	/// <summary>
	/// The mission sign text, empty without a mission. The text gets the mission name as {0} and
	/// the reward as {1}.
	/// </summary>
	public string GetCurrentMissionDesc()
	{
		if (null == _currentMission)
			return string.Empty;

		string missionName = string.Empty;
		if (StringTable.StringId.Null != _currentMission.nameID)
			missionName = StringTable.instance.GetItem(_currentMission.nameID);
		if (missionName.Length == 0)
			missionName = _currentMission.name;

		string format = StringTable.instance.GetItem(StringTable.StringId.WorldSeries_MissionDesc);
		return string.Format(format, missionName, _currentMission.reward);
	}
}
