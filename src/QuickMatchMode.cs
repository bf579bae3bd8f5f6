/*
 * Runs the quick match mode from boxer selection to result. OnSelected and OnSelectEnemy set up
 * both boxers, the exhibition panel and the ranking object; OnMatchStart stops locked boxers, and
 * OnGameStart either routes into the tutorial or forces the ROUND state and starts the fight.
 * After the fight, MatchReward fills the reward arrays, and OnGameWin or OnGameOver save results
 * once a service check reports Available, with a win also reporting the elapsed match time as a
 * ranking score. Unlock results wait in _unlocked and _clearAll until CheckPopupNoticeUnlock turns
 * them into popups one at a time.
 */
using UnityEngine;
using System;

public class QuickMatchMode : GameMode {
	/// <summary>
	/// Item ids granted by RewardClearAll, each marked purchased, and shown as icons in the
	/// clear-all popup.
	/// </summary>
	public int[] _prizeItems;
	/// <summary>
	/// One slot per prize item, parented under the message box by OnUnlockAll; OnUnlockAllOK
	/// destroys the icons and nulls the slots but keeps the array for reuse.
	/// </summary>
	protected GameObject[] _itemIcons;
	public bool _unlocked;
	protected bool _showTutorial;
	protected bool _isRageNoticed;
	protected bool _isMegaPunchNoticed;
	protected UnityEngine.Object[] _tutoRagePrefabs;
	/// <summary>
	/// Set by RewardClearAll and cleared by OnUnlockAll, so the clear-all popup is shown once.
	/// </summary>
	protected bool _clearAll;
	/// <summary>
	/// True only after OnGameStart reaches the ROUND state, and false again on OnSelected;
	/// OnLeaveMode resets friendship power only when it is true.
	/// </summary>
	protected bool _isMatchPlay;
	/// <summary>
	/// Indexed by (int)eRewardType.
	/// </summary>
	protected int[] _rewardValues = new int[(int)eRewardType.RewardTypeCount];
	/// <summary>
	/// Read per reward type; MatchCompleteGrade counts a grade of 0 for OFFENSE or DEFENSE as one
	/// point.
	/// </summary>
	protected int[] _rewardGrade = new int[(int)eRewardType.RewardTypeCount];
	/// <summary>
	/// Amounts after boosters, indexed like _rewardValues; IsBoosted compares the two arrays.
	/// </summary>
	protected int[] _boostedValues = new int[(int)eRewardType.RewardTypeCount];
	/// <summary>
	/// Found on the first OnSelectEnemy with FindObjectOfType and then kept; ReportScore and
	/// CheckRankup use it directly, so an enemy must have been selected before they run.
	/// </summary>
	protected RankData _quickMatchRanking;
	protected int _curRoundXp;

	public QuickMatchMode() {
		_modeID = GameModeID.QUICK_MATCH;
	}

	[NonSerialized]
	protected static readonly Vector3 UNLOCK_ALL_MSG_OFFSET = new Vector3(0, -20, 0);
	protected static readonly string RageNoticeEventName = "Tutorial/Rage";
	protected static readonly string MegaPunchNoticeEventName = "Tutorial/MegaPunch";

	protected GameManager.GameStateID _prevState = GameManager.GameStateID.FIGHTING;

	protected int rewardGold {
		get{
			return _rewardValues[(int)eRewardType.GOLD];
		}
		set{
			_rewardValues[(int)eRewardType.GOLD] = value;
		}
	}

	protected int rewardExp {
		get{
			return _rewardValues[(int)eRewardType.EXP];
		}
		set{
			_rewardValues[(int)eRewardType.EXP] = value;
		}
	}

	protected int boostedGold {
		get{
			return _boostedValues[(int)eRewardType.GOLD];
		}
		set{
			_boostedValues[(int)eRewardType.GOLD] = value;
		}
	}
	
	protected int boostedExp {
		get{
			return _boostedValues[(int)eRewardType.EXP];
		}
		set{
			_boostedValues[(int)eRewardType.EXP] = value;
		}
	}

	/// <summary>
	/// Last score sent by ReportScore; OnReportScore resends it on failure, and CheckRankup uses it
	/// once and then sets -1.
	/// </summary>
	protected double _prevMatchScore;

	public bool IsShowTotalRank {get; private set;}

	public RankData quickMatchRank {
		get { return _quickMatchRanking; }
	}

