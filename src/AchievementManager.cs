using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counts the achievements of Constants from the saved records after a match, a cure and a
/// purchase. Each newly completed one pays its reward and waits in a queue for its popup.
/// Progress and completion are saved per achievement.
/// </summary>
public class AchievementManager
{
	/// <summary>
	/// The match counts with no mode given add these modes up.
	/// </summary>
	protected static string[] countedModes = new string[] { GameModeID.CAREER.ToString(), GameModeID.QUICK_MATCH.ToString() };

	protected Queue<AchievementData> _completes = new Queue<AchievementData>();
	protected int _numTotalCompletes;

	/// <summary>
	/// Completed achievements not shown yet.
	/// </summary>
	public int numCompletes { get { return _completes.Count; } }
	public int numTotalCompletes { get { return _numTotalCompletes; } }

	/// <summary>
	/// Reads the saved progress; nothing is queued.
	/// </summary>
	public void Start()
	{
		_numTotalCompletes = 0;
		foreach (AchievementData data in Constants.instance.achievements)
		{
			data.cur = SaveData.GetAchievementCount(data.key);
			if (SaveData.GetAchievementComplete(data.key))
				++_numTotalCompletes;
		}
	}

	public AchievementData DequeueComplete()
	{
		return (0 < _completes.Count) ? _completes.Dequeue() : null;
	}

	public void ClearCompletes()
	{
		_completes.Clear();
	}

	public void OnGameOver()
	{
		Check();
	}

	public void OnCureBoxer()
	{
		Check();
	}

	public void OnBuyItem()
	{
		Check();
	}

	protected void Check()
	{
		foreach (AchievementData data in Constants.instance.achievements)
		{
			data.cur = Mathf.Min(Count(data), data.count);
			SaveData.SetAchievementCount(data.key, data.cur);

			if (data.cur < data.count || SaveData.GetAchievementComplete(data.key))
				continue;

			SaveData.SetAchievementComplete(data.key, true);
			++_numTotalCompletes;
			GiveReward(data);
			_completes.Enqueue(data);
		}
	}

	protected static void GiveReward(AchievementData data)
	{
		switch (data.rewardType)
		{
		case AchievementData.eRewardType.Gold:
			SaveData.AddMoney(false, data.reward);
			break;
		case AchievementData.eRewardType.Cash:
			SaveData.AddMoney(true, data.reward);
			break;
		case AchievementData.eRewardType.Item:
			SaveData.SetItemPurchased(data.reward, true);
			break;
		}
	}

	/// <summary>
	/// The achievement's progress, read from the records.
	/// </summary>
	protected static int Count(AchievementData data)
	{
		string param = data.param;
		switch (data.type)
		{
		case eAchievementType.HitCount:
			return SaveData.GetHitCount(param);
		case eAchievementType.KoWinCount:
		case eAchievementType.TkoWinCount:
		case eAchievementType.PerfectWinCount:
		case eAchievementType.LoseCount:
		case eAchievementType.KoWinRoundCount:
			return CountMatches(data.type, param);
		case eAchievementType.LeagueCount:
		case eAchievementType.LeagueWinCount:
		{
			int[] results = SaveData.GetLeagueResult(param);
			if (null == results || 0 == results.Length)
				return 0;
			if (eAchievementType.LeagueWinCount == data.type)
				return results[0];
			int sum = 0;
			foreach (int result in results)
				sum += result;
			return sum;
		}
		case eAchievementType.CureCount:
			return SaveData.GetCureCount();
		case eAchievementType.RegisterBoxerCount:
			return SaveData.GetRegisterBoxerCount();
		case eAchievementType.PurchaseItems:
		{
			int owned = 0;
			foreach (int itemID in data.items)
			{
				if (SaveData.IsItemPurchased(itemID))
					++owned;
			}
			return owned;
		}
		case eAchievementType.GraveyardScore:
			return SaveData.GetGravesBestScore();
		case eAchievementType.Defeat:
		{
			int win, lose;
			SaveData.GetMatchRecord(param, out win, out lose);
			return win;
		}
		case eAchievementType.CompleteGrade:
			return Mathf.Max(0, SaveData.GetArcadeCompleteGrade(param));
		}
		return 0;
	}

	/// <summary>
	/// Match results of the mode named by param, or of career and quick match together.
	/// KoWinRoundCount counts the matches that ended in the first round.
	/// </summary>
	protected static int CountMatches(eAchievementType type, string mode)
	{
		string[] modes = string.IsNullOrEmpty(mode) ? countedModes : new string[] { mode };
		int sum = 0;
		foreach (string m in modes)
		{
			switch (type)
			{
			case eAchievementType.KoWinCount:
				sum += SaveData.GetKoCount(m);
				break;
			case eAchievementType.TkoWinCount:
				sum += SaveData.GetTkoCount(m);
				break;
			case eAchievementType.PerfectWinCount:
				sum += SaveData.GetPerfectCount(m);
				break;
			case eAchievementType.LoseCount:
				sum += SaveData.GetLoseCount(m);
				break;
			case eAchievementType.KoWinRoundCount:
				int[] rounds = SaveData.GetWinRound(m);
				if (null != rounds && 0 < rounds.Length)
					sum += rounds[0];
				break;
			}
		}
		return sum;
	}
}
