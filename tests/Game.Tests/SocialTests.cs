using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Gold and cash bought and spent through the platform's ledger (J20), LINE friends (J21), friend power (J22),
/// the rankings (J23) and the weekly attendance event (J24), played as the start plays them, and the rules
/// they rest on.
/// </summary>
public class SocialTests
{
	//=============================================================================
	// Jobs
	//=============================================================================
	[Fact]
	public void MainMenuAttendanceCheckShowsTheCalendar_AttendingStampsTodayAndPaysItsReward()
	{
		using (Session s = Attendance())
		{
			Assert.Contains("Today: <today>", s.Show());
			Assert.DoesNotContain("Stamp: [stamped]", s.Show());
			Assert.Contains("Txt_Term: " + Boot.eventServer.startTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " to ", s.Show());
			Assert.Contains("Btn_DailyEvent: Daily event NEW", s.Show());
			int gold = SaveData.GetMoney(false);

			s.Do("tap Btn_Attend");
			s.Until("[Panel_Popup_DailyEvent_Reward]");
			Assert.Contains("Reward_Text: Reward: Gold 500", s.Show());
			Assert.Equal(gold + 500, SaveData.GetMoney(false));

			s.Do("tap Btn_RewardOK");
			s.Until("[Panel_Popup_DailyEvent]");
			Assert.Contains("Stamp: [stamped]", s.Show());
			Assert.Contains("Txt_NextTime: Next attendance in", s.Show());
			Assert.DoesNotContain("Btn_Attend", s.Show());
			// The countdown runs to the next UTC day, when the server takes the next stamp; till then no badge.
			TimeSpan left = TimeSpan.Parse(Regex.Match(s.Show(), "Next attendance in (\\S+)").Groups[1].Value);
			TimeSpan toNextDay = DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow;
			Assert.InRange(left, toNextDay - TimeSpan.FromMinutes(1), toNextDay + TimeSpan.FromMinutes(1));
			Assert.DoesNotContain("Btn_DailyEvent: Daily event NEW", s.Show());
		}
	}

	/// <summary>The packs are offered; a real-money purchase answers unpaid; the ledger holds the first start's gold.</summary>
	[Fact]
	public void GoldPacksAreOffered_ARealMoneyPurchaseIsRefusedUnpaid()
	{
		using (Session s = Registered())
		{
			s.Do("tap Btn_GetCoins");
			Assert.Contains("[Panel_PopUp_GetCoin]", s.Show());
			Assert.Contains("Amount: 5,500", s.Show());
			Assert.Contains("Price: $4.99", s.Show());
			Assert.Contains("Bonus: +500", s.Show());

			s.Do("tap Btn_Buy_coin2", "wait 1");
			Assert.DoesNotContain("[Panel_PopUp_GetCoin]", s.Show());
			Assert.Equal(1000, SaveData.GetMoney(false));

			s.Do("tap Btn_GetCoins", "tap Tab_Balance");
			Assert.Contains("Txt_Paid: 0", s.Show());
			Assert.Contains("Txt_Free: 1,000", s.Show());
		}
	}

