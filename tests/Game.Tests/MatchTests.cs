using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Quick match, the fight, the tutorial and the result (J4-J7), played as the start plays them, and the
/// fight's rules they rest on.
/// </summary>
public class MatchTests
{
	//=============================================================================
	// Jobs
	//=============================================================================
	[Fact]
	public void FirstQuickMatchRunsEveryTutorialStepThenTheRound_ALaterOneHasNone()
	{
		string data;
		using (Session s = Registered())
		{
			data = s.dataPath;
			Assert.True(SaveData.IsShowTutorial());
			// Dragon Uppercut learned and chosen: the mega punch lesson's own punch gives way to it after the lessons.
			SaveData.SetSkillLevel(10, 1);
			SaveData.SetMegaPunchSkill(10);
			StartQuickMatch(s);
			s.Until("Punch with the jab");
			s.Do("tap Btn_TutorialNext");
			Lesson(s, "Left jab!", "button PlayerJab -1");
			Lesson(s, "Right jab!", "button PlayerJab 1");
			Lesson(s, "Left hook!", "button PlayerHook -1");
			Lesson(s, "Right hook!", "button PlayerHook 1");
			Lesson(s, "Left uppercut!", "button PlayerUppercut -1");
			Lesson(s, "Right uppercut!", "button PlayerUppercut 1");
			s.Until("Now defend");
			s.Do("tap Btn_TutorialNext");
			Lesson(s, "Guard!", "button Guard");
			Lesson(s, "Weave left!", "button WeevingRight");
			Lesson(s, "Weave right!", "button WeevingLeft");
			s.Until("Rage!");
			Lesson(s, "Mega punch!", "button PlayerMegaPunch");

			s.Until(() => State(GameManager.GameStateID.FIGHTING), 10);
			Assert.DoesNotContain("[PopupTutorial]", s.Show());
			Assert.Contains("Round: Round 1/3", s.Show());
			Assert.False(SaveData.IsShowTutorial());
			Assert.Same(Constants.instance.GetMegaPunchData(0), GameManager.instance.player.megaPunchData);
		}

		using (Session s = new Session(data))
		{
			s.Do("wait 3");
			StartQuickMatch(s);
			s.Until(() => State(GameManager.GameStateID.FIGHTING), 10);
			Assert.DoesNotContain("[PopupTutorial]", s.Show());
		}
	}

	/// <summary>The advanced weave lesson (a right uppercut to weave under, then the counter) asks for the weave it takes.</summary>
	[Fact]
	public void TheAdvancedWeaveLessonAsksForTheWeaveItTakes()
	{
		using (Session s = Registered())
		{
			TutorialAttribute lesson = new TutorialAttribute();
			lesson._state = TutorialStateMachine.eTutorialState.TUTORIAL_WEAVINGADVANCE;
			((GameObject)ResourceManager.instance.FindResourceWithTag("PopupTutorial")).GetComponent<Tutorial>()._lessons = new TutorialAttribute[] { lesson };
			StartQuickMatch(s);
			Lesson(s, "Weave right!", "button WeevingLeft");
			Lesson(s, "Right uppercut!", "button PlayerUppercut 1");
			s.Until(() => State(GameManager.GameStateID.FIGHTING), 10);
		}
	}

	[Fact]
	public void QuickMatchFoughtToAResultSavesTheRecordAndPays_ThenNextMatch()
	{
		using (Session s = Registered())
		{
			SaveData.SetShowTutorial(false);
			int gold = SaveData.GetMoney(false);
			StartQuickMatch(s);
			Assert.Contains("Name2P: Tiger", s.Show());
			for (int i = 0; i < 400 && !s.Show().Contains("[Panel_Result]"); ++i)
				s.Do("button PlayerJab -1", "button PlayerHook 1", "button PlayerUppercut -1");

			string shown = s.Show();
			bool won = shown.Contains("Text: WIN");
			Assert.True(won || shown.Contains("Text: LOSE"), shown);
			int win, lose;
			SaveData.GetMatchRecord("Tiger", out win, out lose);
			Assert.Equal(won ? 1 : 0, win);
			Assert.Equal(won ? 0 : 1, lose);
			Assert.Equal(won, SaveData.GetBoxerUnlocked("Pierre"));
			Assert.True(SaveData.GetMoney(false) > gold);
			Assert.True(SaveData.GetExp() > 0);

			// The popups (a boxer unlocked), then the NEXT button; next brings back the quick match panel.
			s.Until(() => { s.Do("tap Btn_OK"); return s.Show().Contains("Btn_ResultNext: Next"); }, 20);
			s.Do("tap Btn_ResultNext", "wait 1");
			Assert.Contains("[Panel_Main_Play_Exhibition]", s.Show());
			Assert.DoesNotContain("Text: WIN", s.Show());
		}
	}