	public override bool pausable {
		get { return true; }
	}
	public override bool reportGameResult {
		get { return true; }
	}
	public override bool hasRound {
		get { return true; }
	}
	public override float roundTime {
		get { return Constants.instance.gameStateTimeTable.fightTime; }
	}
    protected override void Awake()
    {
        base.Awake();
    }
	public override bool IsNeedAI() {
		return true;
	}
	public override void DressUp(Athlete boxer, int[] items, string face, bool locked) {
		ShopData.instance.DressUp(boxer, items, face, locked);
	}
	
	/// <summary>
	/// A locked boxer never starts the match: with the unlock-limit flag saved the free-app limit
	/// screen shows, otherwise a locked-boxer message. Null data counts as unlocked and starts the
	/// match.
	/// </summary>
	public override void OnMatchStart() {
		BoxerData data = GameManager.theAssociation.GetBoxer(
			GameManager.instance.curEnemyIndex);
		
		if (data != null && !data.unlocked) {
			UIMessageBox msgBox = UIMessageBox.instance;
			if(SaveData.GetUnlockBoxerLimit())
			{
				GUIEventHandler.instance.OnFreeAppLimit(GameManager.instance.curGameMode.modeID);
				return;
			}
			msgBox.Begin(StringTable.StringId.Exhibition_LockedBoxer);
		} else {
			// Custom boxers are not counted. For a preset boxer played for the first time, the
			// stored count 0 sends a first-match event and then stores 1.
			if (data != null && !data.custom) {
				int matchCount = SaveData.GetArcadeMatchCount(data.name);
				if (matchCount == 0) {
					FlurryHelper.OnArcadeFirstMatch(data.name);
				}
				SaveData.SetArcadeMatchCount(data.name, matchCount + 1);
			}
			base.OnMatchStart();
		}
	}

	public override void ShowHideUI() {
		GUIEventHandler.instance.BringInVsPanel();
		base.ShowHideUI();
	}

	public override void OnLeaveMode() {
		if (_isMatchPlay) {
			GameManager.instance.player.ResetFriendShipPower();
		}

		base.OnLeaveMode();
	}

	public override void OnGameStart() {
		enabled = true;
		ResetTransforms();
		AudienceManager.instance.Show(true);

		GameManager.instance.ResetPlayers();
		GameManager.instance.enemy.Show(true);
		GameCamera.instance.followToPlayer = true;

		// When the game is already in the TUTORIAL state, the UI setup is skipped and control
		// falls through to the ROUND state.
		bool doTuto = GameManager.instance.CheckGameState(GameManager.GameStateID.TUTORIAL);
		if (!doTuto) {
			ShowHideUI();
			GUIEventHandler.instance.SetInGameVsName(
				GameManager.instance.player.displayName, 
				GameManager.instance.enemy.displayName);
			
			GUIEventHandler.SetFlagCountry(GUIEventHandler.instance._InGameVS.flag1P, 
				GameManager.instance.player.country);
			GUIEventHandler.SetFlagCountry(GUIEventHandler.instance._InGameVS.flag2P, 
				GameManager.instance.enemy.country);

			GUIEventHandler.instance._InGameVS.Reset ();
			UpdateEnemyTip ();
			GameManager.instance.player.SetCondition(100);
			GameManager.instance.ResetRound();

			// The tutorial branch returns before ROUND, so _isMatchPlay stays false and no music
			// is started here.
			if (SaveData.IsShowTutorial()) {
				GUIEventHandler.instance._InGameVS.setTips(string.Empty);
				GameManager.instance.StateInputForce(GameManager.GameStateID.TUTORIAL);
				UIPanelBase panel = GUIEventHandler.instance.GetRuntimePanel("PopupTutorial");
				GUIEventHandler.instance.BeginPopup(panel, false);
				return;
			}
		}

		// The state is forced before the FSM receives the match event; _isMatchPlay and the music
		// follow only after both.
		GameManager.instance.StateInputForce(GameManager.GameStateID.ROUND);
		GameManager.instance.FsmEvent("match");

		_isMatchPlay = true;
		
		PlayBgm();
	}

