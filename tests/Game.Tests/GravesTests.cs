using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The graves (J12): the endless zombie fight from the main menu, its score and its records.</summary>
public class GravesTests
{
	[Fact]
	public void FromTheStartGravesKnockDownsScore_TheNextZombieComesIn_APlayerKnockDownEndsIt_TheBestIsSavedAndRanked()
	{
		using (Session s = new Session())
		{
			s.Do("wait 3", "tap Btn_OK", "type Input_Name ghoul", "tap Btn_Next", "tap France(Clone)", "tap Btn_Next", "tap Btn_OK");
			// Game Center opens the graveyard; the menu shows it once it comes back (from the quick match, which
			// unlocks the mode).
			s.Do("tap Btn_GameCenter", "tap Btn_Yes", "tap Btn_QuickMatch");
			ClosePopups(s);
			s.Do("tap Btn_QuickMatchBack", "wait 1");
			Assert.True(SaveData.IsGameCenterOn());
			Assert.True(PubMode.unlocked);
			HSPStandIn.AddLineFriend("Alice", "mid-alice", 2);

			StartGraves(s);
			Assert.Contains("Name2P: Alice", s.Show());
			Athlete first = GameManager.instance.enemy;
			first.curDP = 1.0f;
			s.Do("button PlayerUppercut -1");
			s.Until(() => State(GameManager.GameStateID.FIGHTING) && s.Show().Contains("Graves_Downs: 1"), 10);
			Athlete second = GameManager.instance.enemy;
			Assert.NotSame(first, second);
			Assert.Equal(second.maxHP, second.curHP);
			Assert.DoesNotContain("Name2P: Alice", s.Show());

			// The zombie knocks the player down: the end.
			GameManager.instance.player.curDP = 1.0f;
			Constants.instance._enableAI = true;
			second.EnableAI(true);
			s.Until(() => s.Show().Contains("Btn_GravesNext: Next"), 30);
			string result = s.Show();
			int score = int.Parse(Regex.Match(result, "Result_Score: (\\d+)").Groups[1].Value);
			Assert.True(score > 0, result);
			Assert.Contains("Result_Downs: 1", result);
			Assert.Contains("NewRecord_Score: New record!", result);
			Assert.Equal(score, SaveData.GetGravesBestScore());
			Assert.Equal(1, SaveData.GetGravesBestDownCount());

			s.Do("tap Btn_GravesNext", "wait 2");
			string panel = s.Show();
			Assert.Contains("[Panel_Main_Play_Zombie]", panel);
			Assert.Contains("BestScore: " + score, panel);
			Assert.Matches("Rank: 1\n  Name: \\w+\n  Score: .*" + score, panel);
		}
	}

	/// <summary>
	/// A punch scores by its kind; a knock-down adds the down bonus times the downs so far, and the time bonus when
	/// it comes inside the window the opponent began with (20 s for the first, 19 s for the next); each
	/// next zombie has more health.
	/// </summary>
	[Fact]
	public void ScoreIsPunchesPlusDownBonusTimesDowns_PlusTheTimeBonusOnlyInsideTheWindow_AndEachZombieIsTougher()
	{
		using (Session s = Graves())
		{
			float firstHP = GameManager.instance.enemy.maxHP;
			KnockDown(s, 1);
			// An uppercut (30), the first down (100 x 1), inside its window (500).
			Assert.Contains("Graves_Score: 630", s.Show());
			Assert.True(GameManager.instance.enemy.maxHP > firstHP);

			s.Do("wait 20");
			Assert.DoesNotContain("Graves_TimeBonus", s.Show());
			KnockDown(s, 2);
			// 630 + an uppercut (30) + the second down (100 x 2), with no time bonus.
			Assert.Contains("Graves_Score: 860", s.Show());
		}
	}

	/// <summary>A later run that does less shows no new record and keeps the bests.</summary>
	[Fact]
	public void AWeakerRunKeepsTheBestsAndShowsNoNewRecord()
	{
		using (Session s = Graves())
		{
			KnockDown(s, 1);
			int best = EndRun(s);
			Assert.Contains("NewRecord_Score: New record!", s.Show());
			s.Do("tap Btn_GravesNext", "wait 2");

			Constants.instance._enableAI = false;
			s.Do("tap Btn_GravesStart");
			s.Until(() => State(GameManager.GameStateID.FIGHTING), 10);
			Assert.True(EndRun(s) < best);
			string result = s.Show();
			Assert.Contains("Result_Downs: 0", result);
			Assert.DoesNotContain("New record!", result);
			Assert.Equal(best, SaveData.GetGravesBestScore());
			Assert.Equal(1, SaveData.GetGravesBestDownCount());
		}
	}

	//=============================================================================
	// Helpers
	//=============================================================================
	/// <summary>A new player with Game Center on, in the graves fight against a zombie without its AI.</summary>
	static Session Graves()
	{
		Session s = new Session();
		s.Do("wait 3", "tap Btn_OK", "type Input_Name ghoul", "tap Btn_Next", "tap France(Clone)", "tap Btn_Next", "tap Btn_OK");
		SaveData.EnableGameCenter(true);
		s.Do("tap Btn_Options", "tap Btn_Back", "wait 1");
		StartGraves(s);
		return s;
	}

	/// <summary>From the main menu: the graves panel (past its first-time notes), then its fight.</summary>
	static void StartGraves(Session s)
	{
		s.Do("tap Btn_Graveyard");
		ClosePopups(s);
		Assert.Contains("[Panel_Main_Play_Zombie]", s.Show());
		Constants.instance._enableAI = false;
		s.Do("tap Btn_GravesStart");
		s.Until(() => State(GameManager.GameStateID.FIGHTING), 10);
	}

	/// <summary>An uppercut knocks the zombie down; the next one comes in.</summary>
	static void KnockDown(Session s, int downs)
	{
		GameManager.instance.enemy.curDP = 1.0f;
		s.Do("button PlayerUppercut -1");
		s.Until(() => State(GameManager.GameStateID.FIGHTING) && s.Show().Contains("Graves_Downs: " + downs), 10);
	}

	/// <summary>The zombie knocks the player down; returns the result's score once it has counted up.</summary>
	static int EndRun(Session s)
	{
		GameManager.instance.player.curDP = 1.0f;
		Constants.instance._enableAI = true;
		GameManager.instance.enemy.EnableAI(true);
		s.Until(() => s.Show().Contains("Btn_GravesNext: Next"), 30);
		return int.Parse(Regex.Match(s.Show(), "Result_Score: (\\d+)").Groups[1].Value);
	}

	static void ClosePopups(Session s)
	{
		s.Until(() =>
		{
			if (s.Show().Contains("[Popup_MessageBox]"))
				s.Do("tap Btn_OK");
			return !s.Show().Contains("[Popup_MessageBox]");
		}, 10);
	}

	static bool State(GameManager.GameStateID id)
	{
		return GameManager.instance.CheckGameState(id);
	}
}