	[Fact]
	public void ALevelUpAtTheResultShowsItsPopupsBeforeNext()
	{
		// One point short of level 2 when the match starts.
		using (Session s = Fight(99))
		{
			GameManager.instance.enemy.curDP = 1.0f;
			GameManager.instance.enemy.curHP = 0.0f;
			s.Do("button PlayerUppercut -1");
			s.Until("Level up! Spend", 20);
			s.Do("tap Btn_OK");
			s.Until("[PopupStatusUpgrade]");
			s.Do("tap Btn_UpJab", "tap Btn_OK");
			Assert.Equal(1, SaveData.GetLevelStatus().jab);
			Assert.Equal(2, SaveData.GetLevel());
			s.Until(() => { s.Do("tap Btn_OK"); return s.Show().Contains("Btn_ResultNext: Next"); }, 20);
		}
	}

	/// <summary>Beating the last boxer not yet beaten grants the quick match's prize, shown in the clear-all popup.</summary>
	[Fact]
	public void BeatingEveryBoxerGrantsThePrizeInTheClearAllPopup()
	{
		Session s = Registered();
		try
		{
			foreach (string boxer in new string[] { "Tiger", "Pierre", "Jones" })
			{
				SaveData.SetBoxerUnlocked(boxer, true);
				SaveData.SetMatchRecord(boxer, 1, 0);
			}
			SaveData.SetBoxerUnlocked("Acosta", true);
			SaveData.SetShowTutorial(false);
			s = s.Restart();
			Constants.instance._enableAI = false;
			StartQuickMatch(s);
			s.Until(() => State(GameManager.GameStateID.FIGHTING), 10);
			Assert.Equal("Acosta", GameManager.instance.enemy.name);
			GameManager.instance.enemy.curDP = 1.0f;
			GameManager.instance.enemy.curHP = 0.0f;
			s.Do("button PlayerUppercut -1");
			// The result's popups are closed until the clear-all one.
			s.Until(() =>
			{
				if (s.Show().Contains("You have beaten every boxer!"))
					return true;
				s.Do("tap Btn_OK");
				return false;
			}, 30);
			Assert.Contains("Item_StarBelt(Clone): Star Belt", s.Show());
			Assert.True(SaveData.IsItemPurchased(15));
		}
		finally
		{
			s.Dispose();
		}
	}

	//=============================================================================
	// The fight's rules
	//=============================================================================
	[Fact]
	public void APunchIsGuardedForAFifthOfItsDPAndNoHP_DodgedForNothing_AnUppercutBreaksTheGuard()
	{
		using (Session s = Fight())
		{
			Athlete enemy = GameManager.instance.enemy;
			enemy.Guard();
			float dp = enemy.curDP;
			s.Do("button PlayerJab -1", "wait 1");
			Assert.Equal(dp - 4.0f * 0.2f, enemy.curDP, 3);
			Assert.Equal(enemy.maxHP, enemy.curHP);

			dp = enemy.curDP;
			s.Do("button PlayerUppercut -1", "wait 1");
			Assert.Equal(dp - 8.0f, enemy.curDP, 3);
			Assert.Equal(enemy.maxHP - 8.0f * 0.5f, enemy.curHP, 3);

			dp = enemy.curDP;
			enemy.Weaving(true);
			s.Do("button PlayerJab -1");
			Assert.Equal(dp, enemy.curDP);
			Assert.Equal(1, enemy.record.calcTotalSuccessWeavingCount);
		}
	}