	/// <summary>The board ranks the quickest first: the win replaces the player's slower best of the week and
	/// passes a friend's slower time, which brings the rank-up popup; its button shows when the popup's animation
	/// ends, and sends the friend the rank-up message.</summary>
	[Fact]
	public void AQuickMatchWinIsReportedAndReadInTheFriendsRanking_PassingAFriendBringsTheRankup()
	{
		Session s = Registered();
		try
		{
			// This week on Tiger's board (factor 2): Bob, a friend, with 100 seconds, above the player's 500.
			s.Dispose();
			DateTime today = DateTime.UtcNow.Date;
			long week = today.AddDays(-(((int)today.DayOfWeek + 6) % 7)).Ticks;
			File.AppendAllText(Path.Combine(s.dataPath, "HSP.txt"),
				string.Format("friend\tBob\tmid-bob\t2\nscore\t2\t1\t{0}\t500\nscore\t2\t2\t{0}\t100\n", week));
			s = new Session(s.dataPath);
			SaveData.SetShowTutorial(false);
			Constants.instance._enableAI = false;
			s.Enter("Btn_QuickMatch", "[Panel_Main_Play_Exhibition]");

			s.Do("tap Btn_MatchStart");
			KnockOut(s);
			s.Until(() =>
			{
				if (!s.Show().Contains("[Panel_Popup_Rankup]"))
					s.Do("tap Btn_OK");
				return s.Show().Contains("[Panel_Popup_Rankup]");
			}, 30);
			Assert.Contains("Name: Bob", s.Show());
			Assert.DoesNotContain("Btn_RankupSend", s.Show());
			s.Do("wait 1");
			Assert.Contains("Btn_RankupSend: Tell your friend", s.Show());
			s.Do("tap Btn_RankupSend", "tap Btn_LineOK", "wait 1.5");
			Assert.Contains("Desc: Message sent.", s.Show());
			s.Do("tap Btn_LineOK");
			s.Until(() => { s.Do("tap Btn_OK"); return s.Show().Contains("Btn_ResultNext"); }, 30);

			// A Retry win that passes nobody brings no rank-up.
			s.Do("tap Btn_ResultRetry");
			KnockOut(s);
			s.Until(() =>
			{
				Assert.DoesNotContain("[Panel_Popup_Rankup]", s.Show());
				s.Do("tap Btn_OK");
				return s.Show().Contains("Btn_ResultNext");
			}, 30);
			s.Do("wait 3");
			Assert.DoesNotContain("[Panel_Popup_Rankup]", s.Show());
			s.Do("tap Btn_ResultNext", "wait 1");

			// The sign's button opens the friends' ranking; each tab shows its list alone, the win above the friend's
			// slower time, and the player's slower best gone.
			s.Do("tap Btn_TotalRank", "tap Tab_AllTime", "tap Tab_Weekly");
			string board = s.Show();
			Assert.Matches("Rank: 1\n  Name: Player\n  Score: .* SEC\n.*\n  Rank: 2\n  Name: Bob\n  Score: .*100.* SEC", board);
			Assert.DoesNotContain("]500[", board);
			Assert.DoesNotContain("Status_Loading", board);
			Assert.DoesNotContain("Status_Login", board);

			// Closed, then opened for the next boxer: that boxer's board, with no score yet.
			s.Do("tap Btn_RankingClose");
			Assert.DoesNotContain("Title: Friends ranking", s.Show());
			s.Do("tap Btn_SelectNext", "wait 1", "tap Btn_TotalRank");
			Assert.Contains("Txt_Message: No ranking yet.", s.Show());
			Assert.DoesNotContain(" SEC", s.Show());
		}
		finally
		{
			s.Dispose();
		}
	}

	[Fact]
	public void ALineFriendIsInvited_TheInviteListThenLeavesThemOut()
	{
		using (Session s = Registered())
		{
			HSPStandIn.AddLineFriend("Alice", "mid-alice", -1);
			FriendList(s, "Btn_Friends");
			Assert.Contains("Title: Invite LINE friends", s.Show());
			Assert.Contains("Name: Alice", s.Show());

			s.Do("tap FriendItem(Clone)");
			Assert.Contains("Desc: Invite this friend to the game?", s.Show());
			s.Do("tap Btn_LineOK", "wait 1.5");
			Assert.Contains("Desc: Invitation sent.", s.Show());
			Assert.True(SaveData.GetInvitedFriend("mid-alice"));

			s.Do("tap Btn_LineOK", "wait 0.5");
			Assert.Contains("Txt_Message: No friends to show.", s.Show());
		}
	}