	// 적선수 팁
	protected void UpdateEnemyTip () {
		// The tip key is the enemy's name with spaces and hyphens removed: "Big Joe-X" gives
		// "EnemyTip_BigJoeX".
		string boxerName = GameManager.instance.enemy.name.Replace (" ", string.Empty);
		string tipId = string.Format("EnemyTip_{0}", boxerName.Replace("-", string.Empty));

		string tipMsg = string.Empty;
		
		// IsDefined keeps Enum.Parse from throwing for a boxer without a tip; such a boxer gets an
		// empty tip.
		if (Enum.IsDefined(typeof(StringTable.StringId), tipId)) {
			StringTable.StringId strID = (StringTable.StringId)System.Enum.Parse(
					typeof(StringTable.StringId), tipId);
			tipMsg = StringTable.instance.GetItem(strID);
		}
		
		GUIEventHandler.instance._InGameVS.setTips (tipMsg);
	}

	/// <summary>
	/// Gold comes from the player's match money and then the coin booster. Exp is computed from the
	/// level and XP before the match and the unboosted gold, then boosted and capped at expIncMax.
	/// </summary>
	public override void MatchReward() {
		var gameManager = GameManager.instance;
		Athlete attacker = gameManager.player;

		rewardGold = GameManager.instance.CalcMatchRewardMoney(attacker);
		boostedGold = GameEventHandler.ApplyBooster(eBoosterType.COIN, rewardGold);

		rewardExp = GameEventHandler.CalcRewardXp(gameManager.prevLV, gameManager.prevXP, rewardGold);
		boostedExp = Mathf.Min(GameManager.instance.expIncMax, GameEventHandler.ApplyBooster(eBoosterType.XP, rewardExp));
		// When boosting or the cap changed exp, the base becomes half the final value. Base 40
		// boosted to 80 under a cap of 100 keeps 80 and sets the base to 40; a cap of 60 gives 60
		// and a base of 30. IsBoosted(XP) compares against this rewritten base.
		if (boostedExp != rewardExp) rewardExp = boostedExp / 2;

        CheckBoostRunOut();

		// Only the boosted amounts are handed to the game manager.
		GameManager.instance.OnMatchReward(boostedGold, boostedExp);
	}

	/// <summary>
	/// Grade runs from 0 to 3 and is saved only for a won match against a preset boxer, and only
	/// when it beats the stored grade. A KO win with OFFENSE grade 0 and DEFENSE grade 2 scores 2,
	/// which is saved if the stored grade is 0 or 1.
	/// </summary>
	protected void MatchCompleteGrade() {
		int grade = 0;
		
		if (!GameManager.instance.wonMatch) {
			return;
		}
		
		string boxerName = GameManager.instance.enemy.name;
		BoxerData data = GameManager.theAssociation.GetBoxer(boxerName);
		if (data == null || data.custom) {
			return;
		}
		if (GameManager.instance.wonKO) {
			grade += 1;
		}
		if (GetRewardGrade(eRewardType.OFFENSE) == 0) {
			grade += 1;
		}
		
		if (GetRewardGrade(eRewardType.DEFENSE) == 0) {
			grade += 1;
		}
		
		if (grade > SaveData.GetArcadeCompleteGrade(boxerName)) {
			SaveData.SetArcadeCompleteGrade(boxerName, grade);
		}
	}
	
	/// <summary>
	/// boost selects the after-booster array; both arrays are indexed by the reward type.
	/// </summary>
	public override int GetRewardValue(eRewardType type, bool boost) {
		int index = (int)type;
		return boost
			? _boostedValues[index]
			: _rewardValues[index];
	}

	public override int GetRewardGrade(eRewardType type) {
		return _rewardGrade[(int)type];
	}
	
	/// <summary>
	/// A booster counts as applied when its boosted amount differs from the base; any other booster
	/// type reports false.
	/// </summary>
	public override bool IsBoosted(eBoosterType type) {
		switch (type) {
			case eBoosterType.COIN:
				return boostedGold != rewardGold;
			case eBoosterType.XP:
				return boostedExp != rewardExp;
		}

		return false;
	}

	/// <summary>
	/// Runs at most once per save because the saved flag blocks repeats. It marks every prize item
	/// purchased, saves the flag and sets _clearAll so the popup follows.
	/// </summary>
	private void RewardClearAll() {
		if (SaveData.DidRewardUnlockBoxerAll()) {
			return;
		}
		
		foreach (var item in _prizeItems) {
			SaveData.SetItemPurchased(item, true);
		}
		
		SaveData.SetRewardUnlockBoxerAll(true);
		_clearAll = true;
		
		GameManager.theAssociation.UpdateChallenger();
	}