	/// <summary>A guard held by the key or on its button takes a punch on the guard and drops when let go.</summary>
	[Fact]
	public void AHeldGuardTakesAPunchUntilItIsLetGo()
	{
		using (Session s = Fight())
		{
			Athlete player = GameManager.instance.player;
			foreach (string hold in new string[] { "hold Guard 3", "hold Btn_Guard 3" })
			{
				float dp = player.curDP;
				bool guarding = false;
				player.StartCoroutine(PunchThenLook(() => guarding = player.CheckState(Athlete.StateID.GUARD)));
				s.Do(hold);
				Assert.True(guarding, hold);
				Assert.True(player.curDP < dp);
				Assert.Equal(player.maxHP, player.curHP);
				Assert.False(player.CheckState(Athlete.StateID.GUARD));
			}
		}
	}

	/// <summary>A guard or a weave still held on its button at the bell ends with the panel: the guard drops, and
	/// touch input is back for the next round.</summary>
	[Fact]
	public void AGuardOrWeaveHeldOnItsButtonAtTheBellEndsWithThePanel()
	{
		using (Session s = Fight())
		{
			Assert.True(GameObject.Find("Btn_Guard").GetComponent<UIGuardButton>().Press());
			s.Do("wait 1");
			Assert.True(GameManager.instance.player.CheckState(Athlete.StateID.GUARD));
			s.Until("Round: Round 2/3", 60);
			Assert.False(GameManager.instance.player.CheckState(Athlete.StateID.GUARD));
			Assert.True(InputManager.instance.usingTouches);

			Assert.True(GameObject.Find("Btn_WeaveLeft").GetComponent<UIWeavingButton>().Press());
			Assert.False(InputManager.instance.usingTouches);
			s.Until("Round: Round 3/3", 60);
			Assert.True(InputManager.instance.usingTouches);
		}
	}

	/// <summary>A second in, the enemy jabs; a second later, look.</summary>
	static System.Collections.IEnumerator PunchThenLook(Action look)
	{
		yield return new WaitForSeconds(1);
		GameManager.instance.enemy.Attack(Athlete.NewActionID.JAB_L);
		yield return new WaitForSeconds(1);
		look();
	}

	[Fact]
	public void AMegaPunchInRageThrowsItsPunchesAndFinishesWithItsDamage()
	{
		using (Session s = Fight())
		{
			Athlete player = GameManager.instance.player;
			Athlete enemy = GameManager.instance.enemy;
			SkillAttribute skill = Array.Find(GameManager.instance.skillManager._skills, k => eSkillType.MEGAPUNCH == k.type);
			// The opponent's chain is not the player's best combo.
			enemy.SetMegaPunch(skill, 1);
			enemy.rageGauge = 1.0f;
			enemy.MegaPunch();
			s.Until(() => State(GameManager.GameStateID.FIGHTING) && player.curDP < player.maxHP, 5);
			Assert.Equal(0, GameManager.instance.maxComboHit);

			player.SetMegaPunch(skill, 1);
			player.rageGauge = 1.0f;
			Assert.True(player.isMegaPunchActive);
			Assert.Contains("Btn_MegaPunch: Mega Punch", s.Show());

			float dp = enemy.curDP, hp = enemy.curHP;
			s.Do("button PlayerMegaPunch");
			Assert.True(State(GameManager.GameStateID.MEGA_PUNCH));
			s.Until(() => State(GameManager.GameStateID.FIGHTING), 5);
			// 30 DP at level 1 (+10%), half of it from HP too.
			Assert.Equal(dp - 33.0f, enemy.curDP, 2);
			Assert.Equal(hp - 16.5f, enemy.curHP, 2);
			Assert.False(player.isRage);
			Assert.False(player.isMegaPunchActive);
		}
	}

