using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The progression jobs played as the start plays them (shop, boosts, skills, training, level-up, stats and
/// achievements, challenger registration, the career season, the hospital, the award), their state kept
/// across a restart, and the rules they rest on.
/// </summary>
public class MetaTests
{
	//=============================================================================
	// Jobs
	//=============================================================================
	[Fact]
	public void BoughtItemIsWornAndKeptAfterARestart()
	{
		Session s = Registered();
		try
		{
			SaveData.SetLevelStatus(new StatUpgradeInfo(5, 0, 0, 0, 0));
			SaveData.SetFriendPower(new StatUpgradeInfo(0, 4, 0, 0, 0));
			s = s.Restart();
			int gold = SaveData.GetMoney(false);
			s.Enter("Btn_Items", "[Panel_Main_Item]");
			s.Do("tap Btn_Gloves", "tap Item_RedGlove(Clone)", "tap Btn_Buy");
			s.Until("Purchase complete.");
			s.Do("tap Btn_OK");
			Assert.Contains("Mark_Owned(Clone): Owned", s.Show());
			Assert.Equal(gold - 200, SaveData.GetMoney(false));
			Assert.True(SaveData.IsWearedItem(2));
			Assert.Contains("GLOVES=GLOVES/RedGlove", s.Show());
			// The player keeps the level points and friend power with the gloves, and past the shop.
			foreach (string back in new string[] { "wait 0", "key Escape" })
			{
				s.Do(back, "wait 1");
				Assert.Equal(5, GameManager.instance.player.upgrades.health);
				Assert.Equal(4, GameManager.instance.player.upgrades.mental);
			}

			s = s.Restart();
			Assert.True(SaveData.IsItemPurchased(2));
			// The gloves' effect is on the player, and in the stats of their page: Jab +3.
			Assert.Equal(3, GameManager.instance.player.upgrades.jab);
			s.Enter("Btn_Items", "[Panel_Main_Item]");
			s.Do("tap Btn_Gloves", "wait 1");
			Assert.Contains("Data_Jab: 3", s.Show());
		}
		finally
		{
			s.Dispose();
		}
	}

	[Fact]
	public void CoinBoostIsBoughtForCash()
	{
		using (Session s = Registered())
		{
			int cash = SaveData.GetMoney(true);
			s.Enter("Btn_Items", "[Panel_Main_Item]");
			s.Do("tap Btn_CoinBoost");
			Assert.Contains("Text_BoostName: 3 gold boosts", s.Show());
			s.Do("tap Btn_BuyCoinBoost");
			s.Until("Buy Gold boost for 3 matches?");
			s.Do("tap Btn_Yes");
			s.Until("Purchase complete.");
			Assert.Equal(3, SaveData.GetBoostCount(eBoosterType.COIN));
			Assert.Equal(cash - 2, SaveData.GetMoney(true));
		}
	}

	[Fact]
	public void SkillIsLearnedThenUpgradedInItsPopup()
	{
		using (Session s = Registered())
		{
			int gold = SaveData.GetMoney(false);
			s.Enter("Btn_Skills", "[Panel_Main_Shop_Skill]");
			Assert.Contains("Text_Name: Regeneration", s.Show());
			s.Do("tap Btn_BuySkill");
			s.Until("Purchase complete.");
			s.Do("tap Btn_OK");
			Assert.Contains("Btn_BuySkill: Upgrade", s.Show());
			s.Do("tap Btn_BuySkill");
			s.Until("Text_NextEffect: Recovers 2 a turn");
			s.Do("tap Btn_UpgradeBuy");
			s.Until("Purchase complete.");
			Assert.Equal(2, SaveData.GetSkillLevel(0));
			Assert.Equal(gold - 150 - 225, SaveData.GetMoney(false));
		}
	}

	[Fact]
	public void TrainingRaisesAStatForGold()
	{
		using (Session s = Registered())
		{
			int gold = SaveData.GetMoney(false);
			s.Enter("Btn_Training", "[Panel_Main_Play_Career_Training]");
			s.Do("tap Item_TrainingJab(Clone)", "tap Btn_BuyTraining", "wait 1");
			Assert.Equal(2, SaveData.GetUpgrade().jab);
			Assert.Equal(gold - 100, SaveData.GetMoney(false));
			Assert.Contains("Text_TrainingPoints: 2/500", s.Show());

			// The skill shop shows it on each visit.
			s.Do("tap Btn_TrainingBack", "wait 1");
			s.Enter("Btn_Skills", "[Panel_Main_Shop_Skill]");
			Assert.Contains("Data_Jab: 2", s.Show());
			s.Do("tap Btn_SkillsBack", "wait 1");
			s.Enter("Btn_Skills", "[Panel_Main_Shop_Skill]");
			Assert.Contains("Data_Jab: 2", s.Show());
		}
	}

	[Fact]
	public void LevelIsBoughtForCashFromTheStats_ThenItsPointIsSpent()
	{
		using (Session s = Registered())
		{
			int cash = SaveData.GetMoney(true);
			s.Enter("Btn_Stats", "[Panel_Main_Stats]");
			Assert.Contains("Text_Level: 1", s.Show());
			s.Do("tap Btn_LevelUp", "tap Btn_GetLevel");
			s.Until("Go up from level 1 for 5 cash?");
			s.Do("tap Btn_Yes");
			s.Until("Text_Fee: Next level: 10 cash");
			Assert.Equal(2, SaveData.GetLevel());
			Assert.Equal(cash - 5, SaveData.GetMoney(true));

			s.Do("key Escape", "tap Btn_StatusUp", "tap Btn_UpHealth", "tap Btn_OK");
			Assert.Equal(1, SaveData.GetLevelStatus().health);
		}
	}

	/// <summary>A level point spent while friend power is in use adds to the player's stats and keeps the friend power's.</summary>
	[Fact]
	public void ALevelPointSpentKeepsTheFriendPowerInUse()
	{
		Session s = Registered();
		try
		{
			PlayerPrefsX.SetInt("FriendPower/CurrentFriendPower", 20);
			SaveData.SetLevel(2);
			s = s.Restart();
			s.Do("tap Btn_FriendPower", "tap Tab_Use", "tap Btn_UsePower", "wait 0.5");
			Assert.Equal(20, SaveData.GetFriendPower().GetTotalPoint());
			int points = GameManager.instance.player.upgrades.GetTotalPoint();
			s.Do("tap Btn_CloseUse", "tap Btn_CloseFriendPower");
			s.Enter("Btn_Stats", "[Panel_Main_Stats]");
			s.Do("tap Btn_StatusUp", "tap Btn_UpHealth", "tap Btn_OK");
			Assert.Equal(1, SaveData.GetLevelStatus().health);
			Assert.Equal(points + 1, GameManager.instance.player.upgrades.GetTotalPoint());
		}
		finally
		{
			s.Dispose();
		}
	}

	[Fact]
	public void AchievementListShowsEachOnesProgressAndReward()
	{
		using (Session s = Registered())
		{
			s.Enter("Btn_Achievements", "[Panel_Main_Achievement]");
			Assert.Contains("Btn_Achv_Samurai: Samurai", s.Show());
			s.Do("tap Btn_Achv_Samurai", "wait 0.5");
			string shown = s.Show();
			Assert.Contains("Text_Desc: Own the 2 pieces of the Samurai set.", shown);
			Assert.Contains("Text_Progress: Done: 0/2", shown);
			Assert.Contains("Text_Reward: Reward: Silver Belt", shown);
		}
	}

	[Fact]
	public void ChallengerIsRegisteredForItsFee_AndStaysInTheRoster()
	{
		Session s = Registered();
		try
		{
			int cash = SaveData.GetMoney(true);
			s.Enter("Btn_Challenger", "[Panel_Main_Play_Boxer_Registration]");
			s.Do("tap Btn_TakePhoto");
			Assert.True(System.IO.File.Exists(TextureUtil.tempCacheFilePath));
			s.Do("type Input_BoxerName rocky");
			// The field shows the name in its sprite texts as it is typed.
			Assert.Contains("Text_BoxerName: rocky", s.Show());
			s.Do("tap Btn_BoxerNameNext");
			Assert.Contains("Text_Price: 3", s.Show());
			s.Do("tap Item_RedPants(Clone)", "tap Btn_Register");
			s.Until("Register this challenger for 3 cash?");
			s.Do("tap Btn_Yes");
			// Its achievement pays 2 cash, then the offer to fight the new boxer.
			s.Until("Achievement: Talent Scout");
			s.Do("tap Btn_OK");
			s.Until("Your challenger is registered. Fight them now?");
			Assert.Equal(cash - 3 + 2, SaveData.GetMoney(true));
			// Fought now, the challenger wears the trunks' Health +2 (up to the stat's cap).
			s.Do("tap Btn_Yes");
			Assert.Equal("rocky", GameManager.instance.enemy.name);
			int health = Mathf.Min(Constants.instance._statusPointMax, GameManager.theAssociation.GetBoxer("rocky").upgrades.health + 2);
			Assert.Equal(health, GameManager.instance.enemy.upgrades.health);

			s = s.Restart();
			BoxerData boxer = GameManager.theAssociation.GetBoxer("rocky");
			Assert.True(boxer.custom);
			// The trunks picked at the registration.
			Assert.Contains(1, boxer.items);
			Assert.False(GameManager.theAssociation.IsAvailableName("Rocky"));
		}
		finally
		{
			s.Dispose();
		}
	}

	/// <summary>
	/// Beating the first boxer opens the silver league; a season of three matches is played (its state kept
	/// over a restart) to the award, whose prize is paid and which opens the next level.
	/// </summary>
	[Fact]
	public void LeagueSeasonIsPlayedToItsAward()
	{
		Session s = Registered();
		try
		{
			int gold = SaveData.GetMoney(false);
			s.Enter("Btn_QuickMatch", "[Panel_Main_Play_Exhibition]");
			s.Do("tap Btn_MatchStart");
			WinByKO(s);
			s.Do("tap Btn_QuickMatchBack", "wait 1");
			Assert.True(SaveData.GetLeagueUnlocked("SilverLeague"));

			s.Enter("Btn_League", "[Panel_Popup_LeagueSelect]");
			s.Do("tap Btn_SilverLeague");
			Assert.Contains("Rookie: the winner takes 1000 gold and Silver Belt.", s.Show());
			s.Do("tap Btn_LeagueStart", "wait 1");
			Assert.Contains("ST_Data_Round: 1 / 3", s.Show());
			Assert.Contains("Text_League: Silver League (Rookie)", s.Show());
			LeagueMatch(s);
			Assert.Contains("ST_Data_Round: 2 / 3", s.Show());

			s = s.Restart();
			Assert.Equal("SilverLeague", GameManager.leagueManager.leagueID);
			Assert.Equal(3, GameManager.leagueManager.numEntries);
			Assert.Equal(1, GameManager.leagueManager.player.ko + GameManager.leagueManager.player.tko);
			gold = SaveData.GetMoney(false);
			s.Do("tap Btn_League", "wait 1");
			Assert.Contains("ST_Data_Round: 2 / 3", s.Show());
			LeagueMatch(s);
			LeagueMatch(s);

			// The champion's ceremony, the prize popup, then back to the menu with the prize paid.
			s.Until("Btn_AwardOK: OK");
			Assert.Contains("Text_Ranking: Champion!", s.Show());
			s.Do("tap Btn_AwardOK", "wait 2");
			Assert.Contains("[Panel_Main_Village]", s.Show());
			Assert.True(GameManager.leagueManager.finished);
			Assert.True(SaveData.IsItemPurchased(4));
			Assert.Equal(1, SaveData.GetLeagueLevel("SilverLeague"));
			Assert.True(SaveData.GetMoney(false) >= gold + 1000);
		}
		finally
		{
			s.Dispose();
		}
	}

	/// <summary>The cure completes an achievement, which is still complete after a restart.</summary>
	[Fact]
	public void WornOutBoxerIsSentToTheHospitalAndCured()
	{
		Session s = InLeague();
		try
		{
			SaveData.SetCondition(50);
			int gold = SaveData.GetMoney(false);
			s.Do("tap Btn_NextMatch");
			Assert.Contains("Your boxer is worn out. Go to the hospital?", s.Show());
			s.Do("tap Btn_Yes");
			Assert.Contains("Text_Fee: Fee: 100 gold", s.Show());
			s.Do("tap Btn_Cure");
			s.Until("Achievement: Patched Up");
			Assert.Equal(70, SaveData.GetCondition());
			Assert.Equal(1, SaveData.GetCureCount());
			// The fee, then the achievement's reward.
			Assert.Equal(gold - 100 + 100, SaveData.GetMoney(false));

			s = s.Restart();
			Assert.Equal(1, GameManager.instance.achievementManager.numTotalCompletes);
			s.Enter("Btn_Achievements", "[Panel_Main_Achievement]");
			s.Do("tap Btn_Achv_Cure_01", "wait 0.5");
			Assert.Contains("Text_Progress: Done: 1/1", s.Show());
		}
		finally
		{
			s.Dispose();
		}
	}

	/// <summary>
	/// A quick match left from its pause goes back to the menu uncounted; a league match left warns first,
	/// then counts as a leave and a loss (J5).
	/// </summary>
	[Fact]
	public void LeavingAQuickMatchCountsNothing_LeavingALeagueMatchCountsALeaveAndALoss()
	{
		using (Session s = InLeague())
		{
			s.Do("tap Btn_LeagueBack", "wait 1");
			s.Enter("Btn_QuickMatch", "[Panel_Main_Play_Exhibition]");
			s.Do("tap Btn_MatchStart");
			s.Until(() => GameManager.instance.CheckGameState(GameManager.GameStateID.FIGHTING), 10);
			s.Do("tap Btn_Pause");
			Assert.Contains("Leave the match and go back to the main menu?", s.Show());
			Assert.True(GameManager.instance.paused);
			s.Do("tap Btn_Yes", "wait 1");
			Assert.Contains("[Panel_Main_Village]", s.Show());
			Assert.False(GameManager.instance.isPlaying);
			Assert.Equal(0, SaveData.GetMatchCount("QUICK_MATCH"));
			Assert.Equal(0, SaveData.GetMatchLeaveCount());

			s.Do("tap Btn_League", "wait 1", "tap Btn_NextMatch", "tap Btn_Fight");
			s.Until(() => GameManager.instance.CheckGameState(GameManager.GameStateID.FIGHTING), 10);
			// Half the HP lost: the condition drops by 15 (30 for all of it).
			Constants.instance._enableAI = false;
			GameManager.instance.player.curHP = GameManager.instance.player.maxHP / 2;
			s.Do("key Escape");
			Assert.Contains("Leaving counts as a loss (you have left 0 times; 3 is the limit). Leave?", s.Show());
			s.Do("tap Btn_Yes", "wait 1");
			Assert.Contains("[Panel_Main_Village]", s.Show());
			Assert.Equal(1, SaveData.GetMatchLeaveCount());
			Assert.Equal(1, SaveData.GetLeagueLosingStreaks());
			Assert.Equal(1, GameManager.leagueManager.player.lose);
			Assert.Equal(2, GameManager.leagueManager.curRound);
			Assert.Equal(85, SaveData.GetCondition());
		}
	}

	/// <summary>
	/// The mega punch choice: an untrained one leads to the skill shop; once learned there, choosing it
	/// equips it (J16). The data has a single mega punch, so both cases are played on it.
	/// </summary>
	[Fact]
	public void UntrainedMegaPunchLeadsToTheShop_ALearnedOneIsEquipped()
	{
		using (Session s = Registered())
		{
			s.Enter("Btn_Stats", "[Panel_Main_Stats]");
			s.Do("tap Btn_MegaPunch", "tap Skill_DragonUppercut");
			Assert.Contains("You have not learned this one. Go to the skill shop?", s.Show());
			s.Do("tap Btn_Yes", "wait 1");
			Assert.Contains("[Panel_Main_Shop_Skill]", s.Show());
			Assert.Equal(-1, SaveData.GetMegaPunchSkill());

			s.Do("tap Skill_DragonUppercut", "tap Btn_BuySkill");
			s.Until("Purchase complete.");
			Assert.Null(GameManager.instance.player.megaPunchData);
			s.Do("tap Btn_OK", "tap Btn_SkillsBack", "wait 1", "tap Btn_Stats", "wait 1", "tap Btn_MegaPunch");
			// A learned but unequipped mega punch is noticed first.
			Assert.Contains("You have learned a mega punch", s.Show());
			s.Do("tap Btn_OK", "tap Skill_DragonUppercut");
			Assert.Equal(10, SaveData.GetMegaPunchSkill());
			Assert.Same(Constants.instance.GetMegaPunchData(0), GameManager.instance.player.megaPunchData);
		}
	}

	//=============================================================================
	// Rules
	//=============================================================================
	[Fact]
	public void PurchasesAreRefusedWithoutTheMoney_TheLevel_OrTheStats()
	{
		using (Session s = Registered())
		{
			s.Enter("Btn_Items", "[Panel_Main_Item]");
			// Black gloves need level 3.
			s.Do("tap Btn_Gloves", "tap Item_BlackGlove(Clone)", "tap Btn_Buy");
			s.Until("This needs level 3. Buy a level?");
			s.Do("tap Btn_No");
			// Samurai gloves come only in their set.
			s.Do("tap Item_SamuraiGloves(Clone)", "tap Btn_Buy");
			s.Until("This is sold only as part of its set.");
			s.Do("tap Btn_OK");
			Assert.False(SaveData.IsItemPurchased(3) || SaveData.IsItemPurchased(6));

			// Gold spent down to less than the set costs.
			s.Do("tap Btn_ItemsBack", "tap Btn_Sets", "tap Item_SamuraiSet(Clone)");
			SaveData.SetMoney(false, 500);
			s.Do("tap Btn_Buy");
			s.Until("Not enough gold. Buy gold?");
			Assert.False(SaveData.IsItemPurchased(6));
			Assert.Equal(500, SaveData.GetMoney(false));
		}
	}

	[Fact]
	public void SkillLevelsNeedTheirStats_AndStopAtTheTop()
	{
		using (Session s = Registered())
		{
			s.Enter("Btn_Skills", "[Panel_Main_Shop_Skill]");
			// Feinting needs Jab 6: refused, then learned once trained; it has a single level.
			s.Do("tap Skill_Feinting(Clone)", "tap Btn_BuySkill");
			s.Until("Your stats are too low for this. Go and train?");
			Assert.Equal(0, SaveData.GetSkillLevel(1));
			s.Do("tap Btn_Yes", "wait 1");
			Assert.Contains("[Panel_Main_Play_Career_Training]", s.Show());
			s.Do("tap Item_TrainingJab(Clone)", "tap Btn_BuyTraining", "wait 1", "tap Btn_BuyTraining", "wait 1", "tap Btn_BuyTraining", "wait 1");
			Assert.Equal(6, SaveData.GetUpgrade().jab);

			s.Do("tap Btn_TrainingBack", "wait 1", "tap Btn_Skills", "wait 1", "tap Skill_Feinting(Clone)", "tap Btn_BuySkill");
			s.Until("Purchase complete.");
			s.Do("tap Btn_OK");
			Assert.Equal(1, SaveData.GetSkillLevel(1));
			Assert.Contains("Text_Price: Top level", s.Show());
			Assert.DoesNotContain("Btn_BuySkill", s.Show());
		}
	}

	/// <summary>Past the total stat cap (here through friend power) worn gloves add nothing to Jab, and take nothing.</summary>
	[Fact]
	public void AnItemPastTheTotalStatCapAddsNothing()
	{
		Session s = Registered();
		try
		{
			SaveData.SetItemPurchased(2, true);
			SaveData.SetWearedItemID((int)ShopItemInfo.ItemType.GLOVES, 2);
			SaveData.SetLevelStatus(new StatUpgradeInfo(100, 100, 90, 100, 100));
			SaveData.SetFriendPower(new StatUpgradeInfo(15, 0, 0, 0, 0));
			s = s.Restart();
			Assert.Equal(90, GameManager.instance.player.upgrades.jab);
			s.Enter("Btn_Stats", "[Panel_Main_Stats]");
			Assert.Contains("Data_Jab: 90", s.Show());
		}
		finally
		{
			s.Dispose();
		}
	}

	[Fact]
	public void LevelUpStopsAtTheTopLevel()
	{
		using (Session s = Registered())
		{
			SaveData.SetLevel(Constants.instance.maxLevel);
			s.Enter("Btn_Stats", "[Panel_Main_Stats]");
			s.Do("tap Btn_LevelUp");
			Assert.Contains("You are at the top level.", s.Show());
		}
	}

	/// <summary>
	/// A season ranks by points (3 a KO, 2 a decision); only the champion is paid the prize and its items
	/// and opens the next level, a locked level cannot be started, and a non-champion is encouraged.
	/// </summary>
	[Fact]
	public void OnlyTheChampionTakesThePrizeAndTheNextLevel()
	{
		using (Session s = Registered())
		{
			LeagueManager league = GameManager.leagueManager;
			GameManager.instance.NewLeague("SilverLeague", 1);
			Assert.Equal(0, league.leagueLevel);
			Assert.Equal(3, league.numRound);
			for (int i = 0; i < 3; ++i)
				league.OnGameOver(false, false);
			Assert.True(league.isAwarding);
			Assert.NotEqual(0, league.player.rankingIndex);
			Assert.Equal(0, league.CalcPrizeMoney());
			Assert.Equal(0, SaveData.GetLeagueLevel("SilverLeague"));

			GameManager.instance.NewLeague("SilverLeague", 0);
			league.OnGameOver(true, true);
			league.OnGameOver(true, false);
			league.OnGameOver(true, true);
			Assert.Equal(0, league.player.rankingIndex);
			Assert.Equal(8, league.player.points);
			Assert.Equal(1000, league.CalcPrizeMoney());
			Assert.Equal(1, SaveData.GetLeagueLevel("SilverLeague"));
			int gold = SaveData.GetMoney(false);
			league.OnAwardingEnd();
			s.Do("wait 0.5");
			Assert.Equal(gold + 1000, SaveData.GetMoney(false));
			Assert.True(SaveData.IsItemPurchased(4));
			Assert.True(league.finished);
		}
	}

	//=============================================================================
	// Helpers
	//=============================================================================
	/// <summary>A new start, registered, at the main menu, with the tutorial seen.</summary>
	static Session Registered()
	{
		Session s = new Session();
		s.Do("wait 3", "tap Btn_OK", "type Input_Name boxer", "tap Btn_Next", "tap Japan", "tap Btn_Next", "tap Btn_OK");
		Assert.Contains("[Panel_Main_Village]", s.Show());
		SaveData.SetShowTutorial(false);
		return s;
	}

	/// <summary>Registered, the silver league open, a season begun: at its ranking.</summary>
	static Session InLeague()
	{
		Session s = Registered();
		SaveData.SetLeagueUnlocked("SilverLeague", true);
		SaveData.SetNewestLeague(string.Empty);
		SaveData.SetNoticeNew("SilverLeague", false);
		s = s.Restart();
		s.Do("tap Btn_League", "tap Btn_SilverLeague", "tap Btn_LeagueStart", "wait 1");
		Assert.Contains("[Panel_Main_Play_Career]", s.Show());
		return s;
	}


	/// <summary>The league's next match, won by a KO, and back to the league's ranking.</summary>
	static void LeagueMatch(Session s)
	{
		s.Do("tap Btn_NextMatch", "wait 0.5");
		Assert.Contains("[Panel_Main_Play_Career_NextMatch]", s.Show());
		s.Do("tap Btn_Fight");
		WinByKO(s);
	}

	/// <summary>Once the fight is on, the enemy is all but out and an uppercut ends it; the result's popups
	/// are closed and Next is tapped.</summary>
	static void WinByKO(Session s)
	{
		Constants.instance._enableAI = false;
		s.Until(() =>
		{
			if (GameManager.instance.CheckGameState(GameManager.GameStateID.FIGHTING))
			{
				GameManager.instance.enemy.curDP = 1.0f;
				GameManager.instance.enemy.curHP = 0.0f;
				s.Do("button PlayerUppercut -1");
			}
			return s.Show().Contains("Text: WIN");
		}, 30);
		s.Until(() => { s.Do("tap Btn_OK"); return s.Show().Contains("Btn_ResultNext: Next"); }, 30);
		s.Do("tap Btn_ResultNext", "wait 1");
	}
}
