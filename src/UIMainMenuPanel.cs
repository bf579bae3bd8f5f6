/*
 * Runs the main menu panel. On enable, it asks the service for its launching state: Available
 * requests gift and promotion checks and marks the panel dirty, and any other state shows an error
 * box that retries or quits. Update redraws the button states, the arcade and league mode texts
 * and the new icons once for each raised dirty flag. This check raises the flag, and so do the
 * purchase, gift and CPI messages. Init caches the child text, icon and boost components that
 * these redraws use.
 */
using UnityEngine;

public class UIMainMenuPanel : UIPanel
{	
	public GameObject _ArcadeMenu;
	public GameObject _LeagueMenu;

	public UIButton graveyard;

	public UIButton[] buttonLeague;
	public GameObject[] ballonLeague;
	
	public SpriteTextHelper _HelperVersion;

	public UIButton _dailyEventButton;
	protected PlayMakerFSM _dailyEventFsm;

	protected bool _dailyAttended;

	/// <summary>
	/// Batches refresh requests: several messages in one frame cause one redraw in Update.
	/// </summary>
	protected bool dirty;
	
	protected SpriteText[] textArcadeMenu;
	protected SpriteText[] textLeagueMenu;
	protected ShowHideNewIcon[] iconNews;
	protected UIBoostIcon[] boostIcons;

	private void OnEnable()
	{
		// Skipped until the base panel has started, since Init must have cached the child
		// components first.
		if (m_started == false) return;
		AudienceManager.instance.Show(false);
		WeekEventManager.instance.blockAttend = false;
		HSPHelper.Instance.CheckServiceProperties(delegate(HSPServiceProperties.HSPLaunchingState? service_state)
		{
			// Only the Available launching state allows the refresh; any other state, including no
			// value, shows an error box instead.
			if (service_state.HasValue == true && service_state.Value == HSPServiceProperties.HSPLaunchingState.Available)
			{
				HSPHelper.Instance.requestRalratiaCPI();
				if (HSPHelper.Instance != null)
					HSPHelper.Instance.CheckGiftItem();

				dirty = true;
			}
			else
			{
				dirty = false;

				string errString = HSPHelper.Instance.HSPLaunchingStateHandling(service_state);
				// Both buttons of the error box use the same callback: a wait-and-return-to-menu
				// retry, or quitting the app for HardBlock.
				UnManagedMessageBox.Callback func = PreCheckServiceState;
				if (service_state.HasValue == true && service_state.Value == HSPServiceProperties.HSPLaunchingState.HardBlock)
				{
					func = CommonAction.Quit;
				}
				UnManagedMessageBox.instance.Begin(func, func, string.Empty, errString, UnManagedMessageBox.MessageType.OK);
			}
		});
	}

	void PreCheckServiceState()
	{
		// Cancels any pending GotoMainMenu first, so repeated errors leave only one call, due 3 s
		// after the latest one.
		GUIEventHandler.instance.CancelInvoke("GotoMainMenu");

		// MessageType.NONE shows the wait message with no close button.
		UnManagedMessageBox.instance.Begin(null, null, string.Empty, 
			StringTable.instance.GetItem(StringTable.StringId.EventService_Common_Wait_Message),
			UnManagedMessageBox.MessageType.NONE);

		GUIEventHandler.instance.Invoke("GotoMainMenu", 3.0f);
	}

	protected override void Init()
	{
		base.Init();

		// An unassigned menu object leaves its text array null; the update methods check for that.
		if (null != _ArcadeMenu)
			textArcadeMenu = _ArcadeMenu.GetComponentsInChildren<SpriteText>();
		if (null != _LeagueMenu)
			textLeagueMenu = _LeagueMenu.GetComponentsInChildren<SpriteText>();

		iconNews = GetComponentsInChildren<ShowHideNewIcon>();
		boostIcons = GetComponentsInChildren<UIBoostIcon>();
		
		if (null != _HelperVersion)
			_HelperVersion.Refresh(Constants.bundleVersion);
	}
	
	void Update()
	{
		if (m_started == false) return;
		
		if (dirty)
		{
			// Runs in this order once, then clears the flag; later messages raise it again.
			UpdateButtonStates();
			UpdateArcadeModeText();
			UpdateLeagueModeText();
			UpdateNewIcons();

			dirty = false;
		}
	}

	private void OnCheckGiftItemEnd()
	{
		NoticeNewCheck();	
	}

	private void NoticeNewCheck()
	{
		if(GameManager.instance.curGameMode.modeID == GameModeID.MENU)
		{
			bool isArcadeNotice = SaveData.GetNoticeNew("ArcadeMode");
			bool isLeagueNotice = SaveData.GetNoticeNew("LeagueMode");
			bool isPubNotice = SaveData.GetNoticeNew("PubMode");

			// A pending "new" notice for any of the three modes skips the automatic event check.
			if(isArcadeNotice == true || isLeagueNotice == true || isPubNotice == true) return;

			GUIEventHandler.instance.AutoEventCheck();
		}
	}