	public override void OnGameWin() {
        // All win bookkeeping happens only after the service reports Available; otherwise nothing is
        // saved and the player is sent to the main menu.
        HSPHelper.Instance.CheckServiceProperties((HSPServiceProperties.HSPLaunchingState? service_state) => {
			if (service_state == HSPServiceProperties.HSPLaunchingState.Available) {
				// NETWORK_SAFE
		        ReportScore ();
				
				var enemyName = GameManager.instance.enemy.name;
				GUIEventHandler.instance._InGameVS.Reset ();
				GameManager.instance.player.record.SaveMatchRecord();
				GameManager.instance.player.ResetFriendShipPower();
				ShowGameResult();
				SaveMatchResult(true);
				GameManager.theAssociation.OnGameOver(true, enemyName);
				GameManager.instance.achievementManager.OnGameOver();
				
				// On a free app that already has an unlocked boxer, only the unlock-limit flag is
				// saved and nothing is unlocked. Otherwise a league may unlock, followed either by
				// the one-time clear-all reward, when the association reports isClearAll, or by
				// unlocking the beaten boxer.
				if (!SaveData.IsPaidApp() &&
					SaveData.GetUnlockedBoxerCount() > 0) {
					SaveData.SetUnlockBoxerLimit(true);
				} else {
					UnlockLeague(enemyName);
					if (!SaveData.DidRewardUnlockBoxerAll() &&
					    GameManager.theAssociation.isClearAll) {
						RewardClearAll();
					} else {
						int unlockCount = GameManager.theAssociation.UnlockBoxer(enemyName);
						// A positive count means a boxer was newly unlocked;
						// CheckPopupNoticeUnlock shows the notice and clears the flag.
						_unlocked = unlockCount > 0 ? true : false;
					}
				}
			} else {
				UIMessageBox.instance.Begin(new UIMessageBox.Callback(GUIEventHandler.instance.GotoMainMenu), 
					new UIMessageBox.Callback (GUIEventHandler.instance.GotoMainMenu), string.Empty, 
					StringTable.instance.GetItem (StringTable.StringId.LineMessage_NetworkError_General), UIMessageBox.MessageType.OK);
			}
		});
	}

	/// <summary>
	/// Sends the elapsed match time as the score for the current boxer's ranking factor; nothing is
	/// sent while the service is unavailable.
	/// </summary>
	protected void ReportScore() {
		if (!HSPHelper.Instance.isAvailable()) {
			return;
		}
		double rankScore = GameManager.instance.elapsedMatchTime;
		// The ranking object and its children are activated before the report.
		if (!_quickMatchRanking.gameObject.active) {
			_quickMatchRanking.gameObject.SetActiveRecursively(true);
		}
		// The handler unsubscribes only on success; a failure retries with the stored score and
		// stays subscribed. One left from an earlier failed match is taken off first, so the
		// handler is subscribed once.
		HSPListener.onReportScore -= OnReportScore;
		HSPListener.onReportScore += OnReportScore;
		HSPHelper.Instance.ReportScore(_quickMatchRanking.RankingFactor, rankScore, string.Empty);
		// Stored after the request so that a retry and CheckRankup reuse the same value.
		this._prevMatchScore = rankScore;
	}

	protected void OnReportScore(HSPResult result) {
		// On success the handler removes itself and loads the weekly friends ranking.
		if (result.IsSuccess()) {
			HSPListener.onReportScore -= OnReportScore;
			_quickMatchRanking.SetRankScope(HSPRanking.HSPRankingScope.SCOPE_FRIENDS);
			_quickMatchRanking.SetRankPeriod(HSPRanking.HSPRankingPeriod.WEEKLY);
			_quickMatchRanking.LoadRanking(null);
		} else {
			HSPHelper.Instance.ReportScore(_quickMatchRanking.RankingFactor, this._prevMatchScore, string.Empty);
		}
	}

	/// <summary>
	/// Always returns true. calcRankup runs only for a positive stored score, and the reset to -1
	/// makes a second call before the next report skip it.
	/// </summary>
	public override bool CheckRankup() {
		if (this._prevMatchScore > 0) {
			this._quickMatchRanking.calcRankup(this._prevMatchScore);
		}
		this._prevMatchScore = -1;
		return true;
	}

