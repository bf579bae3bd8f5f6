/*
 * Two comparers for sorting league entries. RankingComparer puts higher points first, then the
 * player ahead of others, then names in case-insensitive order. RankingIndexComparer sorts by
 * rising ranking index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankingComparer : IComparer<LeagueEntry> {
	public int Compare(LeagueEntry a, LeagueEntry b) {
		if (a.points > b.points) {
			return -1;
		}
		else if (a.points < b.points) {
			return 1;
		}

		if (a.isPlayer && !b.isPlayer) {
			return -1;
		}

		if (!a.isPlayer && b.isPlayer) {
			return 1;
		}

		CaseInsensitiveComparer	ciCompare = new CaseInsensitiveComparer();
		return ciCompare.Compare(a.name, b.name);
	}
}

public class RankingIndexComparer : IComparer<LeagueEntry> {
	public int Compare(LeagueEntry a, LeagueEntry b) {
		if (a.rankingIndex < b.rankingIndex) {
			return -1;
		}
		else if (a.rankingIndex > b.rankingIndex) {
			return 1;
		}
		
		return 0;
	}
}