	void UpdateLeagueModeText()
	{
		LeagueManager leagueManager = GameManager.leagueManager;
		// No league name or a finished league shows the select prompt; otherwise the name gets an
		// award, final or round suffix.
		string str = leagueManager.leagueName;		
		if (string.IsNullOrEmpty(str))
		{
			str = StringTable.instance.GetItem(StringTable.StringId.Menu_Main_LeagueSelect);
		}
		else if (!leagueManager.finished)
		{
			if (leagueManager.isAwarding)
			{
				str += StringTable.instance.GetItem(StringTable.StringId.Menu_Main_Career_Desc_Award);
			}
			else if (leagueManager.isChampionship)
			{
				str += StringTable.instance.GetItem(StringTable.StringId.Menu_Main_Career_Desc_Final);
			}
			else
			{
				// The round format receives curRound as {0} and numRound as {1}, for example 3 and
				// 8.
				string format = StringTable.instance.GetItem(StringTable.StringId.Menu_Main_Career_Desc);
				int curRound = leagueManager.curRound;
				int numRound = leagueManager.numRound;
				str += string.Format(format, curRound, numRound);
			}
		}
		else
		{
			str = StringTable.instance.GetItem(StringTable.StringId.Menu_Main_LeagueSelect);
		}

		// textLeagueMenu stays null when _LeagueMenu is unassigned; then there is no text to set.
		if (null == textLeagueMenu) return;

		foreach( SpriteText text in textLeagueMenu )
		{
			text.Text = str;
		}
	}
	void UpdateArcadeModeText()
	{
		if (textArcadeMenu == null) return;

		string str = StringTable.instance.GetItem(StringTable.StringId.Menu_Main_Play_Exhibition);
		if (GameManager.theAssociation.isClearAll)
		{
			str += StringTable.instance.GetItem(StringTable.StringId.Menu_Main_Play_Exhibition_Desc_Complete);
		}
		else
		{
			// Custom boxers are excluded: 20 boxers with 2 custom and 5 cleared passes (5, 18) to
			// the format.
			int boxerCount = GameManager.theAssociation.boxerCount - GameManager.theAssociation.customBoxerCount;
			int clearCount = GameManager.theAssociation.clearCount;
			string format = StringTable.instance.GetItem(StringTable.StringId.Menu_Main_Play_Exhibition_Desc);
			str += string.Format(format, clearCount, boxerCount);
		}

		foreach( SpriteText text in textArcadeMenu )
		{
			text.Text = str;
		}
	}
	/// <summary>
	/// For a league index: an empty name leaves the sprites unchanged, and the suffix is added only
	/// when that index's league is the current unfinished one.
	/// </summary>
	void UpdateLeagueModeText(int index, SpriteText[] sprites)
	{
		string str = LeagueManager.GetLeagueNameString(index);
		if (string.IsNullOrEmpty(str)) return;

		LeagueInfo info = Constants.GetLeagueInfo(index);
		if (info != null && info.id == GameManager.leagueManager.leagueID && GameManager.leagueManager.finished == false)
		{
			if (GameManager.leagueManager.isAwarding)
			{
				str += StringTable.instance.GetItem(StringTable.StringId.Menu_Main_Career_Desc_Award);
			}
			else if (GameManager.leagueManager.isChampionship)
			{
				str += StringTable.instance.GetItem(StringTable.StringId.Menu_Main_Career_Desc_Final);
			}
			else
			{
				string format = StringTable.instance.GetItem(StringTable.StringId.Menu_Main_Career_Desc);
				int curRound = GameManager.leagueManager.curRound;
				int numRound = GameManager.leagueManager.numRound;
				str += string.Format(format, curRound, numRound);
			}
		}

		foreach( SpriteText text in sprites )
		{
			text.Text = str;
		}
	}	
	
	void UpdateButtonStates()
	{
		// Only the first league's button is driven here, by whether that league is unlocked; the
		// graveyard button follows the Game Center setting.
		LeagueInfo beginner = Constants.instance.leagues[0];
		bool state = SaveData.GetLeagueUnlocked(beginner.id);
		UpdateButtonState(buttonLeague[0], state);
		UpdateButtonState(graveyard, SaveData.IsGameCenterOn());
	}
	void UpdateButtonState(UIButton button, bool enable)
	{
		if (null == button) return;
		button.controlIsEnabled = enable;
	}	

	void UpdateNewIcons()
	{
		if (iconNews == null) return;

		foreach( ShowHideNewIcon icon in iconNews )
		{
			icon.Refresh();
		}
	}

	/// <summary>
	/// Purchase, gift and CPI messages only raise the flag; the redraw happens in the next Update.
	/// </summary>
	private void OnPurchaseLevelUpSuccess()
	{
		dirty = true;
	}
	private void OnPurchaseSuccess()
	{
		dirty = true;
	}
	private void OnCheckGiftItem()
	{
		dirty = true;
	}
	private void OnGetCPI()
	{
		dirty = true;
	}

	private void OnBeginPopup()
	{
	}

	private void OnEndPopup()
	{
	}	
}