	[Fact]
	public void AKnockDownIsCounted_TheBoxerGetsUpWithTheHPLeft_OrWithNoneLeftIsKnockedOut()
	{
		using (Session s = Fight())
		{
			Athlete enemy = GameManager.instance.enemy;
			enemy.curDP = 1.0f;
			s.Do("button PlayerJab -1");
			Assert.True(enemy.down);
			Assert.False(State(GameManager.GameStateID.WAITING));
			enemy.curHP = enemy.maxHP;
			float hp = enemy.curHP;
			s.Until(() => State(GameManager.GameStateID.WAITING), 5);
			// Full HP: he is sure to get up, after about 3 s, with the HP the count left (about 70%).
			s.Until(() => State(GameManager.GameStateID.FIGHTING), 10);
			Assert.Equal(1, enemy.downCount);
			Assert.InRange(enemy.curHP, 0.65f * hp, 0.7f * hp);
			Assert.InRange(enemy.curDP, enemy.curHP, enemy.curHP + 1.0f);

			enemy.curHP = 1.0f;
			enemy.curDP = 1.0f;
			s.Do("button PlayerUppercut -1");
			s.Until("Text: WIN", 10);
			Assert.Equal(1, SaveData.GetMatchResults("QUICK_MATCH")[0]);
		}
	}

	[Fact]
	public void WithNoKnockOutTheDecisionAfterTheLastRoundGoesToTheBoxerWithMoreDPLeft()
	{
		using (Session s = Fight())
		{
			s.Do("button PlayerJab -1");
			s.Until("[Panel_InGame_Corner]", 40);
			s.Until("Round: Round 2/3", 15);
			// Back from the corner, the quick match's panel shows without the graves texts.
			Assert.DoesNotContain("Graves_Score", s.Show());
			s.Until("Text: WIN", 120);
			Assert.Equal(3, GameManager.instance.curRound);
			int[] results = SaveData.GetMatchResults("QUICK_MATCH");
			Assert.Equal(0, results[0]);
			Assert.Equal(1, results[2]);
		}
	}

	/// <summary>A decision lost without landing a punch still pays the offense's base quarter, at its lowest grade.</summary>
	[Fact]
	public void ADecisionWithTheOpponentUntouchedPaysTheOffenseBase()
	{
		using (Session s = Fight())
		{
			GameManager.instance.enemy.Attack(Athlete.NewActionID.JAB_L);
			s.Until("Text: LOSE", 200);
			int money, grade;
			GameManager.instance.CalcMatchRewardMoney(GameManager.instance.player, eRewardType.OFFENSE, out money, out grade);
			Assert.Equal(GameManager.instance.fightMoney / 4, money);
			Assert.Equal(4, grade);
		}
	}

	/// <summary>Leaving a match for the main menu unloads the panels loaded at run time (the registration's).</summary>
	[Fact]
	public void LeavingAMatchForTheMainMenuUnloadsTheRuntimePanels()
	{
		using (Session s = Fight())
		{
			Assert.Contains(Engine.AllObjects(), go => "PanelPlayerName" == go.name);
			s.Do("key Escape", "tap Btn_Yes", "wait 3");
			Assert.Contains("[Panel_Main_Village]", s.Show());
			Assert.DoesNotContain(Engine.AllObjects(), go => "PanelPlayerName" == go.name);
		}
	}

	//=============================================================================
	// Helpers
	//=============================================================================
	/// <summary>A new start, registered, at the main menu.</summary>
	static Session Registered()
	{
		Session s = new Session();
		s.Do("wait 3", "tap Btn_OK", "type Input_Name boxer", "tap Btn_Next", "tap France(Clone)", "tap Btn_Next", "tap Btn_OK");
		Assert.Contains("[Panel_Main_Village]", s.Show());
		return s;
	}

	/// <summary>A quick match against the first boxer (the enemy's AI off), in its first round's fight.</summary>
	static Session Fight(int exp = 0)
	{
		Session s = Registered();
		SaveData.SetShowTutorial(false);
		SaveData.SetExp(exp);
		Constants.instance._enableAI = false;
		StartQuickMatch(s);
		s.Until(() => State(GameManager.GameStateID.FIGHTING), 10);
		return s;
	}

	/// <summary>From the main menu: the quick match panel (past its first-time notes), then the fight.</summary>
	static void StartQuickMatch(Session s)
	{
		s.Enter("Btn_QuickMatch", "[Panel_Main_Play_Exhibition]");
		s.Do("tap Btn_MatchStart");
	}

	/// <summary>A lesson: its notice comes up and the command typed for it.</summary>
	static void Lesson(Session s, string notice, string command)
	{
		s.Until(notice);
		s.Do(command);
	}

	static bool State(GameManager.GameStateID id)
	{
		return GameManager.instance.CheckGameState(id);
	}
}