	/// <summary>A first page of friends who all play already leads on to the next page, which has one to invite.</summary>
	[Fact]
	public void AnInvitePageWithNoOneToInviteLoadsTheNextPage()
	{
		using (Session s = Registered())
		{
			for (int i = 0; i < 10; i++)
				HSPStandIn.AddLineFriend("Player" + i, "mid-player" + i, 2 + i);
			HSPStandIn.AddLineFriend("Alice", "mid-alice", -1);
			FriendList(s, "Btn_Friends");
			s.Until("Name: Alice");
			Assert.DoesNotContain("Txt_Message", s.Show());
		}
	}

	[Fact]
	public void FriendPowerIsSentToAFriendOnceADay()
	{
		using (Session s = Registered())
		{
			HSPStandIn.AddLineFriend("Bob", "mid-bob", 2);
			s.Do("tap Btn_FriendPower", "tap Tab_Send", "wait 0.5");
			Assert.Contains("Name: Bob", s.Show());
			Assert.True(SaveData.GetSendAvailable(2));

			s.Do("tap Btn_SendPower(Clone)", "wait 1.5");
			Assert.Contains("Desc: Friend power sent.", s.Show());
			Assert.False(SaveData.GetSendAvailable(2));

			s.Do("tap Btn_LineOK", "wait 0.5");
			Assert.Contains("Txt_Message: No friend to send power to today.", s.Show());
			Assert.DoesNotContain("Name: Bob", s.Show());
		}
	}

	[Fact]
	public void ReceivedFriendPowerIsCollected_ThenSpentOnStatsForTheNextMatch()
	{
		Session s = Registered();
		try
		{
			// 19 power is already collected; Bob, a friend who plays, sends one more.
			PlayerPrefsX.SetInt("FriendPower/CurrentFriendPower", 19);
			s = s.Restart();
			HSPStandIn.AddLineFriend("Bob", "mid-bob", 2);
			HSPStandIn.SendFromFriend(2, "friend power");

			s.Do("wait 1", "tap Btn_FriendPower", "tap Tab_Receive", "wait 0.5");
			Assert.Contains("Name: Bob", s.Show());
			s.Do("tap Btn_ReceivePower(Clone)");
			Assert.Contains("Desc: Friend power received: 20/100.", s.Show());
			// Quit, and the next start does not have it to collect again.
			s.Do("quit");
			s = s.Restart();
			Assert.Empty(FriendPowerManager.Instance.friendPowers);

			s.Do("tap Btn_FriendPower", "tap Tab_Use");
			Assert.Contains("Txt_FriendPower: 20/100", s.Show());
			s.Do("tap Btn_UsePower", "wait 0.5");
			Assert.Contains("Desc: You used 20 power:", s.Show());
			Assert.Equal(20, SaveData.GetFriendPower().GetTotalPoint());
			Assert.Equal(0, (int)GameManager.instance.player.FriendShipPowerCount);

			// What was collected is not there to collect again at the next start.
			s = s.Restart();
			s.Do("tap Btn_FriendPower", "tap Tab_Receive", "wait 0.5");
			Assert.Contains("Txt_Message: No friend power received.", s.Show());
		}
		finally
		{
			s.Dispose();
		}
	}