	/// <summary>
	/// Unlocks every still-locked league whose unlock boxer is the one just beaten, flags that
	/// league and the league mode as new, and logs the unlock; several leagues can match one boxer.
	/// </summary>
	protected void UnlockLeague(string boxerName) {
		foreach (LeagueInfo info in Constants.instance.leagues) {
			if (SaveData.GetLeagueUnlocked(info.id)) {
				continue;
			}
			
			if (info.boxerForUnlock != boxerName) {
				continue;
			}

			SaveData.SetLeagueUnlocked(info.id, true);
			SaveData.SetNoticeNew(info.id, true);
			SaveData.SetNoticeNew("LeagueMode", true);
			
			FlurryHelper.OnLeagueUnlocked(info.id);
        }
    }
	
	/// <summary>
	/// Runs the loss bookkeeping only when the service state is Available; in every case the mode is
	/// disabled.
	/// </summary>
	public override void OnGameOver() {
        HSPHelper.Instance.CheckServiceProperties((HSPServiceProperties.HSPLaunchingState? service_state) => {
			if (service_state == HSPServiceProperties.HSPLaunchingState.Available) {
				// NETWORK_SAFE
				enabled = false;
				
				var enemyName = GameManager.instance.enemy.name;
				GameManager.instance.player.ResetFriendShipPower();
				GUIEventHandler.instance._InGameVS.Reset ();
				GameManager.instance.player.record.SaveMatchRecord();
				ShowGameResult();
				SaveMatchResult(false);
				FlurryHelper.OnArcadeLose(enemyName);
				GameManager.instance.achievementManager.OnGameOver();
				GameManager.theAssociation.OnGameOver(false, enemyName);
			} else {
				enabled = false;
				
				UIMessageBox.instance.Begin(new UIMessageBox.Callback(GUIEventHandler.instance.GotoMainMenu), 
					new UIMessageBox.Callback (GUIEventHandler.instance.GotoMainMenu), string.Empty, 
					StringTable.instance.GetItem (StringTable.StringId.EventService_Common_Wait_Message), 
					UIMessageBox.MessageType.OK);
			}
		});
	}

	/// <summary>
	/// Closes the clear-all popup: icons are destroyed and their slots nulled, the title shift is
	/// undone, then CheckPopupNotice is called.
	/// </summary>
	private void OnUnlockAllOK() {
		if (_itemIcons != null) {
			for (int i = 0; i < _itemIcons.Length; ++i) {
				CommonAction.SafeDestroy(_itemIcons[i]);
				_itemIcons[i] = null;
			}
		}
		
		// 메시지박스 타이틀 원상복귀
		if (_prizeItems != null && 0 < _prizeItems.Length) {
			foreach (var title in UIMessageBox.instance._spriteTitle) {
				// Reverses the title shift made in OnUnlockAll, under the same condition; the two must
				// stay paired or the title drifts.
				title.transform.localPosition -= UNLOCK_ALL_MSG_OFFSET;
			}
		}
		
		CheckPopupNotice();
	}

	/// <summary>
	/// Builds the clear-all popup with one icon per prize item. The icons sit in a row centred on
	/// the OK button position and raised by 0.9 of an icon's height.
	/// </summary>
	private void OnUnlockAll() {
		if (_prizeItems != null && 0 < _prizeItems.Length) {
			if (_itemIcons == null) {
				_itemIcons = new GameObject[_prizeItems.Length];
			}
			
			for (int i = 0; i < _prizeItems.Length; ++i) {
				ShopItemInfo item = ShopData.instance.GetItemInfo(_prizeItems[i]);
				GameObject prefab = Resources.Load(item._iconFileName, typeof(GameObject)) as GameObject;
				if (null == prefab) {
					continue;
				}
				
				_itemIcons[i] = CommonAction.CreateGameObjectAndAttach(prefab
					, UIMessageBox.instance.gameObject);
				UIListItem listItem = _itemIcons[i].GetComponent<UIListItem>();
				if (null != listItem) {
					listItem.controlIsEnabled = false;
					listItem.selected = true;
				}
			}
			
			float width = 0.0f;
			float height = 0.0f;
			// Icon size comes from the first icon; if its prefab did not load, width and height
			// stay 0 and every icon lands on one position.
			if (null != _itemIcons[0]) {
				UIListItem listItem = _itemIcons[0].GetComponent<UIListItem>();
				if (null != listItem) {
					width = listItem.width;
					height = listItem.height;
				}
			}
			
			Vector3 pos = UIMessageBox.instance.posOK;
			float num_items = (float)_itemIcons.Length;
			float margin = width * 0.1f;
			// Example: 3 icons 100 wide give a margin of 10, a total width of 320 and a first
			// offset of (-320+100)/2 = -110, so the icons sit at -110, 0 and 110 from the OK
			// button.
			float total_width = num_items * width + (num_items - 1.0f) * margin;
			
			pos.y += height * 0.9f;
			pos.x += (-total_width + width) * 0.5f;
			
			// Any icon whose prefab failed to load is still null here; its place is left empty.
			foreach (var obj in _itemIcons) {
				if (null != obj) {
					obj.transform.localPosition = pos;
				}
				pos.x += width + margin;
			}
			
			// 메시지박스 타이틀 이동
			foreach (var title in UIMessageBox.instance._spriteTitle) {
				title.transform.localPosition += UNLOCK_ALL_MSG_OFFSET;
			}
		}
		
		var msg = StringTable.instance.GetItem(StringTable.StringId.Exhibition_ClearAll);
		UIMessageBox.instance.Begin(new UIMessageBox.Callback(OnUnlockAllOK), null, msg, string.Empty, UIMessageBox.MessageType.OK);
		// Cleared here so that CheckPopupNoticeUnlock does not show this popup again.
		_clearAll = false;
	}

