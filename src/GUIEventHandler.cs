/*
 * Routes UI button and system events to the game manager, the panel manager and popup panels, and
 * shows message boxes for shop, training, league, registration and daily-event results. Awake
 * stores the component in a static instance so other code can reach it. Panels that are not wired
 * in the scene are made on demand from resources by GetRuntimePanel, cached by name in
 * runtimePanels and parented under the panel manager; UnloadRuntimePanels destroys every cached
 * panel except the shown panel and the open popup. BeginPopup and EndPopup keep the single
 * _CurrentPopup and the shared backdrop in step, and notify the current panel with OnBeginPopup
 * and OnEndPopup. Trips to the shop save prevMode and prevPanelName so that OnShopItemBack can
 * return the player to where they came from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Private handlers that nothing in this class calls, such as OnLeftJab or OnMainPlay, run only
/// when they are reached by name through Unity messaging or Invoke. Renaming one of them
/// disconnects it without any compile error.
/// </summary>
public class GUIEventHandler : MonoBehaviour
{
	public UIManager _uiManager;
	/// <summary>
	/// Some methods read the current panel through this field and others through
	/// UIPanelManager.instance. Their results agree only while both point to the same manager.
	/// </summary>
	public UIPanelManager _uiPanelManager;
	
	/// <summary>
	/// Set by the matching hook down handler and cleared by the up handler, so it stays true while
	/// that hook button is held.
	/// </summary>
	protected bool _downedHookLeft;
	protected bool _downedHookRight;

	// sub panels
	public UIPanelBase _mainMenuPanel;				// 메인 메뉴 패널
	
	// ui
	public UIAdPanel				_adPanel;				// 광고 ui
	public MainStatsUI				_mainStatsUI;			// 메인메뉴의 status ui
	public InGameVsUI				_InGameVS;				// ingame의 vs ui
	public WorldSeriesUI			_WorldSeriesUI;			// 월드 시리져의 대전표 ui
	public RankingUI				_RankingUI;				// 랭킹 ui
	public InGameDownUI				_InGameDown;			// ingame중 다운카운트 ui
	public FightResultUI			_FightResult;			// 월드시리즈의 승패 ui
	public FightResultNextUI		_FightResultNext;		// 승패의 다음 페이지
	public RegisterUI				_RegisterUI;			// 회원가입 ui
	public MainStatsUI				_MenuStats;				// 무투가 확인 패널
	public MatchInfoUI				_matchExhibition;		// 시합정보 보여주는 패널
	public MatchInfoUI				_matchCareer;			// 월드 시리즈 시합정보 보여주는 패널
	
	public UIPanelBase				_popupBuyFull;			// free 버전이 풀버전 구입을 요청하는 패널
	public UIPopupStatus			_popupStatus;			// 파라미터 업그레이드 패널
	protected UIPopupAchievementInfo _popupAchievement;		// 업적 설명 팝업
	protected UIPanelBase			_popupLevelup;			// 레벨업 팝업
	protected UIPopupSkillUnlocked	_popupUnlockedSkills;	// 스킬 획득 알림 팝업
	protected UIPopupUnlockedItems	_popupUnlockedItems;	// 아이템 획득 알림 팝업
	protected UIPanelBase			_popupSkillSelect;		// 스킬 선택 팝업
	protected UIPopupSkillUpgrade	_popupSkillUpgrade;		// 스킬 업그레이드 팝업
	
	/// <summary>
	/// The shop item that the buy, training and duplicated-set handlers act on. OnMainItemBuy and
	/// OnTrainingBuy cast it to UIShopItem, so on those paths it must hold that type.
	/// </summary>
	protected UIListItem			_selectedShopItem;

	public GameMoneyTextMesh		_curGameMoney;
	public UpgradeStatsUpdater		_curStatsUpdater;
	protected TrainingPointTextMesh	_curTrainingPoint;
	
	/// <summary>
	/// Alternates between showing an ad and going on. On the free app, the first retry or next
	/// press sets the flag and starts the ad panel, which calls the same handler back by name. That
	/// second call finds the flag set, clears it and proceeds.
	/// </summary>
	protected bool _showAD;
	/// <summary>
	/// Read from save data once in Start. It swaps which weave direction the left and right jab
	/// buttons produce.
	/// </summary>
	protected bool _invertWeavingKey;
	
	/// <summary>
	/// Shared backdrop that BeginPopup shows behind popups and EndPopup dismisses. It may be
	/// unassigned, and every use checks for null.
	/// </summary>
	public UIPanelBase				_PopupBgPanel;
	/// <summary>
	/// The one popup that BeginPopup treats as open; opening a different one dismisses this one
	/// first. Only EndPopup clears it. It also decides how the back button behaves, keeps
	/// UnloadRuntimePanels from destroying it, and stops a pause from opening the exit prompt.
	/// </summary>
	protected UIPanelBase			_CurrentPopup;
	
	/// <summary>
	/// Set to the first or second entry of Constants.instance.leagues by the silver and gold league
	/// handlers. It stays null until one of them runs, and two handlers return early while it is
	/// null.
	/// </summary>
	protected string _SelectedLeague;

	protected UIPanelBase		_panelRegisterName;
	protected UIPanelBase		_panelRegisterCountry;

	protected UIPanelBase		_popupBuyCoinBoost;
	protected UIPanelBase		_popupBuyXpBoost;
	
	protected UIPanelBase		_popupBuyCoin;
	protected UIPanelBase		_popupBuyCash;

	/// <summary>
	/// Awake sets this to the most recent handler. Several methods call through it instead of this,
	/// and those calls reach the same object only while one handler exists.
	/// </summary>
	public static GUIEventHandler instance = null;

	/// <summary>
	/// Return point saved by GotoStore. OnShopItemBack brings this panel in after a non-menu return
	/// and then empties it.
	/// </summary>
	protected string			prevPanelName;
	protected GameModeID		prevMode;
	/// <summary>
	/// True while an account mapping request is pending. OnLogin ignores presses until
	/// OnMappingAccountResult clears it, so the listener is added once per request.
	/// </summary>
	protected bool				dirtyGuard;

	/// <summary>
	/// Cache of panels made from resources. Each is keyed by its resource tag, and GetRuntimePanel
	/// also gives the panel object that name.
	/// </summary>
	protected Dictionary<string, UIPanelBase> runtimePanels = new Dictionary<string, UIPanelBase>();
	
	public UIPanelBase mainMenuPanel	{ get { return _mainMenuPanel; } }
	public FightResultUI fightResult	{ get { return _FightResult; } }
	public FightResultNextUI fightResultNext { get { return _FightResultNext; } }
	public RankingUI rankingUI			{ get { return _RankingUI; } }
	public WorldSeriesUI worldSeriesUI	{ get { return _WorldSeriesUI; } }
	public RegisterUI registerUI		{ get { return _RegisterUI; } }
	public MatchInfoUI matchExhibition	{ get { return _matchExhibition; } }
	public MatchInfoUI matchCareer		{ get { return _matchCareer; } }
	public MainStatsUI mainStatsUI		{ get { return _mainStatsUI; } }

	public UIListItem selectedShopItem { set { _selectedShopItem = value; } get { return _selectedShopItem; } }
	public GameMoneyTextMesh curGameMoneyText { set { _curGameMoney = value; } get { return _curGameMoney; } }
	public UpgradeStatsUpdater curStatsUpdater { set { _curStatsUpdater = value; } get { return _curStatsUpdater; } }
	public TrainingPointTextMesh curTrainingPoint { set { _curTrainingPoint = value; } get { return _curTrainingPoint; } }

	public UIPanelBase currentPopup { get { return _CurrentPopup; } }
	/// <summary>
	/// The first access creates the panel from resources. Later accesses return the cached one.
	/// </summary>
	public UIPanelBase panelRegisterName { get { return GetRuntimePanel("PanelPlayerName"); } }
	public UIPanelBase panelRegisterCountry { get { return GetRuntimePanel("PanelPlayerCountry"); } }

	public string selectedLeague { get { return _SelectedLeague; } }

	/// <summary>
	/// Text longer than maxLength is cut to its first maxLength characters plus two dots, so the
	/// result can be maxLength + 2 long. For example, "Champion" with 5 gives "Champ..". Text of
	/// exactly maxLength comes back unchanged. A null text throws on Length, and a negative
	/// maxLength throws in Substring.
	/// </summary>
	public static string AdjustTextMaxLength(string text, int maxLength)
	{
		return maxLength < text.Length ? text.Substring(0, maxLength) + ".." : text;
	}

	/// <summary>
	/// Finds a prefab by tag in the resource manager and instantiates it under the panel manager's
	/// object. Returns null when the tag finds nothing or finds something that is not a GameObject,
	/// because the as cast then yields null.
	/// </summary>
	public static GameObject CreateFromResource(string tag)
	{
		GameObject prefab = ResourceManager.instance.FindResourceWithTag(tag) as GameObject;
		if (null != prefab)
		{
			GameObject parent = UIPanelManager.instance.gameObject;
			return CommonAction.CreateGameObjectAndAttach(prefab, parent);
		}

		return null;
	}
	
	/// <summary>
	/// Sets the bars at once. The zero duration passed to the six-argument overload makes it skip
	/// the scheduler.
	/// </summary>
	public static void SetPanelProgressValue(Transform panelTM, string uiName, float value)
	{
		SetPanelProgressValue(panelTM, uiName, 0.0f, value, 0, 0);
	}

	/// <summary>
	/// Works on the child found by Transform.Find; if there is no such child, it does nothing. With
	/// a positive duration and a running scheduler, each bar animates from its own current Value by
	/// the gap to the target. For example, a bar at 0.2 with a target of 0.8 gets start 0.2 and
	/// change 0.6, spread over duration after delay. Otherwise every bar takes the value at once.
	/// </summary>
	public static void SetPanelProgressValue(Transform panelTM, string uiName, float value, float delay, float duration)
	{
		Transform childTM = panelTM.Find(uiName);
		if (null == childTM)
			return;
		
		// GetComponents looks only at the child itself, not its descendants, so bars nested deeper
		// are left alone.
		Component[] progressBars = childTM.GetComponents(typeof(UIProgressBar));
		
		if (0 < duration && null != Scheduler.instance)
		{
			Scheduler scheduler = Scheduler.instance;
			foreach (UIProgressBar pkg in progressBars)
			scheduler.AddPeriodOperation(new SetProgressBarValue(pkg, pkg.Value, value - pkg.Value, 0, -1), delay, duration);
		}
		else
		{
			foreach (UIProgressBar pkg in progressBars)
			pkg.Value = value;
		}
	}

	/// <summary>
	/// Like the five-argument version, except that every bar animates from the given start instead
	/// of its own current value. With start 0 and value 0.5, the change passed is 0.5. Without a
	/// positive duration or a scheduler, start is ignored and the bars take the value directly.
	/// </summary>
	public static void SetPanelProgressValue(Transform panelTM, string uiName, float start, float value, float delay, float duration)
	{
		Transform childTM = panelTM.Find(uiName);
		if (null == childTM)
			return;
		
		Component[] progressBars = childTM.GetComponents(typeof(UIProgressBar));
		
		if (0 < duration && null != Scheduler.instance)
		{
			Scheduler scheduler = Scheduler.instance;
			foreach (UIProgressBar pkg in progressBars)
			scheduler.AddPeriodOperation(new SetProgressBarValue(pkg, start, value - start, 0, -1), delay, duration);
		}
		else
		{
			foreach (UIProgressBar pkg in progressBars)
			pkg.Value = value;
		}
	}

	/// <summary>
	/// Writes the string into each TextMesh on the named child itself, not its descendants. A
	/// missing child is ignored.
	/// </summary>
	public static void SetPanelText(Transform panelTM, string uiName, string strText)
	{
		Transform childTM = panelTM.Find(uiName);
		if (null == childTM)
			return;
		
		Component[] textMeshes = childTM.GetComponents(typeof(TextMesh));
		
		foreach (TextMesh tm in textMeshes)
			tm.text = strText;
	}

	/// <summary>
	/// Returns the cached panel. On the first request it instead instantiates the resource with
	/// that tag, renames the object to the key, caches it and registers it as a child of the panel
	/// manager. When the resource is missing nothing is cached, so each later call tries again and
	/// returns null.
	/// </summary>
	public UIPanelBase GetRuntimePanel(string name)
	{
		UIPanelBase panel = null;
		if (runtimePanels.TryGetValue(name, out panel) == false)
		{
			GameObject go = CreateFromResource(name);
			if (null != go)
			{
				panel = go.GetComponent<UIPanelBase>();
				// BringInRuntimePanel and ChangeModeWithRuntimePanel hand this key to other
				// managers as a name. The object is therefore given the key as its name in place
				// of whatever name instantiation produced.
				panel.name = name;
				runtimePanels.Add(name, panel);
				UIPanelManager.instance.AddChild(go);
			}
		}

		return panel;
	}

	/// <summary>
	/// Makes sure the panel exists, creating it if needed, before asking the panel manager to bring
	/// it in by name. A missing resource makes this a no-op.
	/// </summary>
	public void BringInRuntimePanel(string panelName)
	{
		UIPanelBase panel = GetRuntimePanel(panelName);
		if (null == panel)
			return;
		
		UIPanelManager.instance.BringIn(panelName);
	}
	
	/// <summary>
	/// Overload for a panel already in hand. Nothing is created or cached.
	/// </summary>
	public void BringInRuntimePanel(UIPanelBase panel)
	{
		if (null == panel)
			return;

		UIPanelManager.instance.BringIn(panel);
	}

	/// <summary>
	/// Creates the panel first so that it exists by the time the mode change receives its name. A
	/// missing resource stops the mode change entirely.
	/// </summary>
	public void ChangeModeWithRuntimePanel(GameModeID mode, string panelName)
	{
		UIPanelBase panel = GetRuntimePanel(panelName);
		if (null == panel)
			return;
		
		panel.name = panelName;
		GameManager.instance.ChangeMode(mode, panelName);
	}

	/// <summary>
	/// Destroys every cached runtime panel except the one the panel manager shows and the open
	/// popup; those two stay cached, so references to them remain valid. Keys are collected first
	/// because a Dictionary cannot be modified while it is being enumerated. For example, with four
	/// cached panels and one of them shown, three are removed from the manager, destroyed and
	/// dropped from the cache, and one key remains.
	/// </summary>
	public void UnloadRuntimePanels()
	{
		List<string> removeKeys = new List<string>();
		UIPanelBase currentPanel = UIPanelManager.instance.CurrentPanel;
		foreach (KeyValuePair<string, UIPanelBase> pair in runtimePanels)
		{
			if (_CurrentPopup == pair.Value || currentPanel == pair.Value)
				continue;

			removeKeys.Add(pair.Key);
			{
				GameObject go = pair.Value.gameObject;
				UIPanelManager.instance.RemoveChild(go);
				GameObject.Destroy(go);
			}
		}

		// When no panel was kept, clearing the whole dictionary gives the same result as removing
		// each collected key.
		if (removeKeys.Count == runtimePanels.Count)
		{
			runtimePanels.Clear();
		}
		else
		foreach (string key in removeKeys)
		{
			runtimePanels.Remove(key);
		}
	}


	/// <summary>
	/// The purchase events are static, so they keep these handlers until OnDisable removes them.
	/// </summary>
	void Start()
	{
		// The jab handlers use this cached value, so the option is read here only once.
		_invertWeavingKey = SaveData.GetInvertWeavingKey();

		PurchaseManager.sPurchaseSuccessful += OnInAppPurchaseSuccessful;
		PurchaseManager.sPurchaseFailed += OnInAppPurchaseFailed;
		PurchaseManager.sPurchaseCancelled += OnInAppPurchaseCancelled;
	}

	void OnDisable()
	{
		PurchaseManager.sPurchaseSuccessful -= OnInAppPurchaseSuccessful;
		PurchaseManager.sPurchaseFailed -= OnInAppPurchaseFailed;
		PurchaseManager.sPurchaseCancelled -= OnInAppPurchaseCancelled;
	}

	/// <summary>
	/// Adds 10000 of the money read with false and 1000 of the money read with true;
	/// OnRegisterBoxer treats true as cash. Then refreshes the shown panel and popup.
	/// </summary>
	void OnTestAction()
	{
		SaveData.AddMoney(false, 10000);
		SaveData.AddMoney(true, 1000);
		BroadcastMessageToCurrentPanel("Refresh");
	}

	/// <summary>
	/// Hides objects by scaling them to zero instead of deactivating them, so they stay active and
	/// their scripts keep running.
	/// </summary>
	void HideByTag(string tag)
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag(tag);
		foreach (GameObject go in gos)
			go.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Stores the static instance first, then trims the scene by tag. During play, objects tagged
	/// iOS are hidden. In the paid app, objects tagged RemoveOnPaidVer are destroyed. Objects
	/// tagged EditorOnly are destroyed. The PlayMaker debug labels and gizmos are turned off.
	/// </summary>
	void Awake()
	{
		instance = this;
		
		if (Application.isPlaying)
		{
			HideByTag("iOS");
		}

		if (SaveData.IsPaidApp())
		{
			CommonAction.SafeDestroyWithTag("RemoveOnPaidVer");
		}

		// GameObject.Find returns only active objects, so an inactive PlayMakerGUI object keeps
		// its settings.
		GameObject go = GameObject.Find("PlayMakerGUI");
		if (null != go)
		{
			PlayMakerGUI playMakerGUI = go.GetComponent<PlayMakerGUI>();
			if (null != playMakerGUI)
			{
				playMakerGUI.drawStateLabels = false;
				playMakerGUI.drawGizmos = false;
			}
		}
		
		CommonAction.SafeDestroyWithTag("EditorOnly");
	}

	void OnMegaPunch()
	{
		GameManager.instance.DoMegaPunch();
	}

	/// <summary>
	/// The jab buttons weave rather than punch. Left passes true unless the invert option is set,
	/// which swaps it with the right button.
	/// </summary>
	void OnLeftJab()
	{
		if (_invertWeavingKey)
		{
			GameManager.instance.DoWeaving(false);
		}
		else
		{
			GameManager.instance.DoWeaving(true);
		}
	}
	
	void OnRightJab()
	{
		if (_invertWeavingKey)
		{
			GameManager.instance.DoWeaving(true);
		}
		else
		{
			GameManager.instance.DoWeaving(false);
		}
	}
	
	void OnLeftHook()
	{
	}

	void OnLeftUppercut()
	{
	}

	void OnRightHook()
	{
	}

	void OnLeftHookDown()
	{
		_downedHookLeft = true;
	}

	void OnLeftHookUp()
	{
		_downedHookLeft = false;
	}

	void OnRightHookDown()
	{
		_downedHookRight = true;
	}

	void OnRightHookUp()
	{
		_downedHookRight = false;
	}

	void OnRightUppercut()
	{
	}


	/// 
	/// result
	/// 

	void OnResultRetry()
	{
		// Runs on both passes through this handler, before the ad and after it, so flashes and
		// in-game effects are cleared either way.
		AudienceManager.instance.StopFlashes();
		CommonAction.SafeDestroyWithTag("InGameEffect");
		
		// The paid app restarts the match at once. The free app first starts the ad panel with
		// this handler's name; when it calls back, the set _showAD flag is cleared and the match
		// restarts.
		if (SaveData.IsPaidApp() || _showAD)
		{
			_showAD = false;
			GameManager.instance.curGameMode.ShowHideUI();
			GameManager.instance.curGameMode.OnRetryMatch();
		}
		else
		{
			_showAD = true;
			_adPanel.Begin(this, "OnResultRetry");
		}
	}

	public void OnResultScoreAnimEnd()
	{
		GameManager.instance.curGameMode.OnResultScoreAnimEnd();
	}

	/// <summary>
	/// Ends the game before leaving for the shop. A career match returns to career management
	/// rather than to the match. No panel name is saved, so OnShopItemBack brings in no specific
	/// panel.
	/// </summary>
	public void GotoStoreOnResult()
	{
		AudienceManager.instance.StopFlashes();
		CommonAction.SafeDestroyWithTag("InGameEffect");
		GameManager.instance.EndGame();

		GameModeID mode = GameManager.instance.curGameMode.modeID;
		if (mode == GameModeID.CAREER)
			mode = GameModeID.CAREER_MANAGE;
		GotoStore(mode, string.Empty);
	}
	
	/// <summary>
	/// Saves the current mode and the name of the current panel, so a panel must be shown when this
	/// is called.
	/// </summary>
	public void GotoStore()
	{
		GotoStore(GameManager.instance.curGameMode.modeID, UIPanelManager.instance.CurrentPanel.name);
	}
	
	/// <summary>
	/// Saves the return point for OnShopItemBack, closes any popup and selects shop mode.
	/// </summary>
	protected void GotoStore(GameModeID mode, string panel)
	{
		prevMode = mode;
		prevPanelName = panel;
		EndPopup();
		GameManager.instance.SelectMode(GameModeID.SHOP);
	}

	/// <summary>
	/// Uses the same _showAD alternation as OnResultRetry: the paid app goes straight on, and the
	/// free app goes through the ad panel first.
	/// </summary>
	public void OnResultNext()
	{
		if (SaveData.IsPaidApp() || _showAD)
		{
			_showAD = false;
			GameManager.instance.curGameMode.OnResultNext();
		}
		else
		{
			_showAD = true;
			_adPanel.Begin(this, "OnResultNext");
		}
	}

	/// <summary>
	/// The mode argument is not used. Every limited mode shows the same buy-full-version popup,
	/// which OnPopupFullVer skips in the paid app.
	/// </summary>
	public void OnFreeAppLimit(GameModeID mode)
	{
		OnPopupFullVer();
	}

	/// 
	/// panel
	/// 

	// main menu

	public void OnMainItem()
	{
		// Like the other mode handlers, this sets blockAttend first, so it holds even while a
		// first-time help box interrupts.
		WeekEventManager.instance.blockAttend = true;
		// PopupHelp returns true only the first time, after opening a box whose OK calls this
		// handler again. That second call gets false and continues into the shop.
		if (PopupHelp("Costume", StringTable.StringId.StartupTip_Mode_CostumeStore, OnMainItem))
			return;
		
		FlurryHelper.OnSelectMode(FlurryHelper.eGameMode.MODE_COSTUME_SHOP);
		GameManager.instance.ChangeMode(GameModeID.SHOP);
		SaveData.SetNoticeNew("Costume", false);
	}
	
	public void PurchaseLevelUp()
	{
		GameManager.instance.PurchaseLevelUp();
	}

	/// <summary>
	/// Needs a selection. The hard cast throws if the selected list item is not a UIShopItem.
	/// </summary>
	public void OnMainItemBuy()
	{
		if (null == selectedShopItem)
		{
			Debug.Log("No Selected Item");
			return;
		}
		
		UIShopItem item = (UIShopItem)selectedShopItem;
		GameManager.instance.BuyItem(item.itemInfo);
	}
	
	/// <summary>
	/// Formats the minimum level into the string table text. YES opens the level-up popup and NO
	/// closes the popup. Without a message box instance, nothing is shown.
	/// </summary>
	public void OnShopItemLevelLimit(int minLevel)
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
			return;
		
		string text = StringTable.instance.GetItem(StringTable.StringId.Shop_ItemLevelLmit);
		string levelText = string.Format(text, minLevel);
		msgBox.Begin(PopupLevelUp, EndPopup, string.Empty, levelText, UIMessageBox.MessageType.YESNO);
	}
	
	public void OnShopSkillMaxLevel()
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
			return;

		string text = StringTable.instance.GetItem(StringTable.StringId.Shop_Skill_MaxLevel);
		msgBox.Begin(string.Empty, text);
	}

	public void OnShopSkillStatusLimit()
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
			return;

		string text = StringTable.instance.GetItem(StringTable.StringId.Shop_Skill_StatusLimit);
		msgBox.Begin(OnShopSkillStatusLimitYes, OnShopSkillStatusLimitNo, string.Empty, text, UIMessageBox.MessageType.YESNO);
	}

	/// <summary>
	/// Sends the player to the training panel in menu mode so that the stat requirement can be
	/// trained.
	/// </summary>
	public void OnShopSkillStatusLimitYes()
	{
		ChangeModeWithRuntimePanel(GameModeID.MENU, "Panel_Main_Play_Career_Training");
	}

	public void OnShopSkillStatusLimitNo()
	{
		EndPopup();
	}

	/// <summary>
	/// Raised through the static purchase event. Tells the shown panel and popup to refresh, then
	/// shows the success text; the item argument is not read.
	/// </summary>
	public void OnInAppPurchaseSuccessful(PurchaseItemData item)
	{
		instance.BroadcastMessageToCurrentPanel("OnPurchaseSuccess");
		
		string text = StringTable.instance.GetItem(StringTable.StringId.Shop_InAppPurchase_Success);
		UIMessageBox.instance.Begin(string.Empty, text);
	}
	
	/// <summary>
	/// Shows the text that the purchase event passed in, unchanged.
	/// </summary>
	public void OnInAppPurchaseFailed(string msg)
	{
		UIMessageBox.instance.Begin(string.Empty, msg);
	}
	
	public void OnInAppPurchaseCancelled()
	{
		EndPopup();
	}

	/// <summary>
	/// Unlike BroadcastMessageToCurrentPanel, SendMessage reaches only the current panel's own
	/// object, not its children or the popup. It also requires a receiver, so Unity logs an error
	/// if the panel lacks the method.
	/// </summary>
	public void OnBuySkillSuccess()
	{
		UIPanelBase currentPanel = _uiPanelManager.CurrentPanel;
		if (null != currentPanel)
			currentPanel.SendMessage("OnPurchaseSuccess");
		
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null != msgBox)
		{
			string text = StringTable.instance.GetItem(StringTable.StringId.Shop_Success);
			msgBox.Begin(null, null, string.Empty, text, UIMessageBox.MessageType.OK);
		}
	}
	
	public void OnSelectSkillUntrained()
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null != msgBox)
		{
			string text = StringTable.instance.GetItem(StringTable.StringId.Common_SelectSkill_Untrained);
			msgBox.Begin(OnPopupSelectSkillUntrainedYes, OnPopupSelectSkillUntrainedNo, string.Empty, text, UIMessageBox.MessageType.YESNO);
		}
	}
	
	/// <summary>
	/// YES first switches to the shop through GotoStore, then brings in the skill shop panel.
	/// </summary>
	public void OnPopupSelectSkillUntrainedYes()
	{
		instance.GotoStore();
		instance.BringInShopSkillPanel();
	}
	
	/// <summary>
	/// NO goes back to the skill selection popup.
	/// </summary>
	public void OnPopupSelectSkillUntrainedNo()
	{
		PopupSkillSelect();
	}

	public void OnAlreadyPurchased()
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
			return;

		msgBox.Begin(StringTable.StringId.Shop_AlreadyPurchased);
	}

	public void OnDuplicatedSetItem()
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
			return;

		string text = StringTable.instance.GetItem(StringTable.StringId.Shop_DuplicatedSetItem);
		msgBox.Begin(OnDuplicatedSetItemOK, OnDuplicatedSetItemCancel, string.Empty, text, UIMessageBox.MessageType.YESNO);
	}
	
	/// <summary>
	/// Buys the selected set with the extra true argument. If nothing is selected, or its data is
	/// not a SetItemInfo, the popup just closes.
	/// </summary>
	public void OnDuplicatedSetItemOK()
	{
		SetItemInfo bundled = (null == selectedShopItem) ? null : selectedShopItem.data as SetItemInfo;
		if (bundled == null)
		{
			EndPopup();
			return;
		}

		GameManager.instance.BuyItem(bundled, true);
	}
	
	public void OnDuplicatedSetItemCancel()
	{
		EndPopup();
	}

	public void OnNotAvailableItem()
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
			return;
			
		msgBox.Begin(StringTable.StringId.Shop_NotAvailableItem);
	}
	
	public void OnOnlyForSetItem()
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
			return;

		msgBox.Begin(StringTable.StringId.Shop_SetOnly_POP_Desc);
	}

	/// <summary>
	/// true means cash. YES opens the matching buy popup, and NO returns the message box to the
	/// panel it came from.
	/// </summary>
	public void OnNotEnoughMoney(bool cash)
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
			return;

		if (cash)
		{
			string text = StringTable.instance.GetItem(StringTable.StringId.Shop_NotEnoughCash);
			msgBox.Begin(PopupBuyCash, msgBox.BringInPrevPanel, string.Empty, text, UIMessageBox.MessageType.YESNO);
		}
		else
		{
			string text = StringTable.instance.GetItem(StringTable.StringId.Shop_NotEnoughMoney);
			msgBox.Begin(PopupBuyCoins, msgBox.BringInPrevPanel, string.Empty, text, UIMessageBox.MessageType.YESNO);
		}
	}

	public void OnBoughtBoost()
	{
		BroadcastMessageToCurrentPanel("OnPurchaseSuccess");
		
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null != msgBox)
		{
			msgBox.Begin(StringTable.StringId.Shop_Success);
		}
	}

	/// <summary>
	/// After OK, the current game mode checks for pending notices.
	/// </summary>
	public void OnBoughtItem()
	{
		BroadcastMessageToCurrentPanel("OnPurchaseSuccess");
		
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null != msgBox)
		{
			string text = StringTable.instance.GetItem(StringTable.StringId.Shop_Success);
			msgBox.Begin(GameManager.instance.curGameMode.CheckPopupNotice, null, string.Empty, text, UIMessageBox.MessageType.OK);
		}
	}

	/// <summary>
	/// Trains with the selected item's info, with the same selection precondition and cast as
	/// OnMainItemBuy.
	/// </summary>
	public void OnTrainingBuy()
	{
		if (null == selectedShopItem)
		{
			Debug.Log("No Selected Item");
			return;
		}
		
		UIShopItem item = (UIShopItem)selectedShopItem;
		GameManager.instance.Train(item.itemInfo);
	}

	public void OnTrainingNotAvailable()
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
			return;

		msgBox.Begin(StringTable.StringId.Training_NotAvailable);
	}

	/// <summary>
	/// total selects the message for the overall point cap, which has the cap from Constants
	/// formatted in. Otherwise the per-stat limit text is shown.
	/// </summary>
	public void OnTrainingLimit(bool total)
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
			return;

		string text = string.Empty;
		if (total)
		{
			string pattern = StringTable.instance.GetItem(StringTable.StringId.Training_TotalLimitOver);
			text = string.Format(pattern, Constants.instance._statusTotalPointMax);
		}
		else
		{
			text = StringTable.instance.GetItem(StringTable.StringId.Training_LimitOver);
		}
		
		msgBox.Begin(string.Empty, text);
	}
	
	/// <summary>
	/// Refreshes the training point text if one is registered, then tells the current panel without
	/// a null check, so a panel must be shown. Then it queues a floating text for each changed
	/// stat.
	/// </summary>
	public void OnTrainingSuccess(StatUpgradeInfo before, StatUpgradeInfo after)
	{
		if (null != curTrainingPoint)
			curTrainingPoint.Refresh();
		
		UIPanelManager.instance.CurrentPanel.SendMessage("OnTrainingSuccess");
		
		float start = 0.0f;
		float offset = 1.0f;
		Scheduler scheduler = Scheduler.instance;
		// Walks every stat type from HEALTH up to TOTAL_COUNT. Only stats that changed get a floating
		// text, and each is delayed 1 second after the previous one. For example, three changed
		// stats appear at 0, 1 and 2 seconds.
		for (StatUpgradeInfo.Type type = StatUpgradeInfo.Type.HEALTH; type < StatUpgradeInfo.Type.TOTAL_COUNT; ++type)
		{
			int prev = before.GetValue(type);
			int cur = after.GetValue(type);
			if (prev == cur)
				continue;
			
			// A changed stat with no effect prefab is skipped without taking a time slot, so the
			// next changed stat gets the delay it would have used.
			GameObject textObject = Constants.instance.textEffectsTraining.GetValue(type);
			if (null == textObject)
				continue;
			
			// Passes the difference. A rise from 12 to 15 passes 3.
			string change = GameEventHandler.GetTrainingResultString(type, cur - prev);
			TextEffectOperation textOpr = new TextEffectOperation(textObject, Constants.instance.guiCamera, change, false);
			scheduler.AddOperation(textOpr, start);
			start += offset;
		}
	}

	public void OnStatusUpgrade()
	{
		BroadcastMessageToCurrentPanel("OnStatusUpgrade");
	}


	/// 
	/// help popup
	/// 
	public bool PopupHelp(string helpName, StringTable.StringId helpString, UIMessageBox.Callback func)
	{
		string text = StringTable.instance.GetItem(helpString);
		return PopupHelp(helpName, text, func);
	}

	public bool PopupHelp(string helpName, string helpString, UIMessageBox.Callback func)
	{
		// Shows each help name at most once. Its ShowHelp/ key is set to 1 before the box opens,
		// and any positive count returns false so the caller goes on. On the first call, OK runs
		// func and the other button closes the popup, and the true result tells the caller to stop
		// for now. For example, OnMainItem passes Costume, gets true, and runs again from OK, this
		// time getting false.
		string helpKey = string.Format("ShowHelp/{0}", helpName);

		int curValue = SaveData.GetEventCount(helpKey);
		if (0 < curValue)
			return false;
		
		SaveData.SetEventCount(helpKey, 1);
		UIMessageBox.instance.Begin(func, EndPopup, string.Empty, helpString, UIMessageBox.MessageType.OK);

		return true;
	}


	/// 
	/// play mode
	/// 
	void OnMainPlay()
	{
		// Loads the association data when it exists, then shows the play panel.
		if (GameManager.theAssociation != null)
		GameManager.theAssociation.Load();
		
		BringInPlayPanel();
	}

	void OnMenuQuickMatch()
	{
		WeekEventManager.instance.blockAttend = true;
		// The new-mode notice is cleared before the help check, so it goes away even when the help
		// box interrupts.
		SaveData.SetNoticeNew("ArcadeMode", false);
		if (PopupHelp("ArcadeMode", StringTable.StringId.StartupTip_Mode_Arcade, OnMenuQuickMatch))
			return;
		
		FlurryHelper.OnSelectMode(FlurryHelper.eGameMode.MODE_ARCADE);
		GameManager.instance.ChangeMode(GameModeID.QUICK_MATCH);
	}

	public void OnMenuPubMode()
	{
		WeekEventManager.instance.blockAttend = true;
		SaveData.SetNoticeNew("PubMode", false);
		// The help key and the notice key differ, GraveyardMode and PubMode, and are kept as
		// separate save entries.
		if (PopupHelp("GraveyardMode", StringTable.StringId.StartupTip_Mode_Graveyard, OnMenuPubMode))
			return;
		
		FlurryHelper.OnSelectMode(FlurryHelper.eGameMode.MODE_ZOMBIE);
		ChangeModeWithRuntimePanel(GameModeID.PUB_MODE, "Panel_Main_Play_Zombie");
	}

	bool CheckPubModeAvailable()
	{
		if (PubMode.unlocked)
			return true;
		
		UIMessageBox.instance.Begin(StringTable.StringId.Menu_Main_Play_Pub, StringTable.StringId.Menu_Main_Play_Pub_Unlock);
		return false;
	}

	/// <summary>
	/// Closes the popup, turns the game service setting on and tries entering the mode again.
	/// </summary>
	public void OnMenuPubModeEnableGameCenter()
	{
		EndPopup();
		SaveData.EnableGameCenter(true);
		OnMenuPubMode();
	}

	public void OnMenuShopSkill()
	{
		WeekEventManager.instance.blockAttend = true;
		if (PopupHelp("Skill", StringTable.StringId.StartupTip_Mode_SkillStore, OnMenuShopSkill))
			return;
		
		FlurryHelper.OnSelectMode(FlurryHelper.eGameMode.MODE_SKILL_SHOP);
		ChangeModeWithRuntimePanel(GameModeID.MENU, "Panel_Main_Shop_Skill");
		// Schedules RequestRalratiaGift by name one second later. Invoke needs the exact method
		// name, so renaming that method silently stops this call.
		Invoke("RequestRalratiaGift", 1.0f);
	}

	public void OnMenuTraining()
	{
		WeekEventManager.instance.blockAttend = true;
		if (PopupHelp("Training", StringTable.StringId.StartupTip_Mode_TrainingCenter, OnMenuTraining))
			return;
		
		FlurryHelper.OnSelectMode(FlurryHelper.eGameMode.MODE_TRAINING);
		ChangeModeWithRuntimePanel(GameModeID.MENU, "Panel_Main_Play_Career_Training");
		Invoke("RequestRalratiaGift", 1.0f);
	}

	private void RequestRalratiaGift()
	{
		HSPHelper.Instance.requestRalratiaCPI();
	}

	/// <summary>
	/// A return to MENU goes through ChangeToMenuMode. Any other mode is selected again, the saved
	/// panel, if any, is brought in and its name cleared, and prevMode resets to MENU so that a
	/// later back press leads to the menu.
	/// </summary>
	public void OnShopItemBack()
	{
		if (prevMode == GameModeID.MENU)
			GameManager.instance.ChangeToMenuMode();
		else
		{
			GameManager.instance.SelectMode(prevMode);

			if (!string.IsNullOrEmpty(prevPanelName))
			{
				UIPanelManager.instance.BringIn(prevPanelName);
				prevPanelName = string.Empty;
			}

			prevMode = GameModeID.MENU;
		}
	}

	/// <summary>
	/// Picks the first configured league, so leagues needs at least one entry. An empty leagueID
	/// opens the new-league popup; otherwise league mode resumes.
	/// </summary>
	public void OnMenuSilverLeague()
	{
		_SelectedLeague = Constants.instance.leagues[0].id;
		if (GameManager.leagueManager.leagueID == string.Empty)
		{
			OnLeagueNew();
		}
		else
		{
			GameManager.instance.ChangeToLeagueMode();
		}
	}

	public void OnMenuLeagueInfo()
	{
		UIPopupLeagueAward.instance.Begin(GameManager.leagueManager.rewardItems);
	}

	/// <summary>
	/// Returns false after handling the first league flagged as new: it offers that league's unlock
	/// help and clears both its flag and the LeagueMode flag. Because PopupHelp shows each id once,
	/// a league whose help was already seen only has its flags cleared, and the caller still stops.
	/// Returns true only when no league is flagged.
	/// </summary>
	public bool CheckLeagueHelpPopup()
	{
		foreach (LeagueInfo info in Constants.instance.leagues)
		{
			if (SaveData.GetNoticeNew(info.id))
			{
				string text = string.Format(StringTable.instance.GetItem(StringTable.StringId.WorldSeries_LeagueUnlocked), info.displayName);
				PopupHelp(info.id, text, OnMenuLeagueSelect);
				SaveData.SetNoticeNew(info.id, false);
				SaveData.SetNoticeNew("LeagueMode", false);
				return false;
			}
		}
		
		return true;
	}

	/// <summary>
	/// The help box's OK re-enters this handler, which passes the check once the flags are cleared.
	/// </summary>
	public void OnMenuLeagueSelect()
	{
		WeekEventManager.instance.blockAttend = true;
		if (!CheckLeagueHelpPopup())
			return;
		
		LeagueManager leagueManager = GameManager.leagueManager;
		// With no league, or a finished one, the player chooses in the league select popup. An
		// active SilverLeague or GoldLeague resumes directly, and any other id does nothing.
		if (leagueManager.leagueID == string.Empty || leagueManager.finished)
		{
			UIPanelBase panel = GetRuntimePanel("Panel_Popup_LeagueSelect");
			BeginPopup(panel);
		}
		else if (leagueManager.leagueID == "SilverLeague")
		{
			OnMenuSilverLeague();
		}
		else if (leagueManager.leagueID == "GoldLeague")
		{
			OnMenuGoldLeague();
		}
	}

	/// <summary>
	/// Picks the second configured league, so leagues needs at least two entries.
	/// </summary>
	public void OnMenuGoldLeague()
	{
		_SelectedLeague = Constants.instance.leagues[1].id;
		if (GameManager.leagueManager.leagueID == string.Empty)
		{
			OnLeagueNew();
		}
		else
		{
			GameManager.instance.ChangeToLeagueMode();
		}
	}

	/// <summary>
	/// While an award is pending, switches to award mode and returns true.
	/// </summary>
	public bool CheckLeagueAwarding()
	{
		LeagueManager league = GameManager.leagueManager;
		if (league.isAwarding)
		{
			GameManager.instance.ChangeToAwardMode();
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Returns false with the full-version popup when career is not playable.
	/// </summary>
	public bool CheckLeagueAvailable()
	{
		if (!GameManager.instance.IsPlayable(GameModeID.CAREER))
		{
			OnFreeAppLimit(GameModeID.CAREER);
			return false;
		}
		
		// Stops at the first locked league and shows its message, so true requires every
		// configured league to be unlocked.
		foreach (LeagueInfo info in Constants.instance.leagues)
		{
			if (!SaveData.GetLeagueUnlocked(info.id))
			{
				PopupLeagueLocked(info.id);
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Returns false when the league is finished; otherwise resumes league mode and returns true.
	/// </summary>
	public bool CheckLeagueContinue()
	{
		LeagueManager league = GameManager.leagueManager;
		if (league.finished)
			return false;

		GameManager.instance.ChangeToLeagueMode();
		return true;
	}

	/// <summary>
	/// Closes any open popup first, then asks with the league's display name. YES abandons the
	/// league and returns to the menu.
	/// </summary>
	public void PopupLeagueAbandon()
	{
		LeagueManager league = GameManager.leagueManager;
		UIMessageBox msgBox = UIMessageBox.instance;
		
		EndPopup();

		string text = StringTable.instance.GetItem(StringTable.StringId.WorldSeries_AbandonWarning);
		string caption = string.Format(text, league.leagueInfo.displayName);
		msgBox.Begin(OnLeagueAbandon, EndPopup, string.Empty, caption, UIMessageBox.MessageType.YESNO);
	}

	/// <summary>
	/// The message names the boxer that unlocks the league, looked up through that boxer's string
	/// id.
	/// </summary>
	public void PopupLeagueLocked(string id)
	{
		EndPopup();
		
		LeagueInfo info = Constants.instance.GetLeagueInfo(id);
		string text = StringTable.instance.GetItem(StringTable.StringId.WorldSeries_LockedLeague);
		string caption = string.Format(text, StringTable.instance.GetItem(Athlete.EnemyNameToStringId(info.boxerForUnlock)));
		UIMessageBox.instance.Begin(string.Empty, caption);
	}

	public void OnLeagueAbandon()
	{
		GameManager.instance.AbandonLeague();
		GameManager.instance.ChangeToMenuMode();
	}
	
	/// <summary>
	/// The text gets the league name and its level string. YES closes the popup and resumes the
	/// league.
	/// </summary>
	public void PopupLeagueContinue()
	{
		EndPopup();
		
		string title = StringTable.instance.GetItem(StringTable.StringId.UIText_Pop_Title_ContinueLeague);
		string text = StringTable.instance.GetItem(StringTable.StringId.UIText_Pop_Desc_ContinueLeague);
		string caption = string.Format(text, GameManager.leagueManager.leagueName, LeagueManager.GetLeagueLevelString(GameManager.leagueManager.leagueLevel));
		UIMessageBox.instance.Begin(OnPopupLeagueContinueOK, EndPopup, title, caption, UIMessageBox.MessageType.YESNO);
	}

	public void OnPopupLeagueContinueOK()
	{
		instance.EndPopup();
		GameManager.instance.ChangeToLeagueMode();
	}
	
	void OnTryToAbandonLeague()
	{
		EndPopup();
	}

	/// <summary>
	/// Abandons the league. The follow-up message appears only once a league has been selected.
	/// </summary>
	void OnAbandonLeague()
	{
		EndPopup();
		GameManager.instance.AbandonLeague();
		if (null == _SelectedLeague)
			return;
		
		UIMessageBox.instance.Begin(string.Empty, "리그 난이도 선택 팝업을 출력해야 합니다");
	}

	void OnLeagueContinue()
	{
		EndPopup();
		GameManager.instance.ChangeToLeagueMode();
	}
	
	void OnLeagueNew()
	{
		PopupLeagueNew();
	}
	
	/// <summary>
	/// Opens through the popup's own Begin rather than BeginPopup. The as cast yields null, and
	/// nothing happens, when the panel is missing or is not a UIPopupPanel.
	/// </summary>
	void PopupLeagueNew()
	{
		UIPopupPanel msgBoxPanel = GetRuntimePanel("PopupLeagueNew") as UIPopupPanel;
		if (null == msgBoxPanel)
			return;
		
		msgBoxPanel.Begin();
	}
	
	void OnPopupContinueLeague()
	{
		PopupLeagueContinue();
	}

	public void OnWorldSeriesCure()
	{
		GameManager.instance.CureCondition();
	}
	
	/// <summary>
	/// Closes the current popup and shows the cure result. OK brings in the world series panel held
	/// by the next-result UI.
	/// </summary>
	public void OnWorldSeriesCureResult(StringTable.StringId result)
	{
		EndPopup();
		
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
		{
			Debug.LogError("No MessageBox UI");
			return;
		}

		string text = StringTable.instance.GetItem(result);
		msgBox.Begin(BringInWorldSeriesPanel, null, string.Empty, text, UIMessageBox.MessageType.OK);
	}

	public void BringInWorldSeriesPanel()
	{
		_uiPanelManager.BringIn(_FightResultNext._WorldSeries);
	}

	public void BringInTitlePanel()
	{
		_uiPanelManager.BringIn("A_Title");
	}
	
	public void BringInPlayPanel()
	{
		_uiPanelManager.BringIn("Panel_Main_Play");
	}
	
	public void BringInCornerPanel()
	{
		_uiPanelManager.BringIn("Panel_InGame_Corner");
	}

	/// <summary>
	/// Brings in the versus panel, then sets both rage gauges' visibility and state from the
	/// current player and enemy, so both must be set.
	/// </summary>
	public void BringInVsPanel()
	{
		_uiPanelManager.BringIn(_InGameVS.mainPanel);

		GameManager gameManager = GameManager.instance;
		Athlete player = gameManager.player;
		Athlete enemy = gameManager.enemy;
		instance.ShowRageGauge(player, player.isRagable);
		instance.ShowRageGauge(enemy, enemy.isRagable);
		instance.UpdateRage(player);
		instance.UpdateRage(enemy);
	}

	public void BringInShopSkillPanel()
	{
		BringInRuntimePanel("Panel_Main_Shop_Skill");
	}

	void OnMatchStart()
	{
		GameManager.instance.curGameMode.OnMatchStart();
	}
	
	void OnQuickPlaySelectPrev()
	{
		GameManager.instance.SelectPrevEnemy();
	}
	
	void OnQuickPlaySelectNext()
	{
		GameManager.instance.SelectNextEnemy();
	}
	
	/// <summary>
	/// YES deletes the selected boxer and NO just closes the popup.
	/// </summary>
	void OnDeleteBoxer()
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
			return;
		
		string text = StringTable.instance.GetItem(StringTable.StringId.Register_DeletePopup);
		msgBox.Begin(OnDeleteBoxerOK, EndPopup, string.Empty, text, UIMessageBox.MessageType.YESNO);
	}

	/// <summary>
	/// Reads the name of the boxer at the current enemy index before deleting, so the success text
	/// can still show it.
	/// </summary>
	void OnDeleteBoxerOK()
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		if (null == msgBox)
			return;

		string boxerName = GameManager.theAssociation.GetBoxerName(GameManager.instance.curEnemyIndex);

		// delOnPeer is true only when the league manager has no entry under that name. The same
		// index is selected again after the deletion.
		bool delOnPeer = (null == GameManager.leagueManager.GetEntryByName(boxerName));
		GameManager.theAssociation.Delete(boxerName, delOnPeer);
		GameManager.instance.SelectEnemy(GameManager.instance.curEnemyIndex);
		
		string text = StringTable.instance.GetItem(StringTable.StringId.Register_DeleteSuccess);
		string caption = string.Format(text, boxerName);
		msgBox.Begin(msgBox.BringInPrevPanel, null, string.Empty, caption, UIMessageBox.MessageType.OK, true);
	}

	void OnPopupCareerNewYes()
	{
		EndPopup();
		
		if (null == _SelectedLeague)
			return;
		
		UIMessageBox.instance.Begin(string.Empty, "리그 난이도 선택 팝업을 출력합니다");
	}

	/// <summary>
	/// Updates the ranking before bringing the panel in, so it opens with current data.
	/// </summary>
	public void BringLeaguePanel()
	{
		UIRankingPanel panel = instance.rankingUI.panel;
		panel.UpdateRanking();
		_uiPanelManager.BringIn(panel);
	}

	void OnPopupCareerNewNo()
	{
		EndPopup();
		
		UIPanel worldseriesPanel = instance.worldSeriesUI.leagueSelectPanel;
		UIPanelManager.instance.BringIn(worldseriesPanel);
	}

	public void OnPopupLevelStatus()
	{
	}

	public void OnPopupAchievementCompleteOK()
	{
		EndPopup();
		GameManager.instance.achievementManager.ClearCompletes();
		GameManager.instance.EndGame();
		_uiPanelManager.BringIn("Panel_Main_Achievement");
	}
	
	/// <summary>
	/// A pending award comes first and a needed cure second; only when neither applies does the
	/// next career match start. The cure warning lets the player visit the hospital or play anyway.
	/// </summary>
	void OnLeagueNextMatch()
	{
		if (GameManager.leagueManager.isAwarding)
		{
			GameManager.instance.SelectMode(GameModeID.AWARD);
		}
		else if (GameManager.leagueManager.isNeedCure)
		{
			PopupCureWarning();
		}
		else
		{
			GameManager.instance.SelectMode(GameModeID.CAREER);
		}
	}
	
	void OnQuickMatchBack()
	{
		GameManager.instance.SelectMode(GameModeID.MENU);
	}
	
	void OnZombieMatchBack()
	{
		GameManager.instance.SelectMode(GameModeID.MENU);
	}

	void OnLeagueNextMatchBack()
	{
		GameManager.instance.SelectMode(GameModeID.CAREER_MANAGE);
	}
	
	void OnWorldSeriesMenuBack()
	{
		GameManager.instance.SelectMode(GameModeID.MENU);
	}

	public void OnMenuStats()
	{
		WeekEventManager.instance.blockAttend = true;
		AudienceManager.instance.Show(true);
		ChangeModeWithRuntimePanel(GameModeID.MENU, "Panel_Main_Stats");
	}

	/// <summary>
	/// The help check comes before the free-app check, so the help box can appear even where
	/// registration is then refused.
	/// </summary>
	public void OnMainBoxerReg()
	{
		WeekEventManager.instance.blockAttend = true;
		if (PopupHelp("Challenger", StringTable.StringId.StartupTip_Mode_ChallangerCreate, OnMainBoxerReg))
			return;
		
		GameModeID register = GameModeID.REGISTER;
		if (!GameManager.instance.IsPlayable(register))
		{
			OnFreeAppLimit(register);
			return;
		}
		FlurryHelper.OnSelectMode(FlurryHelper.eGameMode.MODE_REGISTER);
		GameManager.instance.ChangeMode(register);
	}
	
	public void OnMainBoxerRegBack()
	{
		GameManager.instance.ChangeMode(GameModeID.MENU);
	}

	
	/// <summary>
	/// Checks run in this order: an association exists, the length is at least ID_MIN, the length
	/// is at most ID_MAX, and the name is free. The first failure shows its message and stops. If
	/// ID_MIN is 4, a 3-letter name stops at the short check before availability is asked. On
	/// success the name is stored in RegisterMode.boxerName for OnRegisterBoxer.
	/// </summary>
	public void OnRegisterNameNext(string name)
	{
		BoxerAssociation association = GameManager.theAssociation;
		if (association == null)
		{
			Debug.Log("No Association!!!");
			return;
		}

		if (name.Length < Constants.ID_MIN)
		{
			OnRegisterNameTooShort();
			return;
		}

		if (name.Length > Constants.ID_MAX)
		{
			OnRegisterNameTooLong();
			return;
		}

		if (!association.IsAvailableName(name))
		{
			OnRegisterNameConflict();
			return;
		}

		RegisterMode.boxerName = name;

		GameManager.instance.RandomEnemyStats();
		BringInBoxerSkinPanel();
	}

	/// <summary>
	/// A fee of zero picks the free confirmation text; otherwise the fee is formatted into the
	/// text. YES registers the stored name.
	/// </summary>
	public void PopupRegisterBoxer()
	{
		string message = string.Empty;
		string caption = string.Empty;
		int fee = GameManager.theAssociation.registrationFee;
		if (0 == fee)
		{
			message = StringTable.instance.GetItem(StringTable.StringId.Register_ConfirmForFree);
		}
		else
		{
			message = string.Format(StringTable.instance.GetItem(StringTable.StringId.Register_Confirm), fee);
		}
		UIMessageBox.instance.Begin(OnPopupRegisterBoxerYes, OnPopupRegisterBoxerNo, caption, message, UIMessageBox.MessageType.YESNO);
	}

	public void OnPopupRegisterBoxerYes()
	{
		GameManager.instance.RegisterBoxer(RegisterMode.boxerName);
	}

	public void OnPopupRegisterBoxerNo()
	{
		EndPopup();
	}

	/// <summary>
	/// Repeats the same name checks on RegisterMode.boxerName, then compares the cash read with
	/// true against the fee. For example, 30 cash with a fee of 50 shows the buy-cash prompt
	/// instead of the confirmation.
	/// </summary>
	public void OnRegisterBoxer()
	{
		string name = RegisterMode.boxerName;
		BoxerAssociation association = GameManager.theAssociation;
		if (association == null)
		{
			Debug.Log("No Association!!!");
			return;
		}

		if (name.Length < Constants.ID_MIN)
		{
			OnRegisterNameTooShort();
			return;
		}

		if (name.Length > Constants.ID_MAX)
		{
			OnRegisterNameTooLong();
			return;
		}

		if (!association.IsAvailableName(name))
		{
			OnRegisterNameConflict();
			return;
		}

		int curMoney = SaveData.GetMoney(true);
		int registerFee = association.registrationFee;
		if (curMoney < registerFee)
		{
			OnNotEnoughMoney(true);
			return;
		}

		PopupRegisterBoxer();
	}

	/// <summary>
	/// Dismisses the current panel, then lets the game mode check for pending notices.
	/// </summary>
	public void OnRegisterBoxerSuccess()
	{
		UIPanelManager.instance.Dismiss();
		GameManager.instance.curGameMode.CheckPopupNotice();
	}

	void OnMenuOption()
	{
		WeekEventManager.instance.blockAttend = true;
		AudienceManager.instance.Show(true);
		ChangeModeWithRuntimePanel(GameModeID.MENU, "Panel_Main_Option");
	}

	
	// ui
	public void UpdateHealthGauge(Athlete boxer)
	{
		// The player gets the 1P bars and anyone else gets the 2P bars.
		bool isPlayer = GameManager.instance.IsPlayer(boxer);
		
		UIProgressBar dp = isPlayer ? _InGameVS.dp1P : _InGameVS.dp2P;
		UIProgressBar hp = isPlayer ? _InGameVS.hp1P : _InGameVS.hp2P;

		// Zero is set exactly. A non-zero value is kept at no less than 1 / width; for a bar 200
		// wide that floor is 0.005, so a tiny remainder stays visible.
		if (0 == boxer.curDP)
			dp.Value = 0;
		else
			dp.Value = Mathf.Max((1.0f / dp.width), (boxer.curDP / boxer.maxHP));

		if (0 == boxer.curHP)
			hp.Value = 0;
		else
			hp.Value = Mathf.Max((1.0f / hp.width), (boxer.curHP / boxer.maxHP));
	}

	/// <summary>
	/// When shown, the armor bar starts from the current HP bar value; when hidden it is zeroed.
	/// Hide receives the opposite of show.
	/// </summary>
	public void ShowSuperArmorGauge(Athlete boxer, bool show)
	{
		bool bIsPlayer = GameManager.instance.IsPlayer(boxer);
		
		UIProgressBar uiSuperArmorGauge = bIsPlayer ? _InGameVS._armor1P : _InGameVS._armor2P;
		
		if (show)
		{
			UIProgressBar uiNormalHPGauge = bIsPlayer ? _InGameVS._hp1P : _InGameVS._hp2P;
			uiSuperArmorGauge.Value = uiNormalHPGauge.Value;
		}
		else
		{
			uiSuperArmorGauge.Value = 0;
		}
		
		uiSuperArmorGauge.Hide(!show);
	}
	
	/// <summary>
	/// Only the player side has a mega punch button. For the enemy it is null and skipped.
	/// </summary>
	public void UpdateRage(Athlete boxer)
	{
		bool isPlayer = GameManager.instance.IsPlayer(boxer);
		UIRageGauge rage = isPlayer ? _InGameVS.rage1P : _InGameVS.rage2P;
		UIMegaPunchButton megaPunchButton = isPlayer ? _InGameVS.megaPunch : null;

		if (null != rage)
			rage.Rage(boxer.isRage);

		if (null != megaPunchButton)
			megaPunchButton.Show(boxer.isMegaPunchActive);
	}

	public void UpdateRageGauge(Athlete boxer)
	{
		bool isPlayer = GameManager.instance.IsPlayer(boxer);
		UIRageGauge rage = isPlayer ? _InGameVS.rage1P : _InGameVS.rage2P;
		rage.Value = boxer.rageGauge;
	}

	public void ShowRageGauge(Athlete boxer, bool show)
	{
		bool isPlayer = GameManager.instance.IsPlayer(boxer);
		UIRageGauge rage = isPlayer ? _InGameVS.rage1P : _InGameVS.rage2P;
		rage.Show(show);
	}
	
	/// <summary>
	/// Refreshes the money texts under the current panel. GetComponentsInChildren without the
	/// include-inactive flag skips inactive objects.
	/// </summary>
	public void UpdateGameMoneyText()
	{
		if (null == _uiPanelManager.CurrentPanel)
			return;

		GameMoneyTextMesh[] gameMoneyTexts = _uiPanelManager.CurrentPanel.gameObject.GetComponentsInChildren<GameMoneyTextMesh>();
		foreach (GameMoneyTextMesh gameMoney in gameMoneyTexts)
			gameMoney.Refresh();
	}
	
	/// <summary>
	/// A null or empty country plays the wd animation. Otherwise the animation named by the
	/// lowercased string plays, so "KR" plays "kr".
	/// </summary>
	public static void SetFlagCountry(PackedSprite flag, string country)
	{
		if (null == flag)
			return;

		if (null == country || country.Length == 0)
		{
			flag.PlayAnim("wd");
		}
		else
		{
			flag.PlayAnim(country.ToLower());
		}
	}

	public void OnInPreparation()
	{
		UIMessageBox.instance.Begin(StringTable.StringId.Common_InPreparation);
	}

	public void ShowResultNextPanel()
	{
		GameManager.instance.curGameMode.ShowResultNextPanel();
	}

	public void SkipGameResult()
	{
		GameManager.instance.curGameMode.SkipGameResult();
	}

	public void OnShowResultPanel()
	{
		GameManager.instance.curGameMode.ShowResultNextPanel();
		GameManager.instance.curGameMode.OnResultScoreAnimEnd();
	}
	
	/// <summary>
	/// Dismisses the current panel, then creates the win or lose root along with the offense,
	/// defense and bonus score objects.
	/// </summary>
	public void ShowResultPanel(bool win)
	{
		FightResultUI uiFightResult = _FightResult;
		
		UIPanelManager.instance.Dismiss();
		
		GameObject rootPanel = win ? uiFightResult.win : uiFightResult.lose;
		CommonAction.CreateGameObjectAutoAttach(rootPanel);
		CommonAction.CreateGameObjectAutoAttach(uiFightResult.offenseScore);
		CommonAction.CreateGameObjectAutoAttach(uiFightResult.defenseScore);
		CommonAction.CreateGameObjectAutoAttach(uiFightResult.bonusScore);
	}

	/// <summary>
	/// Sets the whole hierarchy active or inactive, then sets every renderer found.
	/// </summary>
	public void ShowHideInputControlls(Transform groupRoot, bool show)
	{
		if (null == groupRoot)
			return;
		
		if (null != groupRoot.gameObject)
			groupRoot.gameObject.SetActiveRecursively(show);
		
		// When hiding, everything is already inactive here, and GetComponentsInChildren skips
		// inactive objects. Only showing reaches the renderers to enable them.
		Renderer[] renderers = groupRoot.GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in renderers)
			renderer.enabled = show;
	}

	/// <summary>
	/// Hides the button by zero scale, leaving it active.
	/// </summary>
	public void ShowPauseButton(bool show)
	{
		if (null == _InGameVS.pauseButton)
			return;

		_InGameVS.pauseButton.transform.localScale = show ? Vector3.one : Vector3.zero;
	}

	public void OnProposePaidAppOK()
	{
		EndPopup();
	}


	public void OnPurchaseLevelUpMaxLimit()
	{
		UIMessageBox.instance.Begin(StringTable.StringId.Shop_MaxLevelLimit);
	}

	public void OnPurchaseLevelUpSuccess()
	{
		BroadcastMessageToCurrentPanel("OnPurchaseLevelUpSuccess");
		BroadcastMessageToCurrentPanel("OnPurchaseSuccess");
	}


	public void RecommendSetItem()
	{
		string text = StringTable.instance.GetItem(StringTable.StringId.Shop_SetItem_Recommend);
		UIMessageBox.instance.Begin(OnRecommendSetItemYes, OnRecommendSetItemNo, string.Empty, text, UIMessageBox.MessageType.YESNO);
	}
	
	public void OnRecommendSetItemYes()
	{
		EndPopup();
		BroadcastMessageToCurrentPanel("OnShortcutSetItem");
	}

	public void OnRecommendSetItemNo()
	{
		string text = StringTable.instance.GetItem(StringTable.StringId.Shop_SetItem_JustPart_Popup);
		UIMessageBox.instance.Begin(OnBuyPartSetItemOK, instance.EndPopup, string.Empty, text, UIMessageBox.MessageType.YESNO);
	}

	public void OnBuyPartSetItemOK()
	{
		EndPopup();
		BroadcastMessageToCurrentPanel("OnBuyPartSetItemOK");
	}

	// popup
	public void BeginPopup(UIPanelBase panel)
	{
		BeginPopup(panel, true);
	}

	public void BeginPopup(UIPanelBase panel, bool showBG)
	{
		// The backdrop is brought in when showBG is true and dismissed otherwise, even if no popup
		// was open.
		if (null != _PopupBgPanel)
		{
			if (showBG)
			{
				_PopupBgPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
				_PopupBgPanel.gameObject.SetActiveRecursively(true);
			}
			else
			{
				_PopupBgPanel.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
			}
		}
		
		// A panel that is already the current popup is not restarted. Passing null leaves
		// _CurrentPopup unchanged.
		if (null != panel && _CurrentPopup != panel)
		{
			// 팝업을 열었을 상태에서 또 열려고 하면 기존껄 닫아줌
			if (null != _CurrentPopup)
			{
				_CurrentPopup.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
			}

			{
				panel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
				panel.gameObject.SetActiveRecursively(true);
				_CurrentPopup = panel;
			}
		}
		
		// The current panel gets OnBeginPopup on every call, even when panel is null. A missing
		// method is not an error.
		if (null != UIPanelManager.instance.CurrentPanel)
		{
			UIPanelManager.instance.CurrentPanel.SendMessage("OnBeginPopup", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// With nothing open, this still dismisses the backdrop and sends OnEndPopup, which is why many
	/// message boxes pass it as their NO callback.
	/// </summary>
	public void EndPopup()
	{
		if (null != _PopupBgPanel)
		{
			_PopupBgPanel.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
		}
		
		if (null != _CurrentPopup)
		{
			_CurrentPopup.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
			_CurrentPopup = null;
		}
		
		if (null != UIPanelManager.instance.CurrentPanel)
		{
			UIPanelManager.instance.CurrentPanel.SendMessage("OnEndPopup", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnPopupFullVer()
	{
		if (SaveData.IsPaidApp())
			return;

		BeginPopup(_popupBuyFull);
	}

	public void testFunc() {
		EndPopup();
	}

	public void PopupBuyCoins()
	{
		UIPanelBase panel = GetRuntimePanel("Panel_PopUp_GetCoin");
		if (null == panel)
			return;
		
		BeginPopup(panel);
	}

	public void PopupBuyCash()
	{
		UIPanelBase panel = GetRuntimePanel("Panel_PopUp_GetCash");
		if (null == panel)
			return;
		
		BeginPopup(panel);
	}
	
	/// <summary>
	/// After the popup starts, the JapanOnly notice flag is set according to whether the current
	/// language is Japanese.
	/// </summary>
	public void PopupBuyCoinBoost()
	{
		UIPanelBase panel = GetRuntimePanel("PopupBoostCoin");
		if (null == panel)
			return;
		
		BeginPopup(panel);

		if(StringTable._instance.curLangId == StringTable.LangId.ja_JP){
			SaveData.SetNoticeNew("JapanOnly", true);
		}else{
			SaveData.SetNoticeNew("JapanOnly", false);
		}
	}
	
	public void PopupBuyXpBoost()
	{
		UIPanelBase panel = GetRuntimePanel("PopupBoostXp");
		if (null == panel)
			return;
		
		BeginPopup(panel);
	}
	
	public void PopupHospital()
	{
		UIPopupHospital.instance.Begin();
	}

	/// <summary>
	/// Opens the status upgrade popup and names CheckPopupNotice on the game mode for the popup to
	/// invoke.
	/// </summary>
	public void PopupStatus()
	{
		PopupLevelStatus(GameManager.instance.curGameMode, "CheckPopupNotice");
	}

	public void PopupSkillSelect()
	{
		UIPanelBase panel = GetRuntimePanel("PopupSkillSelect");
		if (null == panel)
			return;
		
		BeginPopup(panel);
	}
	
	public void PopupSkillUpgrade(SkillAttribute skill)
	{
		UIPopupSkillUpgrade panel = GetRuntimePanel("PopupSkillUpgrade") as UIPopupSkillUpgrade;
		if (null == panel)
			return;
		
		panel.Begin(skill);
	}

	/// <summary>
	/// Only stores the target and method name on the popup. Invoking them is left to the popup.
	/// </summary>
	public void PopupLevelStatus(MonoBehaviour scriptWithMethodToInvoke, string methodToInvoke)
	{
		UIPopupStatus panel = GetRuntimePanel("PopupStatusUpgrade") as UIPopupStatus;
		if (null == panel)
			return;
		
		panel.scriptWithMethodToInvoke = scriptWithMethodToInvoke;
		panel.methodToInvoke = methodToInvoke;
		BeginPopup(panel);
	}
	
	public void PopupAdvProVer()
	{
		UIMessageBox.instance.Begin("TEST", "프로버전을 사세요");
	}
	
	/// <summary>
	/// With no other callback given, EndPopup on this object is what runs.
	/// </summary>
	public void PopupAchievementComplete()
	{
		PopupAchievementComplete(this, "EndPopup");
	}

	/// <summary>
	/// Dequeues one completed achievement and shows it with the callback.
	/// </summary>
	public void PopupAchievementComplete(MonoBehaviour scriptWithMethodToInvoke, string methodToInvoke)
	{
		AchievementData achievement = GameManager.instance.achievementManager.DequeueComplete();
		if (null == achievement)
		{
			// When the queue is empty, the callback is invoked by name instead, but only when a
			// target and a non-empty method name are given.
			if (null != scriptWithMethodToInvoke && 0 < methodToInvoke.Length)
				scriptWithMethodToInvoke.Invoke(methodToInvoke, 0);

			return;
		}

		UIPopupAchievementComplete panel = GetRuntimePanel("PopupAchievementComplete") as UIPopupAchievementComplete;
		if (null != panel)
		{
			panel.Begin(achievement, scriptWithMethodToInvoke, methodToInvoke);
		}
	}

	public void PopupAchievementDesc(AchievementData achievement)
	{
		if (null == achievement)
			return;
		
		UIPopupAchievementInfo panel = GetRuntimePanel("PopupAchievement") as UIPopupAchievementInfo;
		if (null == panel)
			return;
		
		panel.Begin(achievement);
	}

	/// <summary>
	/// At or above the max level, shows the max level message instead of the popup.
	/// </summary>
	public void PopupLevelUp()
	{
		if (SaveData.GetLevel() >= Constants.instance.maxLevel)
		{
			OnPurchaseLevelUpMaxLimit();
			return;
		}
		
		UIPanelBase panel = GetRuntimePanel("PopupGetLevel");
		if (null == panel)
			return;
		
		BeginPopup(panel);
	}
	
	public void PopupUnlockedSkills(SkillAttribute skill, MonoBehaviour scriptWithMethodToInvoke, string methodToInvoke)
	{
		UIPopupSkillUnlocked panel = GetRuntimePanel("PopupUnlockedSkills") as UIPopupSkillUnlocked;
		if (null == panel)
			return;
		
		panel.Begin(skill, scriptWithMethodToInvoke, methodToInvoke);
	}
	
	public void PopupUnlockedItems(MonoBehaviour scriptWithMethodToInvoke, string methodToInvoke)
	{
		UIPopupUnlockedItems panel = GetRuntimePanel("PopupUnlockedItems") as UIPopupUnlockedItems;
		if (null == panel)
			return;
		
		panel.Begin(scriptWithMethodToInvoke, methodToInvoke);
	}

	/// <summary>
	/// YES opens the hospital popup, and NO starts the career match without curing.
	/// </summary>
	public void PopupCureWarning()
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		
		string title = string.Empty;
		string text = StringTable.instance.GetItem(StringTable.StringId.WorldSeries_CureWarning);
		msgBox.Begin(onPopupCureWarningYes, onPopupCureWarningNo, title, text, UIMessageBox.MessageType.YESNO);
	}

	public void onPopupCureWarningYes()
	{
		PopupHospital();
	}

	public void onPopupCureWarningNo()
	{
		GameManager.instance.SelectMode(GameModeID.CAREER);
	}

	public void PopupPlayerRegisterSuccess()
	{
		UIPanelManager.instance.Dismiss();
		
		string text = StringTable.instance.GetItem(StringTable.StringId.Common_PlayerRegisterSuccess);
		UIMessageBox.instance.Begin(OnPlayerRegisterSuccess, null, string.Empty, text, UIMessageBox.MessageType.OK);
	}

	/// <summary>
	/// Dismisses the current panel. Both answers mark UseGameCenter as asked and go on to the
	/// registration success message; only NO also turns the setting off.
	/// </summary>
	public void PopupEnableGameCenter(bool register)
	{
		UIMessageBox msgBox = UIMessageBox.instance;
		
		UIPanelManager.instance.Dismiss();
		
		string text = StringTable.instance.GetItem(StringTable.StringId.Common_Popup_EnableGameCenter);
		msgBox.Begin(OnRegisterGameCenterEnable, OnRegisterGameCenterDisable, string.Empty, text, UIMessageBox.MessageType.YESNO);
	}

	public void OnRegisterGameCenterEnable()
	{
		if (SaveData.GetEventCount("UseGameCenter") == 0)
		{
			SaveData.SetEventCount("UseGameCenter", 1);
		}
		
		PopupPlayerRegisterSuccess();
	}

	public void OnRegisterGameCenterDisable()
	{
		if (SaveData.GetEventCount("UseGameCenter") == 0)
			SaveData.SetEventCount("UseGameCenter", 1);

		SaveData.EnableGameCenter(false);
		
		PopupPlayerRegisterSuccess();
	}
	
	public void BringInPlayerCountrySelectPanel()
	{
		UIPanelManager.instance.BringIn(panelRegisterCountry);
	}
	
	public void BringInPlayerNamePanel()
	{
		UIPanelManager.instance.BringIn(panelRegisterName);
	}

	public void BringInShopPanel()
	{
		BringInRuntimePanel("Panel_Main_Item");
	}
	
	public void BringInBoxerFacePanel()
	{
		BringInRuntimePanel("Panel_Main_Play_Boxer_Registration");
	}
	
	public void BringInBoxerNamePanel()
	{
		BringInRuntimePanel("Panel_Main_Play_Boxer_Registration_Name");
	}
	
	public void BringInBoxerSkinPanel()
	{
		BringInRuntimePanel("Panel_Main_Play_Boxer_Registration_Skin");
	}
	
	public void OnTitleContinue()
	{
		Input.ResetInputAxes();
	}
	
	public void test_popup()
	{
		UnManagedMessageBox.instance.Begin(null, null, "test", "testetst", UnManagedMessageBox.MessageType.NONE, false);
	}


	public void PopupRegisterPlayer()
	{
		// Hide news banner.
		HSPHelper.Instance.showNewsBanner(false);
		
		// Dismisses the current panel. OK brings in the player name panel.
		UIPanelManager.instance.Dismiss();
		
		string text = StringTable.instance.GetItem(StringTable.StringId.Common_PlayerRegister);
		UIMessageBox.instance.Begin(instance.BringInPlayerNamePanel, null, string.Empty, text, UIMessageBox.MessageType.OK);
	}

	public void OnRegisterInvalidFormatName()
	{
		UIMessageBox.instance.Begin(StringTable.StringId.Online_InvalidFormatID);
	}

	/// <summary>
	/// Closes the popup and sends the continue event to the game manager's state machine.
	/// </summary>
	public void OnPlayerRegisterSuccess()
	{
		EndPopup();
		
		GameManager.instance.FsmEvent("continue");
	}

	/// <summary>
	/// The text receives ID_MIN as {0} and ID_MAX as {1}.
	/// </summary>
	public void OnRegisterNameTooShort()
	{
		string text = StringTable.instance.GetItem(StringTable.StringId.Online_TooShortID);
		string caption = string.Format(text, Constants.ID_MIN, Constants.ID_MAX);
		UIMessageBox.instance.Begin(string.Empty, caption);
	}

	public void OnRegisterNameTooLong()
	{
		string text = StringTable.instance.GetItem(StringTable.StringId.Online_TooLongID);
		string caption = string.Format(text, Constants.ID_MAX, Constants.ID_MAX);
		UIMessageBox.instance.Begin(string.Empty, caption);
	}

	public void OnRegisterNameConflict()
	{
		UIMessageBox.instance.Begin(StringTable.StringId.Register_ConflictName);
	}

	/// <summary>
	/// Closes any popup. If the main menu is already shown, its OnEnable is invoked by name so that
	/// it runs again without reactivation; otherwise the game manager changes to the main menu.
	/// </summary>
	public void GotoMainMenu()
	{
		EndPopup();
		
		if (_uiPanelManager.CurrentPanel == _mainMenuPanel)
		{
			_mainMenuPanel.Invoke("OnEnable", 0);
		}
		else
		{
			GameManager.instance.GotoMainMenu();
		}
	}

	public void BringInMenuPanel()
	{
		_uiPanelManager.BringIn(_mainMenuPanel);
	}

	/// <summary>
	/// Saves pending transactions, the remaining event skill and friend data, and closes payment,
	/// all before quitting. OnApplicationQuit repeats the close and the friend save.
	/// </summary>
	public void QuitGame()
	{
		HSPHelper.Instance.SaveTransactionQueue();
		GameManager.instance.skillManager.SaveRemainEvent(GameManager.instance.skillManager.GetEventSkill());
		HSPHelper.Instance.ClosePaymentService();
		FriendPowerManager.Instance.Save();
		
		CommonAction.Quit();
	}

	public void OnApplicationQuit()
	{
		HSPHelper.Instance.ClosePaymentService();
		FriendPowerManager.Instance.Save();
	}

	public void onWindowFocusChanged(string hasFocus)
	{
		// bool.Parse accepts only "True" or "False" in any letter case. Any other string throws.
		// Losing the focus pauses.
		OnApplicationPause(!bool.Parse (hasFocus));
	}
	
	/// <summary>
	/// Unpauses and closes the popup. The exit prompts use it as their NO answer.
	/// </summary>
	public void ResumeGame()
	{
		GameManager.instance.Pause(false);
		EndPopup();
	}

	/// <summary>
	/// Ignored while input is blocked or while the unmanaged message box is up.
	/// </summary>
	public void OnBackButton()
	{
		if (UIManager.instance.blockInput)
			return;

		if (UnManagedMessageBox.IsActive)
			return;
		
		// A popup whose exact type is UIPanel, not a subclass, closes through EndPopup. Any other
		// popup type has its Close invoked by name so that it can close itself. With no popup, the
		// current game state handles the press.
		if (null != _CurrentPopup)
		{
			if (_CurrentPopup.GetType() == typeof(UIPanel))
			{
				instance.EndPopup();
			}
			else
			{
				_CurrentPopup.Invoke("Close", 0);
			}
		}
		else
		{
			GameState curState = GameManager.instance.curState;
			if (curState != null)
				curState.OnBackButton();
		}
	}

	/// <summary>
	/// Going to the background during a match with no popup open brings up the exit prompt, which
	/// also pauses the game.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if ( pause && GameManager.instance.isPlaying && null == _CurrentPopup ) {
			PopupExit();
		}
	}

	/// <summary>
	/// Pauses first, then chooses a prompt. During play, career shows the leave warning with the
	/// max and current leave counts, and other modes ask about going back to the title. Outside
	/// play, the main menu asks to quit; quick match with total ranking shown turns the ranking off
	/// and unpauses; anything else goes to the main menu.
	/// </summary>
	public void PopupExit()
	{
		UIMessageBox msgBox = UIMessageBox.instance;

		GameManager.instance.Pause(true);
		
		// Computed before any branch runs, from whether the main menu panel is the one shown.
		bool gotoTitle = (UIPanelManager.instance.CurrentPanel == instance.mainMenuPanel);
		if (GameManager.instance.isPlaying)
		{
			if (GameManager.instance.CheckGameMode(GameModeID.CAREER))
			{
				string text = StringTable.instance.GetItem(StringTable.StringId.Common_LeaveWarning);
				string caption = string.Format(text, LeagueManager.maxLeaveCount, SaveData.GetMatchLeaveCount());
				msgBox.Begin(GotoMainMenu, ResumeGame, string.Empty, caption, UIMessageBox.MessageType.YESNO);
			}
			else
			{
				string text = StringTable.instance.GetItem(StringTable.StringId.Common_BackToTitle);
				msgBox.Begin(GotoMainMenu, ResumeGame, string.Empty, text, UIMessageBox.MessageType.YESNO);
			}
		}
		else if (gotoTitle)
		{
			string text = StringTable.instance.GetItem(StringTable.StringId.Common_QuitGame);
			msgBox.Begin(QuitGame, ResumeGame, string.Empty, text, UIMessageBox.MessageType.YESNO);
		}
		else if (GameManager.instance.CheckGameMode(GameModeID.QUICK_MATCH))
		{
			QuickMatchMode quickMatch = (QuickMatchMode)GameManager.instance.curGameMode;
			
			if (quickMatch.IsShowTotalRank)
			{
				quickMatch.ShowTotalRank(!quickMatch.IsShowTotalRank);
				GameManager.instance.Pause(false);
			}
			else
			{
				GotoMainMenu();
			}
		}
		else
		{
			GotoMainMenu();
		}
	}

	public void OnMenuMission()
	{
		WeekEventManager.instance.blockAttend = true;
		AudienceManager.instance.Show(true);
		ChangeModeWithRuntimePanel(GameModeID.MENU, "Panel_Main_Achievement");
	}

	public void OnLogin()
	{
		if (!dirtyGuard)
		{
			dirtyGuard = true;
			HSPListener.onMappingToAccount += this.OnMappingAccountResult;
			HSPHelper.Instance.requestMappingToAccount();
		}
	}

	/// <summary>
	/// Removes itself from the listener and clears the guard whatever the result, so the next
	/// OnLogin can send a new request.
	/// </summary>
	protected void OnMappingAccountResult(HSPResult result)
	{
		HSPListener.onMappingToAccount -= this.OnMappingAccountResult;
		dirtyGuard = false;
	}

	public void OnTotalRankingShow()
	{
		GameManager.instance.curGameMode.ShowTotalRank(true);
	}
	
	public void OnTotalRankingHide()
	{
		GameManager.instance.curGameMode.ShowTotalRank(false);
	}
	
	/// <summary>
	/// showNickNameInfo returns false the first time, when it shows the nickname notice; that
	/// notice's OK invokes this handler again by name, and the second call opens the friend popup
	/// in brag phase.
	/// </summary>
	void OnMenuLeagueBrag()
	{
		if (showNickNameInfo("OnMenuLeagueBrag"))
		{
			UIFriendPopup popup = (UIFriendPopup)GetRuntimePanel("Popup_FriendList");
			popup.Phase = UIFriendPopup.FriendPopupPhase.BRAG_FRIEND;
			BeginPopup(popup);
		}
	}
	
	public void PopupFriendList()
	{
		print("popup friend list");

		if (showNickNameInfo("PopupFriendList"))
		{
			UIFriendPopup popup = (UIFriendPopup)GetRuntimePanel("Popup_FriendList");
			popup.Phase = UIFriendPopup.FriendPopupPhase.INVITE_FRIEND;
			BeginPopup(popup);
		}
	}
	
	public void ShowLeaderBoard()
	{
	}

	public void UseGameCenter()
	{
		SaveData.EnableGameCenter(true);
	}

	public void OnGameCenterAuthenticatingNow()
	{
		UIMessageBox.instance.Begin(StringTable.StringId.GameCenter_AuthenticatingNow);
	}

	public void OnGameCenterNeedAuthenticating()
	{
		string text = StringTable.instance.GetItem(StringTable.StringId.GameCenter_NotAuthenticated);
		UIMessageBox.instance.Begin(UseGameCenter, EndPopup, string.Empty, text, UIMessageBox.MessageType.YESNO);
	}

	public void OnGlobalRecordSilver()
	{
		switch (Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			break;
		}
	}

	public void OnGlobalRecordGold()
	{
		switch (Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			break;
		}
	}


	// utility
	public void BroadcastMessageToCurrentPanel(string msg)
	{
		// Broadcasts to the current panel and its children, then to the open popup unless that
		// popup is the same panel, so that panel is not messaged twice. Missing receivers are not
		// an error.
		UIPanelBase currentPanel = UIPanelManager.instance.CurrentPanel;
		if (null != currentPanel)
			currentPanel.BroadcastMessage(msg, SendMessageOptions.DontRequireReceiver);
		
		if (null != _CurrentPopup && _CurrentPopup != currentPanel)
			_CurrentPopup.BroadcastMessage(msg, SendMessageOptions.DontRequireReceiver);
	}

	public void OnTutorialAnimEnd()
	{
		Constants.instance.guiCamera.BroadcastMessage("OnTutorialAnimEnd", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Acts only while the game manager's state machine is in the Corner state.
	/// </summary>
	public void OnCornerSkipButton()
	{
		if ("Corner" == GameManager.instance.fsm.Fsm.ActiveState.Name)
			GameManager.instance.FsmEvent("continue");
	}
	

	public void SetInGameVsName(string player, string enemy)
	{
		if (null != _InGameVS.name1P)
		{
			_InGameVS.name1P.setText(player);
		}
		
		if (null != _InGameVS.name2P)
		{
			_InGameVS.name2P.setText(enemy);
		}
	}
	
	public void SetInGameVsName(string name, bool is1P)
	{
		SpriteTextHelper stext = is1P ? _InGameVS.name1P : _InGameVS.name2P;
		if (null == stext)
			return;
		
		stext.setText(name);
	}
	
	/// <summary>
	/// Returns true when the online helper is unavailable. Otherwise, the first time through, it
	/// shows the notice, marks it as shown and returns false; OK then invokes next_popup by name on
	/// this object unless the name is empty. Later calls return true.
	/// </summary>
	public bool showNickNameInfo(string next_popup)
	{
		if (HSPHelper.Instance.isAvailable())
		{
			bool shown = SaveData.IsShowNickNameInfo();
			if (!shown)
			{
				UIMessageBox.instance.Begin(()=>{
					if( string.Empty != next_popup ){
						Invoke(next_popup, 0);
					}
				}, null, string.Empty,
					StringTable.instance.GetItem(StringTable.StringId.LineMessage_Use_NickName_Info),
					UIMessageBox.MessageType.OK);
				SaveData.ShowOverNickNameInfo();
			}
			return shown;
		}
		
		return true;
	}

	public void AutoEventCheck()
	{
		if (WeekEventManager.instance.AutoAttendCheck)
			WeekEventManager.instance.Attend_HiddenStart();
	}
	
	/// <summary>
	/// Fills the reward popup from the week attendance data and opens it, saves player prefs, then
	/// tells the shown panels to refresh.
	/// </summary>
	public void OnDailyEventSuccess(string reward_msg, GameObject icon)
	{
		UIPopupDailyEventReward popup = 
			GetRuntimePanel("Panel_Popup_DailyEvent_Reward") as UIPopupDailyEventReward;

		popup.setRewardData(WeekEventManager.instance.WeekAttend_ViewOn, reward_msg, icon);
		BeginPopup(popup);

		PlayerPrefsX.instance.Save();
		BroadcastMessageToCurrentPanel("OnPurchaseSuccess");
	}
	
	public void OnDailyEventNotFound(){
		string _title = StringTable._instance.GetItem(StringTable.StringId.EventService_Common_Failed_Title);
		string _msg = StringTable._instance.GetItem(StringTable.StringId.EventService_Common_Failed_EmptyEvent_Message);
		
		PopupDailyEventResult(_title, _msg);
	}
	
	public void OnDailyEventNotYet(){
		string _title = StringTable._instance.GetItem(StringTable.StringId.EventService_EventAttend_NotYet_Title);
		string _msg = StringTable._instance.GetItem(StringTable.StringId.EventService_EventAttend_NotYet_Message);
		
		PopupDailyEventResult(_title, _msg);
	}
	public void OnDailyEventInvalidVersion(){
		string _title = StringTable._instance.GetItem(StringTable.StringId.EventService_Common_Failed_Title);
		string _msg = StringTable._instance.GetItem(StringTable.StringId.EventService_Common_Failed_Version_Message);
		
		PopupDailyEventResult(_title, _msg);
	}
	public void OnDailyEventInvalidEvent(){
		string _title = StringTable._instance.GetItem(StringTable.StringId.EventService_InvalidEventCode_Title);
		string _msg = StringTable._instance.GetItem(StringTable.StringId.EventService_InvalidEventCode_Message);
		
		PopupDailyEventResult(_title, _msg);
	}
	
	public void OnDailyEventConnectionFailed(){
		string _title = StringTable._instance.GetItem(StringTable.StringId.EventService_Common_Failed_Title);
		string _msg = StringTable._instance.GetItem(StringTable.StringId.EventService_Common_Failed_Connect_Message);
		
		PopupDailyEventResult(_title, _msg);
	}
	
	public void OnDailyEventConnectionTimeout(){
		string _title = StringTable._instance.GetItem(StringTable.StringId.EventService_Common_Failed_Title);
		string _msg = StringTable._instance.GetItem(StringTable.StringId.Online_Gameplay_Exit_NoResponse);
		
		PopupDailyEventResult(_title, _msg);
	}

	/// <summary>
	/// The result code and 0 are formatted into the text as {0} and {1}.
	/// </summary>
	public void OnDailyEventFailed(WeekEventManager.WeekEventResult resultCode)
	{
		string _title = StringTable._instance.GetItem(StringTable.StringId.EventService_EventAttend_Failed_Title);
		string _msg = string.Format(StringTable._instance.GetItem(StringTable.StringId.EventService_EventAttend_Failed_Message), resultCode, 0);
		
		PopupDailyEventResult(_title, _msg);
	}

	public void PopupDailyEventResult(string title, string msg)
	{
		UIMessageBox.instance.Begin(null, null, title, msg, UIMessageBox.MessageType.OK);
	}

	public void OnEventCloseButton()
	{
		instance.EndPopup();
		BroadcastMessageToCurrentPanel("OnEventCloseButton");
	}

	public void OnLaunchLaw()
	{
		HSPHelper.Instance.LaunchWebPage(HSPHelper.PURCHASE_LAW_JAPAN);
	}

	public void OnLaunchPolicy()
	{
		HSPHelper.Instance.LaunchWebPage(HSPHelper.MONEY_LAW_JAPAN);
	}
	
	/// <summary>
	/// Opens the tab popup, then forces a tab: 0 from PopupFriendPower, 1 from PopupSendFriendPower
	/// and 2 from PopupReceiveFriendPower.
	/// </summary>
	private void PopupFriendPower(int tab_index)
	{
		UIPopupTabMenu popup = (UIPopupTabMenu)GetRuntimePanel("Panel_Popup_GetFriendPower");
		BeginPopup(popup);
		
		popup.ForceTabClick(tab_index);
	}
	
	public void PopupFriendPower()
	{
		PopupFriendPower(0);
	}

	public void PopupSendFriendPower()
	{
		PopupFriendPower(1);
	}

	public void PopupReceiveFriendPower()
	{
		PopupFriendPower(2);
	}
	
	public void OnUseFriendPower()
	{
		UIPanelBase popup = GetRuntimePanel("Panel_Popup_FriendPower");
		BeginPopup(popup);
	}

	private void OnPopupNotice()
	{
		HSPHelper.Instance.ShowNotice();
	}
	
	/// <summary>
	/// Applies CheatManager before showing the help screen.
	/// </summary>
	public void OnMenuHelp()
	{
		CheatManager.Apply();
		HSPHelper.Instance.ShowHelp();
	}
}