	//=============================================================================
	// The rules
	//=============================================================================
	/// <summary>Invites go to LINE friends who do not play; a league's brag goes to those who do.</summary>
	[Fact]
	public void InvitesListFriendsWhoDoNotPlay_ALeaguesBragThoseWhoDo()
	{
		Session s = Registered();
		try
		{
			SaveData.SetLeagueUnlocked("SilverLeague", true);
			SaveData.SetNewestLeague(string.Empty);
			SaveData.SetNoticeNew("SilverLeague", false);
			s = s.Restart();
			HSPStandIn.AddLineFriend("Alice", "mid-alice", -1);
			HSPStandIn.AddLineFriend("Bob", "mid-bob", 2);
			// The first brag comes past the nickname note to the brag list.
			s.Do("tap Btn_League", "tap Btn_SilverLeague", "tap Btn_LeagueStart", "wait 1");
			FriendList(s, "Btn_Brag");
			Assert.Contains("Title: Tell your friends", s.Show());
			Assert.Contains("Name: Bob", s.Show());
			Assert.DoesNotContain("Name: Alice", s.Show());
			s.Do("tap FriendItem(Clone)", "tap Btn_LineOK", "wait 1.5");
			Assert.Contains("Desc: Message sent.", s.Show());
			s.Do("tap Btn_LineOK", "tap Btn_CloseFriends", "key Escape", "wait 1");

			FriendList(s, "Btn_Friends");
			Assert.Contains("Name: Alice", s.Show());
			Assert.DoesNotContain("Name: Bob", s.Show());
		}
		finally
		{
			s.Dispose();
		}
	}

	[Fact]
	public void ASecondAttendanceTheSameDayIsRefused()
	{
		string data;
		using (Session s = Attendance())
		{
			data = s.dataPath;
			s.Do("tap Btn_Attend");
			s.Until("[Panel_Popup_DailyEvent_Reward]");
		}
		using (Session s = new Session(data))
		{
			int gold = SaveData.GetMoney(false);
			// The check at the main menu finds today attended: no calendar.
			s.Do("wait 2");
			Assert.DoesNotContain("[Panel_Popup_DailyEvent]", s.Show());
			Assert.True(WeekEventManager.instance._todayAttendEnd);

			// Opened by hand, the calendar has today stamped and no attend button.
			s.Do("tap Btn_DailyEvent", "wait 0.5", "tap Btn_OK");
			s.Until("[Panel_Popup_DailyEvent]");
			Assert.Contains("Stamp: [stamped]", s.Show());
			Assert.DoesNotContain("Btn_Attend", s.Show());
			Assert.Equal(gold, SaveData.GetMoney(false));
		}
	}

	/// <summary>Each kind of reward is paid as it says: cash, a shop item, a boost, a skill for a day.</summary>
	[Theory]
	[InlineData("C5")]
	[InlineData("I1")]
	[InlineData("B3")]
	[InlineData("S0")]
	public void TodaysRewardIsPaidAsItsCodeSays(string reward)
	{
		using (Session s = Attendance(reward))
		{
			int cash = SaveData.GetMoney(true);
			s.Do("tap Btn_Attend");
			s.Until("[Panel_Popup_DailyEvent_Reward]");
			switch (reward[0])
			{
			case 'C':
				Assert.Equal(cash + 5, SaveData.GetMoney(true));
				break;
			case 'I':
				Assert.True(SaveData.IsItemPurchased(1));
				break;
			case 'B':
				Assert.Equal(3, SaveData.GetBoostCount(eBoosterType.COIN));
				break;
			case 'S':
				SkillAttribute skill = GameManager.instance.skillManager.GetSkillAttribute(0);
				Assert.True(skill.IsEventSkill);
				Assert.True(skill.ExpiredTime > DateTime.UtcNow.AddHours(23));
				s.Do("tap Btn_RewardOK", "tap Btn_CloseEvent");
				s.Enter("Btn_Skills", "[Panel_Main_Shop_Skill]");
				Assert.Matches("Text_ExpiredTime: Ends in 23:59:[0-9]{2}\n", s.Show());
				break;
			}
		}
	}

