/*
 * Forwards each platform reply to the static delegate field of the same kind. Every On* method
 * checks its field for null and invokes it with its own arguments unchanged, so a reply with no
 * subscriber is dropped silently. The handlers are static and shared by the whole game, while the
 * single instance holds no state and only forwards. A multicast delegate calls its subscribers in
 * the order they were added, and an exception from one stops the rest.
 */
using System.Collections.Generic;

/// <summary>
/// The hub of the platform's replies. The game subscribes to the static handlers; HSPHelper hands the SDK the
/// matching methods of Instance, which is also the callback object of the SDK calls that take one (score
/// queries, coin balance). A reply goes to every handler subscribed when it arrives.
/// </summary>
public class HSPListener : HSPRanking.HSPQueryScoresCB, HSPCoin.HSPQueryCoinBalanceCB
{
	public delegate void LoginHandler(HSPResult result, bool isPlayable);
	public delegate void ResultHandler(HSPResult result);
	public delegate void SendMessageHandler(HSPMessage message, HSPResult result);
	public delegate void LoadProfileHandler(List<HSPProfile> profiles, HSPResult result);
	public delegate void LoadPlayedMember(List<long> memberNos, HSPResult result);
	public delegate void FriendHandler(List<HSPLine.HSPLineProfile> lineFriends, int totalLineFriendCount, HSPResult result);
	public delegate void LoadRankingHandler(HSPRanking ranking, HSPResult result);
	public delegate void QueryScoreHandler(HSPScore myScore, List<HSPScore> scores, HSPResult result);
	public delegate void CoinBalance(long freeCoinBalance, long paidCoinBalance, long totalCoinBalance, HSPResult result);

	public static LoginHandler onLogin;
	public static ResultHandler onMappingToAccount;
	public static ResultHandler onPurchase;
	public static ResultHandler onReportScore;
	public static ResultHandler onSendApplinkMessage;
	public static SendMessageHandler onSendMessage;
	public static LoadProfileHandler onLoadProfile;
	public static LoadPlayedMember onLoadPlayedMember;
	public static FriendHandler onRequestFriend;
	public static LoadRankingHandler onLoadRanking;
	public static QueryScoreHandler onQueryScore;
	public static CoinBalance onCoinBalance;

	/// <summary>
	/// Created once, the first time the class is used. Instance only reads it, so every SDK
	/// callback lands on the same object.
	/// </summary>
	protected static HSPListener _instance = new HSPListener();
	public static HSPListener Instance { get { return _instance; } }

	public void OnLogin(HSPResult result, bool isPlayable)
	{
		// Invoking a delegate field with no subscribers would throw NullReferenceException, hence
		// this check in every method.
		if (null != onLogin)
			onLogin(result, isPlayable);
	}

	public void OnMappingToAccount(HSPResult result)
	{
		if (null != onMappingToAccount)
			onMappingToAccount(result);
	}

	public void OnPurchase(HSPResult result)
	{
		if (null != onPurchase)
			onPurchase(result);
	}

	public void OnReportScore(HSPResult result)
	{
		if (null != onReportScore)
			onReportScore(result);
	}

	public void OnSendApplinkMessage(HSPResult result)
	{
		if (null != onSendApplinkMessage)
			onSendApplinkMessage(result);
	}

	public void OnSendMessage(HSPMessage message, HSPResult result)
	{
		if (null != onSendMessage)
			onSendMessage(message, result);
	}

	public void OnLoadProfile(List<HSPProfile> profiles, HSPResult result)
	{
		if (null != onLoadProfile)
			onLoadProfile(profiles, result);
	}

	public void OnLoadPlayedMember(List<long> memberNos, HSPResult result)
	{
		if (null != onLoadPlayedMember)
			onLoadPlayedMember(memberNos, result);
	}

	public void OnRequestFriend(List<HSPLine.HSPLineProfile> lineFriends, int totalLineFriendCount, HSPResult result)
	{
		if (null != onRequestFriend)
			onRequestFriend(lineFriends, totalLineFriendCount, result);
	}

	public void OnLoadRanking(HSPRanking ranking, HSPResult result)
	{
		if (null != onLoadRanking)
			onLoadRanking(ranking, result);
	}

	/// <summary>
	/// The method is named OnQueryScores (plural) but feeds the onQueryScore field (singular).
	/// </summary>
	public void OnQueryScores(HSPScore myScore, List<HSPScore> scores, HSPResult result)
	{
		if (null != onQueryScore)
			onQueryScore(myScore, scores, result);
	}

	public void OnQueryCoinBalance(long freeCoinBalance, long paidCoinBalance, long totalCoinBalance, HSPResult result)
	{
		// The three balances are passed through as received, with nothing computed here.
		if (null != onCoinBalance)
			onCoinBalance(freeCoinBalance, paidCoinBalance, totalCoinBalance, result);
	}
}
