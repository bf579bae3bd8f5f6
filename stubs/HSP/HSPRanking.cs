// Stand-in for the HSP SDK's HSPRanking: one ranking board (a ranking factor), its scopes and periods, and the
// score queries. A board lists each member's best reported score, the highest first (the lowest first on the
// boards of HSPStandIn.lowestFirst); the weekly period counts the scores reported since Monday 00:00 UTC, and
// resets then.
using System;
using System.Collections.Generic;

public class HSPRanking
{
	public enum HSPRankingScope
	{
		/// <summary>The member and the LINE friends who play the game.</summary>
		SCOPE_FRIENDS,
		/// <summary>Everyone on the board.</summary>
		_AROUND,
	}

	public enum HSPRankingPeriod
	{
		ALLTIME,
		WEEKLY,
	}

	/// <summary>Receives the answer of a score query: the member's own row and the page of rows asked for.</summary>
	public interface HSPQueryScoresCB
	{
		void OnQueryScores(HSPScore myScore, List<HSPScore> scores, HSPResult result);
	}

	public delegate void LoadRankingCB(HSPRanking ranking, HSPResult result);
	public delegate void ReportScoreCB(HSPResult result);

	readonly int _factor;

	HSPRanking(int factor)
	{
		_factor = factor;
	}

	/// <summary>When the period's board is next cleared (UTC); the all-time board never is.</summary>
	public DateTime GetResetDate(HSPRankingPeriod period)
	{
		if (HSPRankingPeriod.WEEKLY == period)
			return HSPStandIn.WeekStart(DateTime.UtcNow).AddDays(7);
		return DateTime.SpecifyKind(DateTime.MaxValue, DateTimeKind.Utc);
	}

	/// <summary>Page page (from 1) of count rows of the board in the scope and period.</summary>
	public void QueryScoresByScope(HSPRankingScope scope, HSPRankingPeriod period, int page, int count, HSPQueryScoresCB cb)
	{
		Query(scope, period, false, page, count, cb);
	}

	/// <summary>The same for the period before the current one (the last week; the all-time board has none).</summary>
	public void QueryPreviousScoresByScope(HSPRankingScope scope, HSPRankingPeriod period, int page, int count, HSPQueryScoresCB cb)
	{
		Query(scope, period, true, page, count, cb);
	}

	void Query(HSPRankingScope scope, HSPRankingPeriod period, bool previous, int page, int count, HSPQueryScoresCB cb)
	{
		HSPCallbackQueue.Post(delegate
		{
			List<HSPScore> board = HSPStandIn.Board(_factor, HSPRankingScope.SCOPE_FRIENDS == scope, HSPRankingPeriod.WEEKLY == period, previous);
			HSPScore mine = new HSPScore(HSPStandIn.LocalMemberNo, 0, 0);
			foreach (HSPScore s in board)
			{
				if (HSPStandIn.LocalMemberNo == s.GetMemberNo())
					mine = s;
			}
			List<HSPScore> rows = new List<HSPScore>();
			for (int i = (page - 1) * count; i >= 0 && i < board.Count && i < page * count; i++)
				rows.Add(board[i]);
			cb.OnQueryScores(mine, rows, new HSPResult(HSPResult.SUCCESS));
		});
	}

	public static void LoadRanking(int factor, LoadRankingCB cb)
	{
		HSPCallbackQueue.Post(delegate { cb(new HSPRanking(factor), new HSPResult(HSPResult.SUCCESS)); });
	}

	/// <summary>Reports the local member's score on the factor's board (extra is free text kept with it by the platform).</summary>
	public static void ReportScore(int factor, double score, string extra, ReportScoreCB cb)
	{
		HSPCallbackQueue.Post(delegate
		{
			HSPStandIn.AddScore(factor, HSPStandIn.LocalMemberNo, score);
			cb(new HSPResult(HSPResult.SUCCESS));
		});
	}
}