	[Fact]
	public void SpendingBeyondTheBalanceIsRefused_AndOffersCash()
	{
		using (Session s = Registered())
		{
			s.Enter("Btn_Items", "[Panel_Main_Item]");
			// A boost costs 2 of the 10 cash: five are bought, the sixth is refused.
			for (int i = 0; i < 5; i++)
				s.Do("tap Btn_CoinBoost", "tap Btn_BuyCoinBoost", "tap Btn_Yes", "wait 0.5", "tap Btn_OK", "tap Btn_BoostClose");
			Assert.Equal(0, SaveData.GetMoney(true));
			Assert.Equal(15, SaveData.GetBoostCount(eBoosterType.COIN));

			s.Do("tap Btn_CoinBoost", "tap Btn_BuyCoinBoost", "tap Btn_Yes", "wait 0.5");
			Assert.Equal(15, SaveData.GetBoostCount(eBoosterType.COIN));
			Assert.Contains("Btn_Yes", s.Show());
			s.Do("tap Btn_Yes");
			Assert.Contains("[Panel_PopUp_GetCash]", s.Show());
			s.Do("tap Tab_Balance");
			Assert.Contains("Txt_Free: 0", s.Show());
		}
	}

	[Fact]
	public void AnUnpaidPurchaseGrantsNothing_APaidOnePaysThePack()
	{
		using (Session s = Registered())
		{
			s.Do("tap Btn_GetCash", "tap Btn_Buy_coco2", "wait 1");
			Assert.Equal(10, SaveData.GetMoney(true));

			// A pack that would fill the wallet past its limit is refused; the next purchase still goes through.
			SaveData.SetMoney(true, SaveData.maxMoney - 10);
			s.Do("tap Btn_GetCash", "tap Btn_Buy_coco2", "wait 1");
			Assert.Contains("Wallet full", s.Show());
			s.Do("tap Btn_OK");
			SaveData.SetMoney(true, 10);

			HSPStandIn.SetBillingPaid(true);
			s.Do("tap Btn_GetCash", "tap Btn_Buy_coco2", "wait 1");
			Assert.Contains("Message: Thank you for your purchase!", s.Show());
			Assert.Equal(65, SaveData.GetMoney(true));
			s.Do("tap Btn_OK", "tap Btn_GetCash", "tap Tab_Balance");
			Assert.Contains("Txt_Paid: 50", s.Show());
			Assert.Contains("Txt_Free: 15", s.Show());
		}
	}

	//=============================================================================
	// Helpers
	//=============================================================================
	/// <summary>A new start, registered, at the main menu.</summary>
	static Session Registered()
	{
		Session s = new Session();
		s.Do("wait 3", "tap Btn_OK", "type Input_Name boxer", "tap Btn_Next", "tap France(Clone)", "tap Btn_Next", "tap Btn_OK", "wait 1");
		Assert.Contains("[Panel_Main_Village]", s.Show());
		return s;
	}

	/// <summary>
	/// A registered player's next start, today's reward set to reward (null: the event's own), past the main
	/// menu's attendance check and its event message, at the calendar.
	/// </summary>
	static Session Attendance(string reward = null)
	{
		Session s = Registered();
		// The check waits until the new modes' notices are seen; registering leaves the quick match's.
		SaveData.SetNoticeNew("ArcadeMode", false);
		s = s.Restart();
		if (null != reward)
			Boot.eventServer.rewards[0] = reward;
		s.Until("SysTitle: Weekly attendance");
		s.Do("tap Btn_OK");
		s.Until("[Panel_Popup_DailyEvent]");
		Assert.Contains("Btn_Attend", s.Show());
		return s;
	}

	/// <summary>Once the match is on, one uppercut knocks out the opponent, left with no HP.</summary>
	static void KnockOut(Session s)
	{
		s.Until(() => GameManager.instance.CheckGameState(GameManager.GameStateID.FIGHTING), 10);
		GameManager.instance.enemy.curDP = 1.0f;
		GameManager.instance.enemy.curHP = 0.0f;
		s.Do("button PlayerUppercut -1");
	}

	/// <summary>The friend list popup opened by button, past the note on the nickname LINE friends see.</summary>
	static void FriendList(Session s, string button)
	{
		s.Do("tap " + button);
		if (s.Show().Contains("Message: Your LINE friends see your nickname."))
			s.Do("tap Btn_OK", "wait 0.5");
		s.Until("[Popup_FriendList]");
	}
}
