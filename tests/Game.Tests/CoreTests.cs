using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The start: login, the first run's registration, the main menu, the options and quitting.</summary>
public class CoreTests
{
	/// <summary>Registers the player Rocky from Japan and closes the success popup.</summary>
	static void Register(Session s, string name)
	{
		s.Do("tap Btn_OK", "type Input_Name " + name, "tap Btn_Next", "tap Japan", "tap Btn_Next");
	}

	[Fact]
	public void FirstRunRegistersThenMainMenuAndRestartGoesStraightThere()
	{
		Session s = new Session();
		try
		{
			Assert.Contains("Welcome! Tell us your name and country to start.", s.Show());
			Register(s, "Rocky");
			Assert.Contains("You are registered.", s.Show());
			s.Do("tap Btn_OK");
			string menu = s.Show();
			Assert.Contains("[Panel_Main_Village]", menu);
			// The new mode's badge, until the mode is visited.
			Assert.Contains("Btn_QuickMatch: Quick Match (0/4 beaten) NEW", menu);
			Assert.DoesNotContain("[Popup_MessageBox]", menu);
			Assert.Equal("rocky", SaveData.GetPlayerName());
			Assert.Equal("jp", SaveData.GetPlayerCountry());

			// The platform holds a gift of 5 cash: the next main menu grants it and says so.
			s.Dispose();
			File.AppendAllText(Path.Combine(s.dataPath, "HSP.txt"), "gift\tC5\n");
			s = new Session(s.dataPath);
			menu = s.Show();
			Assert.Contains("[Panel_Main_Village]", menu);
			Assert.DoesNotContain("Welcome!", menu);
			Assert.Equal("rocky", GameManager.instance.player.name);
			Assert.Contains("Message: A gift for you: 5 Cash.", menu);
			Assert.Contains("Text_Cash: 15", menu);
			s.Do("tap Btn_NoticeOK");
			s.Enter("Btn_QuickMatch", "[Panel_Main_Play_Exhibition]");
			s.Do("key Escape", "wait 1");
			Assert.Contains("Btn_QuickMatch: Quick Match (0/4 beaten)\n", s.Show());
		}
		finally
		{
			s.Dispose();
		}
	}

	/// <summary>
	/// A name is 1 to 10 letters: a refused one keeps the name panel and saves nothing, and one typed in its
	/// place goes on; a good one is saved before the country is asked, and the player is registered only once
	/// the country is chosen.
	/// </summary>
	[Fact]
	public void NameLengthIsLimited()
	{
		using (Session s = new Session())
		{
			s.Do("tap Btn_OK", "tap Btn_Next");
			Assert.Contains("Your name must be 1 to 10 letters long.", s.Show());
			s.Do("tap Btn_OK");
			Assert.Equal("Unknown", SaveData.GetPlayerName());

			s.Do("type Input_Name Abcdefghij", "tap Btn_Next");
			Assert.Contains("[PanelPlayerCountry]", s.Show());
			Assert.Equal("abcdefghij", SaveData.GetPlayerName());
			Assert.False(SaveData.IsPlayerRegistered());

			s.Do("tap Btn_Back", "type Input_Name Abcdefghijk", "tap Btn_Next");
			string shown = s.Show();
			Assert.Contains("Your name can be at most 10 letters long.", shown);
			Assert.Contains("[PanelPlayerName]", shown);
			Assert.Equal("abcdefghij", SaveData.GetPlayerName());
			Assert.False(SaveData.IsPlayerRegistered());

			s.Do("tap Btn_OK", "type Input_Name rocky", "tap Btn_Next");
			Assert.Contains("[PanelPlayerCountry]", s.Show());
			Assert.Equal("rocky", SaveData.GetPlayerName());
		}
	}

	[Fact]
	public void OptionsTogglesPersist()
	{
		Session s = new Session();
		try
		{
			Register(s, "Rocky");
			s.Do("tap Btn_OK", "tap Btn_Options");
			string options = s.Show();
			Assert.Contains("Btn_Music: [On]", options);
			Assert.Contains("Text_Version: Version 1.0.0", options);
			s.Do("tap Btn_Music", "tap Btn_Tutorial", "tap Btn_Back");
			Assert.Contains("[Panel_Main_Village]", s.Show());

			s = s.Restart();
			Assert.False(Option.instance.bgmON);
			Assert.True(Option.instance.soundON);
			Assert.False(SaveData.IsShowTutorial());
			s.Do("tap Btn_Options");
			options = s.Show();
			Assert.Contains("Btn_Music: [Off]", options);
			Assert.Contains("Btn_Sound: [On]", options);
			Assert.Contains("Btn_Tutorial: [Off]", options);
		}
		finally
		{
			s.Dispose();
		}
	}

	/// <summary>Back on the main menu asks before quitting: No goes on, Yes quits.</summary>
	[Fact]
	public void QuitAsksFirst()
	{
		using (Session s = new Session())
		{
			Register(s, "Rocky");
			s.Do("tap Btn_OK", "key Escape");
			Assert.Contains("Quit the game?", s.Show());
			s.Do("tap Btn_No");
			Assert.False(Engine.quitRequested);
			Assert.DoesNotContain("Quit the game?", s.Show());
			Assert.Equal(1f, Time.timeScale);

			s.Do("key Escape", "tap Btn_Yes");
			Assert.True(Engine.quitRequested);
		}
	}
}
