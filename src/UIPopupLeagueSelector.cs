/*
 * Popup for choosing the silver or gold league. OnEnable retries until the panel has started,
 * takes the first two entries of Constants.instance.leagues once, then for each league sets its
 * toggle and enables it only when unlocked, and writes a description. Unlocked leagues show their
 * level and ranking count; locked ones show the boxer needed to unlock them. The menu handlers
 * check the unlock again before closing the popup and opening the league.
 */
using UnityEngine;

public class UIPopupLeagueSelector : UIPanel
{
	/// <summary>
	/// Toggle state indices passed to SetToggleState: 0 for on, 1 for off.
	/// </summary>
	private int BTN_ON = 0;
	private int BTN_OFF = 1;

	public UISpriteTextStateToggleBtn _silverLeagueToggle;
	public UISpriteTextStateToggleBtn _goldLeagueToggle;

	public SpriteText _silverLeagueText;
	public SpriteText _goldLeagueText;

	protected bool isRunLeague;

	protected LeagueInfo _silverLeague;
	protected LeagueInfo _goldLeague;

	private void OnEnable()
	{
		if (!m_started)
		{
			Invoke("OnEnable", 0.01f);
			return;
		}

		LeagueManager leagueManager = GameManager.leagueManager;

		// Filled only on the first enable; index 0 is used as silver and index 1 as gold.
		if (_silverLeague == null || _goldLeague == null)
		{
			_silverLeague = Constants.instance.leagues [0];
			_goldLeague = Constants.instance.leagues [1];
		}

		SetLeagueDesc (_silverLeague, _silverLeagueToggle, _silverLeagueText);
		SetLeagueDesc (_goldLeague, _goldLeagueToggle, _goldLeagueText);
	}

	private void SetLeagueDesc(LeagueInfo league, UISpriteTextStateToggleBtn button, SpriteText desc)
	{
		// A null league leaves its button and text unchanged.
		if ( league == null )
			return;

		bool unlocked = SaveData.GetLeagueUnlocked (league.id);

		if (button != null)
		{
			// A locked league is shown off and its button is also disabled, not just restyled.
			button.SetToggleState( unlocked ? BTN_ON : BTN_OFF );
			button.controlIsEnabled = unlocked;
		}
		
		if (desc != null)
		{
			desc.Text = GetLeagueDesc (league);
		}
	}

	private string GetLeagueDesc(LeagueInfo league)
	{
		bool unlocked = SaveData.GetLeagueUnlocked (league.id);
		string desc = string.Empty;

		if (unlocked)
		{
			string templ = StringTable.instance.GetItem (StringTable.StringId.WorldSeries_LeagueRecord);
			string leagueLevel = LeagueManager.GetLeagueLevelString (SaveData.GetLeagueLevel (league.id));
			int rankingCount = LeagueManager.GetLeagueRankingCount (league.id, 0);
			desc = string.Format (templ, leagueLevel, rankingCount);
		}
		else
		{
			string leagueBoxer = GameManager.theAssociation.GetDisplayName (league.boxerForUnlock);
			string templ = StringTable.instance.GetItem (StringTable.StringId.WorldSeries_LockedLeague);
			desc = string.Format (templ, leagueBoxer);
		}

		return desc;
	}

	private void OnMenuGoldLeague()
	{
		// A click on a locked league does nothing, checked against SaveData directly rather than
		// the button state.
		if (!SaveData.GetLeagueUnlocked (_goldLeague.id))
			return;
	
		// The selector popup is ended before the league menu is opened.
		GUIEventHandler.instance.EndPopup();
		GUIEventHandler.instance.OnMenuGoldLeague();
	}

	private void OnMenuSilverLeague()
	{
		if (!SaveData.GetLeagueUnlocked (_silverLeague.id))
			return;

		GUIEventHandler.instance.EndPopup();
		GUIEventHandler.instance.OnMenuSilverLeague();
	}

	private void Close()
	{
		GUIEventHandler.instance.EndPopup();
	}
}
