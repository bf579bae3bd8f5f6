// Stand-in for the HSP SDK's LINE part (HSPLine, HSPLine.HSPLineProfile): the member's LINE friends and
// app-link messages to them. The friends are HSPStandIn's (the friend lines of its data file, or a test's
// AddLineFriend); a message to anyone else is refused, so nothing is sent.
using System.Collections.Generic;

public class HSPLine
{
	public class HSPLineProfile
	{
		readonly string _displayName;
		readonly string _mid;
		readonly string _photoUrlSmall;
		readonly string _photoUrl;
		readonly long _memberNo;

		/// <summary>memberNo is the friend's member number in this game, -1 for a friend who does not play it.</summary>
		public HSPLineProfile(string displayName, string mid, string photoUrlSmall, string photoUrl, long memberNo)
		{
			_displayName = displayName;
			_mid = mid;
			_photoUrlSmall = photoUrlSmall;
			_photoUrl = photoUrl;
			_memberNo = memberNo;
		}

		public string GetDisplayName() { return _displayName; }
		public string GetMid() { return _mid; }
		public string GetPhotoUrl(bool small) { return small ? _photoUrlSmall : _photoUrl; }
		public long GetMemberNo() { return _memberNo; }
	}

	public delegate void RequestFriendsCB(List<HSPLineProfile> friends, int totalFriendCount, HSPResult result);
	public delegate void QueryPlayedFriendsCB(List<long> memberNos, HSPResult result);
	public delegate void SendCB(HSPResult result);

	/// <summary>One page of the LINE friends: count friends from index start on, and how many there are in all.</summary>
	public static void RequestFriends(int start, int count, RequestFriendsCB cb)
	{
		HSPCallbackQueue.Post(delegate
		{
			List<HSPLineProfile> all = HSPStandIn.Friends();
			List<HSPLineProfile> page = new List<HSPLineProfile>();
			for (int i = start; i < all.Count && i < start + count; i++)
				page.Add(all[i]);
			cb(page, all.Count, new HSPResult(HSPResult.SUCCESS));
		});
	}

	/// <summary>The member numbers of the LINE friends who play this game.</summary>
	public static void QueryPlayedFriends(QueryPlayedFriendsCB cb)
	{
		HSPCallbackQueue.Post(delegate
		{
			List<long> nos = new List<long>();
			foreach (HSPLineProfile f in HSPStandIn.Friends())
			{
				if (-1 != f.GetMemberNo())
					nos.Add(f.GetMemberNo());
			}
			cb(nos, new HSPResult(HSPResult.SUCCESS));
		});
	}

	/// <summary>An app-link message to a friend who plays this game.</summary>
	public static void SendAppLinkMessage(long memberNo, string text, SendCB cb)
	{
		HSPCallbackQueue.Post(delegate
		{
			HSPLineProfile f = HSPStandIn.FindFriendByMemberNo(memberNo);
			if (null == f)
			{
				cb(new HSPResult(HSPResult.NOT_FRIEND, "member " + memberNo));
				return;
			}
			HSPStandIn.LogSent("app link to " + f.GetDisplayName() + ": " + text);
			cb(new HSPResult(HSPResult.SUCCESS));
		});
	}

	/// <summary>An app-link message to a LINE friend by LINE id (mid); alternateText is what older LINE versions show.</summary>
	public static void SendAppLinkMessage(string mid, string text, string alternateText, SendCB cb)
	{
		HSPCallbackQueue.Post(delegate
		{
			HSPLineProfile f = HSPStandIn.FindFriendByMid(mid);
			if (null == f)
			{
				cb(new HSPResult(HSPResult.NOT_FRIEND, "mid " + mid));
				return;
			}
			HSPStandIn.LogSent("app link to " + f.GetDisplayName() + ": " + text);
			cb(new HSPResult(HSPResult.SUCCESS));
		});
	}
}