	public override void OnResultNext() {
		base.OnResultNext();

		GUIEventHandler.instance.EndPopup();
		DoNextMatch();
	}

	/// <summary>
	/// Starts at most one popup per call, in this order: boxer unlocked, clear-all, then the base
	/// checks. Each flag is cleared before its popup, so a later call moves on; the unlock popup's
	/// OK calls CheckPopupNotice.
	/// </summary>
	public override bool CheckPopupNoticeUnlock() {
		if (_unlocked) {
			_unlocked = false;
			UIMessageBox msgBox = UIMessageBox.instance;
			var msg = StringTable.instance.GetItem(StringTable.StringId.Exhibition_BoxerUnlocked);
			msgBox.Begin(new UIMessageBox.Callback(CheckPopupNotice), null, string.Empty, msg, UIMessageBox.MessageType.OK);
			return true;
		} else if (_clearAll) {
			OnUnlockAll();
			return true;
		} else if (base.CheckPopupNoticeUnlock()) {
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Resets and shows both boxers and forces GAME_MENU before StartGame is called.
	/// </summary>
	public override void OnRetryMatch() {
		GameManager.instance.ResetPlayers();
		GameManager.instance.LookAtEachOther(true);
		GameManager.instance.enemy.Show(true);
		GameManager.instance.StateInputForce(GameManager.GameStateID.GAME_MENU);
		GameManager.instance.StartGame();
	}

	/// <summary>
	/// The next enemy is chosen while the menu mode is selected. The quick match mode is selected
	/// again after the result panel is brought in, and both boxers are relaxed.
	/// </summary>
	public void DoNextMatch() {
		GameManager.instance.SelectMode(GameModeID.MENU);
		GameManager.instance.SelectEnemy();
		
		UIPanel panel = GUIEventHandler.instance.fightResultNext.quickMatch;
		UIPanelManager.instance.BringIn(panel);
		
		GameManager.instance.SelectMode(GameModeID.QUICK_MATCH);
		GameManager.instance.player.Relax(true);
		GameManager.instance.enemy.Relax(true);
	}
	
	public override void OnSelected() {
		AudienceManager.instance.Show(true);
		PubMode.Unlock();

		GUIEventHandler.instance.showNickNameInfo(string.Empty);
		GUIEventHandler.instance._matchExhibition.showTotalRankBackground(false);
		ShowTotalRank(false);
		UIPanelManager.instance.BringIn("Panel_Main_Play_Exhibition");
		GameManager.instance.LookAtEachOther(true);
		GameManager.instance.player.Reset();
		GameManager.instance.SelectEnemy();
		GameManager.instance.player.Show(true);
		GameManager.instance.enemy.Show(true);
		GameManager.eventHandler.OnGameSelect();
		// Fight money is reset to the constant each time the mode is selected.
		GameManager.instance.fightMoney = Constants.instance._FightMoneyTemp;
		
		MatchInfoUI matchInfo = GUIEventHandler.instance.matchExhibition;
		Athlete attacker = GameManager.instance.player;
		matchInfo.boxer1P.UpdateInfo(attacker);
		matchInfo.boxer2P.UpdateInfo(GameManager.instance.enemy);

		// Reset so that a new selection starts outside match play and without the tutorial flag.
		_showTutorial = false;
		_isMatchPlay = false;
		
		// 러쉬와 메가펀치는 런타임 중에 알려준다. ( 사용할 수 있게 되자마자 알려줌 )
		_isRageNoticed = SaveData.GetEventCount(RageNoticeEventName) > 0;
		// A player with no mega punch data is treated as already told about it.
		_isMegaPunchNoticed = GameManager.instance.player.megaPunchData == null || SaveData.GetEventCount(MegaPunchNoticeEventName) > 0;
	}
	
	/// <summary>
	/// The enemy must be in the association, because boxerData is read directly.
	/// </summary>
	public override void OnSelectEnemy() {
		MatchInfoUI matchInfo = GUIEventHandler.instance.matchExhibition;
		string unlockCond = string.Empty;
		Athlete boxer = GameManager.instance.enemy;
		BoxerAssociation boxerAssociation = GameManager.theAssociation;
		BoxerData boxerData = boxerAssociation.GetBoxer(
			GameManager.instance.enemy.name);
		
		if(null == _quickMatchRanking)
		{
			_quickMatchRanking = 
				GameObject.FindObjectOfType(typeof(RankData)) as RankData;
		}
		// The ranking factor follows the selected boxer, so ReportScore scores against this
		// boxer's ranking.
		_quickMatchRanking.RankingFactor = boxerData.attribute._rankingFactor;
		
		if (null != matchInfo.locked) {
			matchInfo.locked.Hide(boxerData.unlocked);
		}
		matchInfo.boxer2P.UpdateInfo(boxer);
		if (null != matchInfo.delete) {
			// The delete button is shown and enabled only for custom boxers.
			matchInfo.delete.Hide(!boxerData.custom);
			matchInfo.delete.controlIsEnabled = boxerData.custom;
		}
		
		// Unlock condition text is made only for locked preset boxers; an unlocked preset boxer
		// gets an empty description.
		if (!boxerData.custom && !boxerData.unlocked) {
			unlockCond = boxerData.attribute.unlockCondition.ToString();
		}
		
		if (boxerData.custom) {
			matchInfo.missionSign.ShowMissionDesc (false);
		} else {
			matchInfo.missionSign.SetMissionDesc (unlockCond, modeID);
		}
	}
	
	public override void TryToHit(Athlete hitter) {
		GameManager.instance.TryToHit(hitter);
	}

	public override void OnAttackBegin(Athlete hitter) {
		hitter.OnAttack();
		
		// The opponent may be missing; then only the hitter's attack and the try-hit event run.
		var enemy = GameManager.instance.GetOpponent(hitter);
		if (enemy) {
			enemy.OnTargetAttack();

			// 회피상태에서는 지정한 방향을 본다
			if (hitter.activeLookAt) {
				hitter.LookAt(enemy.TM.position);
			}
		}
		
		GameManager.eventHandler.OnTryHit(hitter);
	}
	
	public override void OnHit(Athlete hitter, Athlete target, NewAttackResult result) {
		GameManager.eventHandler.OnHit(hitter, target, result);
		// The audience reacts to every hit and every miss.
		Cheer(hitter, target, result);
	}

	public override void OnMiss(Athlete hitter, Athlete target) {
		base.OnMiss(hitter, target);
		Cheer(hitter, target);
	}

	public override void OnRage(Athlete target) {
		base.OnRage(target);
	}

	/// <summary>
	/// Showing clears the ranking list and selects the first tab before the Show animation; hiding
	/// only plays Hide. The flag and the background follow show in both cases.
	/// </summary>
	public override void ShowTotalRank(bool show) {
		UIRankingTab panel = GUIEventHandler.instance._matchExhibition.totalRank;
		GameObjAnimator animator = panel.GetComponent<GameObjAnimator>();
		GUIEventHandler.instance._matchExhibition.showTotalRankBackground(show);
		IsShowTotalRank = show;
		if (show) {
			panel.OnClearRanking();
			panel.ForceTabClick(0);
			animator.SetCurAnimator("Show");
		} else {
			animator.SetCurAnimator("Hide");
		}	
	}
}
