// Part of the HSP platform stand-in: the platform's side (the one local member, the coin ledger, the ranking
// scores, the LINE friends, their messages, the gifts) and the settings and calls the start (host) and the tests use:
//   dataFolder          folder of the platform's data file HSP.txt; unset: UnityEngine.Engine.dataPath
//   eventServerAddress  base address of the event service, e.g. http://127.0.0.1:PORT (empty until set)
//   lowestFirst         the ranking factors whose boards rank the lowest score first (the others: the highest)
//   AddLineFriend       gives the local member a LINE friend (memberNo -1: a friend who does not play)
//   SetBillingPaid      makes real-money purchases succeed (they answer unpaid otherwise)
//   SendFromFriend      a friend who plays sends the local member a message (kept until the game receives it)
//   Reset               logs out, billing unpaid, reloads the data file
// HSP.txt holds one tab-separated line for each coin balance, best score, friend, waiting message and gift:
//   coin COINTYPE FREE PAID · score FACTOR MEMBERNO WEEKTICKS SCORE · friend NAME MID MEMBERNO ·
//   message SENDERMEMBERNO CONTENT · gift CODE (taken once by the gift query)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class HSPStandIn
{
	public const long LocalMemberNo = 1;
	public static string localNickname = "Player";
	public static string dataFolder;
	public static string eventServerAddress = "";

	internal static bool loggedIn;
	internal static bool billingPaid;
	public static readonly HashSet<int> lowestFirst = new HashSet<int>();
	internal static readonly List<HSPLine.HSPLineProfile> friends = new List<HSPLine.HSPLineProfile>();
	internal static readonly List<HSPMessage> mailbox = new List<HSPMessage>();
	internal static readonly List<string> gifts = new List<string>();

	class ScoreEntry
	{
		public int factor;
		public long memberNo;
		public long weekTicks;
		public double score;
	}

	static readonly Dictionary<string, long[]> _coins = new Dictionary<string, long[]>();
	static readonly List<ScoreEntry> _scores = new List<ScoreEntry>();
	static string _loadedFile;
	static bool _loaded;

	public static void AddLineFriend(string displayName, string mid, long memberNo)
	{
		Load();
		friends.Add(new HSPLine.HSPLineProfile(displayName, mid, HSPProfile.NO_IMAGE_URL, HSPProfile.NO_IMAGE_URL, memberNo));
		Save();
	}

	public static void SetBillingPaid(bool paid)
	{
		billingPaid = paid;
	}

	public static void SendFromFriend(long senderMemberNo, string content)
	{
		Load();
		mailbox.Add(new HSPMessage(senderMemberNo, LocalMemberNo, content));
		Save();
	}

	public static void Reset()
	{
		loggedIn = false;
		billingPaid = false;
		_loaded = false;
	}

	/// <summary>The LINE friends (read from the data file first).</summary>
	internal static List<HSPLine.HSPLineProfile> Friends()
	{
		Load();
		return friends;
	}

	/// <summary>Empties the list of waiting messages or gifts, in the data file too; returns what it held.</summary>
	internal static List<T> Take<T>(List<T> waiting)
	{
		Load();
		List<T> taken = new List<T>(waiting);
		waiting.Clear();
		Save();
		return taken;
	}

	internal static HSPLine.HSPLineProfile FindFriendByMemberNo(long memberNo)
	{
		if (-1 == memberNo)
			return null;
		return Friends().Find(delegate(HSPLine.HSPLineProfile f) { return f.GetMemberNo() == memberNo; });
	}

	internal static HSPLine.HSPLineProfile FindFriendByMid(string mid)
	{
		return Friends().Find(delegate(HSPLine.HSPLineProfile f) { return f.GetMid() == mid; });
	}

	/// <summary>The profile of the local member or of a friend who plays; null for anyone else.</summary>
	internal static HSPProfile FindProfile(long memberNo)
	{
		if (LocalMemberNo == memberNo)
			return new HSPProfile(memberNo, localNickname, HSPProfile.NO_IMAGE_URL, HSPProfile.NO_IMAGE_URL);
		HSPLine.HSPLineProfile f = FindFriendByMemberNo(memberNo);
		if (null == f)
			return null;
		return new HSPProfile(memberNo, f.GetDisplayName(), f.GetPhotoUrl(false), f.GetPhotoUrl(true));
	}

	internal static void LogSent(string what)
	{
		Debug.Log("HSP: sent " + what);
	}

	/// <summary>Free and paid coins of a coin type (a copy).</summary>
	internal static long[] GetCoins(string coinType)
	{
		Load();
		long[] c;
		if (!_coins.TryGetValue(coinType, out c))
			return new long[2];
		return new long[] { c[0], c[1] };
	}

	internal static void SetCoins(string coinType, long[] freeAndPaid)
	{
		Load();
		_coins[coinType] = new long[] { freeAndPaid[0], freeAndPaid[1] };
		Save();
	}

	internal static DateTime WeekStart(DateTime utc)
	{
		int sinceMonday = ((int)utc.DayOfWeek + 6) % 7;
		return DateTime.SpecifyKind(utc.Date.AddDays(-sinceMonday), DateTimeKind.Utc);
	}

	/// <summary>Whether score a ranks above score b on the factor's board.</summary>
	static bool Better(int factor, double a, double b)
	{
		return lowestFirst.Contains(factor) ? a < b : a > b;
	}

	/// <summary>Keeps a member's best score of the week on a board.</summary>
	internal static void AddScore(int factor, long memberNo, double score)
	{
		Load();
		long week = WeekStart(DateTime.UtcNow).Ticks;
		ScoreEntry e = _scores.Find(delegate(ScoreEntry s) { return s.factor == factor && s.memberNo == memberNo && s.weekTicks == week; });
		if (null == e)
		{
			e = new ScoreEntry();
			e.factor = factor;
			e.memberNo = memberNo;
			e.weekTicks = week;
			e.score = score;
			_scores.Add(e);
		}
		else if (Better(factor, score, e.score))
		{
			e.score = score;
		}
		Save();
	}

	/// <summary>A board's rows, best score first in the board's order, graded from 1: each member's best of the period
	/// (this or the last week, or all time), only the local member and friends who play when friendsOnly.</summary>
	internal static List<HSPScore> Board(int factor, bool friendsOnly, bool weekly, bool previous)
	{
		Load();
		long week = WeekStart(DateTime.UtcNow).AddDays(previous ? -7 : 0).Ticks;
		Dictionary<long, double> best = new Dictionary<long, double>();
		foreach (ScoreEntry s in _scores)
		{
			if (s.factor != factor || (weekly && s.weekTicks != week) || (!weekly && previous))
				continue;
			if (friendsOnly && LocalMemberNo != s.memberNo && null == FindFriendByMemberNo(s.memberNo))
				continue;
			double b;
			if (!best.TryGetValue(s.memberNo, out b) || Better(factor, s.score, b))
				best[s.memberNo] = s.score;
		}
		List<KeyValuePair<long, double>> rows = new List<KeyValuePair<long, double>>(best);
		rows.Sort(delegate(KeyValuePair<long, double> a, KeyValuePair<long, double> b)
		{
			if (a.Value != b.Value)
				return Better(factor, a.Value, b.Value) ? -1 : 1;
			return a.Key.CompareTo(b.Key);
		});
		List<HSPScore> board = new List<HSPScore>();
		for (int i = 0; i < rows.Count; i++)
			board.Add(new HSPScore(rows[i].Key, rows[i].Value, i + 1));
		return board;
	}

	static string DataFile()
	{
		string folder = null != dataFolder ? dataFolder : Engine.dataPath;
		return string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, "HSP.txt");
	}

	/// <summary>Reads the data file, again whenever the data folder has changed.</summary>
	static void Load()
	{
		string file = DataFile();
		if (_loaded && file == _loadedFile)
			return;
		_loaded = true;
		_loadedFile = file;
		_coins.Clear();
		_scores.Clear();
		friends.Clear();
		mailbox.Clear();
		gifts.Clear();
		if (null == file || !File.Exists(file))
			return;
		foreach (string line in File.ReadAllLines(file))
		{
			string[] f = line.Split('\t');
			if ("coin" == f[0] && 4 == f.Length)
			{
				_coins[f[1]] = new long[] { long.Parse(f[2], CultureInfo.InvariantCulture), long.Parse(f[3], CultureInfo.InvariantCulture) };
			}
			else if ("score" == f[0] && 5 == f.Length)
			{
				ScoreEntry e = new ScoreEntry();
				e.factor = int.Parse(f[1], CultureInfo.InvariantCulture);
				e.memberNo = long.Parse(f[2], CultureInfo.InvariantCulture);
				e.weekTicks = long.Parse(f[3], CultureInfo.InvariantCulture);
				e.score = double.Parse(f[4], CultureInfo.InvariantCulture);
				_scores.Add(e);
			}
			else if ("friend" == f[0] && 4 == f.Length)
				friends.Add(new HSPLine.HSPLineProfile(f[1], f[2], HSPProfile.NO_IMAGE_URL, HSPProfile.NO_IMAGE_URL, long.Parse(f[3], CultureInfo.InvariantCulture)));
			else if ("message" == f[0] && 3 == f.Length)
				mailbox.Add(new HSPMessage(long.Parse(f[1], CultureInfo.InvariantCulture), LocalMemberNo, f[2]));
			else if ("gift" == f[0] && 2 == f.Length)
				gifts.Add(f[1]);
		}
	}

	internal static void Save()
	{
		Load();
		string file = DataFile();
		if (null == file)
			return;
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, long[]> c in _coins)
			lines.Add(string.Format(CultureInfo.InvariantCulture, "coin\t{0}\t{1}\t{2}", c.Key, c.Value[0], c.Value[1]));
		foreach (ScoreEntry s in _scores)
			lines.Add(string.Format(CultureInfo.InvariantCulture, "score\t{0}\t{1}\t{2}\t{3:R}", s.factor, s.memberNo, s.weekTicks, s.score));
		foreach (HSPLine.HSPLineProfile f in friends)
			lines.Add(string.Format(CultureInfo.InvariantCulture, "friend\t{0}\t{1}\t{2}", f.GetDisplayName(), f.GetMid(), f.GetMemberNo()));
		foreach (HSPMessage m in mailbox)
			lines.Add(string.Format(CultureInfo.InvariantCulture, "message\t{0}\t{1}", m.GetSenderMemberNo(), m.GetContent()));
		foreach (string g in gifts)
			lines.Add("gift\t" + g);
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
		File.WriteAllLines(file, lines.ToArray());
	}
}
