// The start: the game scene's match part: the fight tables, the boxers' fight parts and the enemy roster,
// the quick match mode, its panels (play, exhibition, in-game versus, corner, result), the result screens and
// popups, the tutorial popup, and what the scene's PlayMaker graphs did around a round (intro, corner).
using System.Collections;
using UnityEngine;

public partial class GameScene
{
	/// <summary>Seconds of the round intro (the camera work before the fight starts).</summary>
	public const float MatchIntroTime = 2.0f;

	public QuickMatchMode quickMatchMode;
	public InGameVsUI inGameVs;

	// Counts the waits of the match's graph, so a wait begun before a later one does nothing.
	int matchFsmStep;
	UIPanel matchExhibitionPanel;

	partial void BuildMatch()
	{
		MatchTables();
		MatchBoxerClips(gameManager._playerPrefab);
		MatchBoxerClips(gameManager._enemyPrefab);
		MatchRoster();
		MatchMode();
		MatchPlayPanels();
		MatchVsPanel();
		MatchCornerPanel();
		MatchResult();
		MatchPopups();
		MatchTutorial();
		MatchFsm();
	}

	//=============================================================================
	// Fight tables (Constants)
	//=============================================================================
	void MatchTables()
	{
		GameStateTimeTable times = new GameStateTimeTable();
		times._FightTime = 30.0f;
		times._CornerTime = 5.0f;
		times._DecisionTime = 3.0f;
		constants._GameStateTimeTable = times;
		constants._RoundCount = 3;

		// A count takes HP as it runs: at ten nothing is left.
		constants._DownSystem = new DownSystem();
		constants._DownSystem._HealthCurve = AnimationCurve.Linear(0.0f, 1.0f, 1.0f, 0.0f);
		// Chance to get up by the HP share: [0] the player's and the easier boxers', [1] a tough one's.
		constants._recoveryProbabilities = new RecoveryProbabilityCurve[] { MatchCurve(0.0f), MatchCurve(0.4f) };
		constants._EffectInGame = new InGameEffectPrefabs();
		constants._EventTimeScale = new EventTimeScale();
		constants._regenParams = new RegenParameter();
		constants._MegaPunchStartEffects = new MegaPunchStartEffect();
		constants._HealthDamage = new AttackTypeStat();
		constants._HealthDamage._Jab = 0.3f;
		constants._HealthDamage._Hook = 0.4f;
		constants._HealthDamage._Uppercut = 0.5f;

		MegaPunchData megaPunch = new MegaPunchData();
		megaPunch.name = "CounterPunch";
		megaPunch.type = MegaPunchData.eMegaPunchType.COUNTER_PUNCH;
		megaPunch.commands = new Athlete.NewActionID[] { Athlete.NewActionID.UPPER_R, Athlete.NewActionID.HOOK_L, Athlete.NewActionID.UPPER_L };
		constants._megaPunches = new MegaPunchData[] { megaPunch };

		GameObject table = Make.Obj("AttackAttributes", null);
		AttackAttributeTable attacks = table.AddComponent<AttackAttributeTable>();
		attacks._Attacks = new AttackAttribute[] {
			MatchAttack(Athlete.NewActionID.JAB_L, AttackAttribute.eCategory.JAB, "JabL", 0.2f, 0.5f, true, Athlete.NewActionID.WEAVING_L),
			MatchAttack(Athlete.NewActionID.JAB_R, AttackAttribute.eCategory.JAB, "JabR", 0.2f, 0.5f, true, Athlete.NewActionID.WEAVING_R),
			MatchAttack(Athlete.NewActionID.HOOK_L, AttackAttribute.eCategory.HOOK, "HookL", 0.3f, 0.7f, true, Athlete.NewActionID.WEAVING_L),
			MatchAttack(Athlete.NewActionID.HOOK_R, AttackAttribute.eCategory.HOOK, "HookR", 0.3f, 0.7f, true, Athlete.NewActionID.WEAVING_R),
			// An uppercut breaks a guard.
			MatchAttack(Athlete.NewActionID.UPPER_L, AttackAttribute.eCategory.UPPERCUT, "UppercutL", 0.4f, 0.9f, false, Athlete.NewActionID.WEAVING_L),
			MatchAttack(Athlete.NewActionID.UPPER_R, AttackAttribute.eCategory.UPPERCUT, "UppercutR", 0.4f, 0.9f, false, Athlete.NewActionID.WEAVING_R),
		};
		attacks._HitEffects = new GameObject[0];
		attacks._CounterEffects = new GameObject[0];
		attacks._GuardEffects = new GameObject[0];
		constants._AttackAttributePrefab = Make.Prefab("Prefabs/AttackAttributes", table);

		// The crowd's camera flashes (AudienceManager); the match's effects go when it is left.
		GameObject flash = Make.Obj("PhotoFlash", null);
		flash.tag = "InGameEffect";
		Tagged("photoflash", flash);
	}

	static RecoveryProbabilityCurve MatchCurve(float atZero)
	{
		RecoveryProbabilityCurve curve = new RecoveryProbabilityCurve();
		curve._curve = AnimationCurve.Linear(0.0f, atZero, 1.0f, 1.0f);
		return curve;
	}

	static AttackAttribute MatchAttack(Athlete.NewActionID id, AttackAttribute.eCategory category, string anim, float hitTime, float length, bool blockable, Athlete.NewActionID dodge)
	{
		AttackAttribute attack = new AttackAttribute();
		attack._ID = id;
		attack._Category = category;
		attack._AnimName = anim;
		attack._HitTime = hitTime;
		attack._Length = length;
		attack._Counter = true;
		attack._Blockable = blockable;
		attack._Misses = new Athlete.NewActionID[] { dodge };
		attack._DownAnimName = "Down";
		attack._BlowAnimName = "Down";
		return attack;
	}

	//=============================================================================
	// Boxers
	//=============================================================================
	/// <summary>The clips a boxer plays, with their lengths (the Athlete times its actions by them).</summary>
	static void MatchBoxerClips(GameObject prefab)
	{
		Animation animation = prefab.GetComponentInChildren<Animation>();
		string[] names = { "Idle", "Guard", "GuardHit", "WeavingL", "WeavingR", "Hit", "Groggy", "Down", "StandUp",
			"Ceremony", "Provoke", "Waiting", "JabL", "JabR", "HookL", "HookR", "UppercutL", "UppercutR" };
		float[] lengths = { 1.0f, 1.0f, 0.3f, 0.6f, 0.6f, 0.4f, 1.0f, 1.5f, 1.0f,
			2.0f, 1.5f, 1.0f, 0.5f, 0.5f, 0.7f, 0.7f, 0.9f, 0.9f };
		for (int i = 0; i < names.Length; ++i)
		{
			AnimationClip clip = new AnimationClip(names[i], lengths[i]);
			clip.wrapMode = ("Idle" == names[i] || "Guard" == names[i]) ? WrapMode.Loop : WrapMode.Once;
			animation.AddClip(clip, names[i]);
		}
	}

	/// <summary>
	/// The fight parts of the roster: each boxer is a little stronger than the one before and is unlocked
	/// by beating it (the first is open), and each has its own ranking board and AI.
	/// </summary>
	void MatchRoster()
	{
		EnemyAttribute[] roster = constants._enemyAttributeTable;
		for (int i = 0; i < roster.Length; ++i)
		{
			EnemyAttribute enemy = roster[i];
			enemy._rankingFactor = 2 + i;
			// The board ranks the quickest win first: the quick match reports the elapsed match time.
			HSPStandIn.lowestFirst.Add(enemy._rankingFactor);
			int stat = 8 * i;
			enemy._Common = new CommonStats();
			enemy._Common._Upgrades = new StatUpgradeInfo(stat, stat, stat, stat, stat);
			enemy._UnlockCondition = new BoxerUnlockCondition();
			enemy._UnlockCondition.defeat = 0 == i ? "" : roster[i - 1].name;
			enemy._UnlockCondition.items = new int[0];
			enemy._AI = MatchAIStats(2 <= i ? 1 : 0, 1.5f - 0.25f * i);
		}
	}

	static AttackAIStats MatchAIStats(int recovery, float think)
	{
		AttackAIStats ai = new AttackAIStats();
		ai._Default = MatchAI(0, 49, 50, 69, 70, 99);
		ai._HitFail = MatchAI(0, 29, 30, 69, 70, 99);
		ai._GetHit = MatchAI(0, 0, 0, 39, 40, 99);
		ai._Guard = MatchAI(0, 39, 0, 0, 40, 99);
		ai._AttackSuccess = new AIStatsAttackSuccess();
		ai._AttackSuccess._Attack = MatchRange(0, 19);
		ai._AttackSuccess._Combo = MatchRange(20, 39);
		ai._WeevingSuccess = new AIStatsWeevingSuccess();
		ai._WeevingSuccess._Attack = MatchRange(0, 49);
		ai._WeevingSuccess._Special = MatchRange(50, 59);
		ai._AttackPreference = new AttackPreference();
		ai._AttackPreference._Jab = 3;
		ai._AttackPreference._Hook = 2;
		ai._AttackPreference._Uppercut = 1;
		ai._DefendPreference = new DefendPreference();
		ai._DefendPreference._Guard = MatchRange(0, 59);
		ai._DefendPreference._Weeving = MatchRange(60, 99);
		ai._WeavingTime = MatchTime(0.0f, 0.1f);
		ai._GuardTime = MatchTime(0.5f, 1.0f);
		ai._IdleTime = MatchTime(0.5f, 1.0f);
		ai._RecoveryProbability = recovery;
		ai._aiUpdateTime = think;
		return ai;
	}

	static AIStatsDefault MatchAI(int attackFrom, int attackTo, int defendFrom, int defendTo, int idleFrom, int idleTo)
	{
		AIStatsDefault stats = new AIStatsDefault();
		stats._Attack = MatchRange(attackFrom, attackTo);
		stats._Defend = MatchRange(defendFrom, defendTo);
		stats._Idle = MatchRange(idleFrom, idleTo);
		return stats;
	}

	static RangeBeginEnd MatchRange(int begin, int end)
	{
		RangeBeginEnd range = new RangeBeginEnd();
		range.Begin = begin;
		range.End = end;
		return range;
	}

	static TimeRange MatchTime(float begin, float end)
	{
		TimeRange range = new TimeRange();
		range.Begin = begin;
		range.End = end;
		return range;
	}

	//=============================================================================
	// The quick match mode and its ranking board
	//=============================================================================
	void MatchMode()
	{
		quickMatchMode = Make.Comp<QuickMatchMode>("QuickMatchMode", gameManager.transform.Find("GameModes"));
		GameMode[] modes = gameManager._gameModes;
		GameMode[] all = new GameMode[modes.Length + 1];
		modes.CopyTo(all, 0);
		all[modes.Length] = quickMatchMode;
		gameManager._gameModes = all;
		quickMatchMode._Hides = new GameObject[0];
		quickMatchMode._BgmOnStart = "";
		quickMatchMode._prizeItems = new int[] { 15 };
		quickMatchMode._Cheers = new GameMode.CheerSound();
		quickMatchMode._Cheers.hit = "CheerHit";
		quickMatchMode._Cheers.counter = "CheerCounter";
		quickMatchMode._Cheers.down = "CheerDown";
		quickMatchMode._Cheers.miss = "CheerMiss";

		// The board the quick match reports to and reads its friends' ranks from (FindObjectOfType finds
		// it first; the selected boxer sets its factor).
		rankData._scope = HSPRanking.HSPRankingScope.SCOPE_FRIENDS;
		rankData._period = HSPRanking.HSPRankingPeriod.WEEKLY;
		rankData._rankShowCount = 20;
	}

	//=============================================================================
	// Play panel and quick match panel
	//=============================================================================
	void MatchPlayPanels()
	{
		Transform manager = panelManager.transform;

		UIPanel play = Make.Panel<UIPanel>(manager, "Panel_Main_Play");
		MatchLabel(play.transform, "Title", StringTable.StringId.Menu_Main_Play_Exhibition);
		Make.Button(play.transform, "Btn_QuickMatch", gui, "OnMenuQuickMatch").Text = "Quick Match";
		Make.Button(play.transform, "Btn_PlayBack", gui, "BringInMenuPanel").Text = "Back";

		matchExhibitionPanel = Make.Panel<UIPanel>(manager, "Panel_Main_Play_Exhibition");
		Transform tm = matchExhibitionPanel.transform;
		MatchLabel(tm, "Title", StringTable.StringId.Menu_Main_Play_Exhibition);
		MatchInfoUI info = new MatchInfoUI();
		info.boxer1P = MatchBoxerCard(tm, "1P");
		info.boxer2P = MatchBoxerCard(tm, "2P");
		info.locked = Make.Comp<PackedSprite>("Locked", tm);
		Make.Text(info.locked.transform, "LockedText", "LOCKED");
		info.delete = Make.Button(tm, "Btn_DeleteBoxer", gui, "OnDeleteBoxer");
		info.delete.Text = "Delete";
		info.challenger = Make.Comp<PackedSprite>("Challenger", tm);
		info.completeGrade = Make.Obj("CompleteGrade", tm);
		info.totalRankBackground = Make.Obj("TotalRankBackground", tm);
		info.missionSign = MatchMissionSign(tm);
		info.totalRank = MatchRankingSlot(tm);
		Make.Button(tm, "Btn_SelectPrev", gui, "OnQuickPlaySelectPrev").Text = "<";
		Make.Button(tm, "Btn_SelectNext", gui, "OnQuickPlaySelectNext").Text = ">";
		Make.Button(tm, "Btn_MatchStart", gui, "OnMatchStart").Text = "Fight";
		Make.Button(tm, "Btn_QuickMatchBack", gui, "OnQuickMatchBack").Text = "Back";
		gui._matchExhibition = info;
	}

	BoxerInfoUI MatchBoxerCard(Transform parent, string side)
	{
		Transform card = Make.Obj("Boxer" + side, parent).transform;
		BoxerInfoUI ui = new BoxerInfoUI();
		ui._name = MatchHelperText(card, "Name" + side);
		ui._ranking = Make.Text(card, "Ranking" + side, "");
		ui._records = Make.Text(card, "Records" + side, "");
		ui._flag = Make.Comp<PackedSprite>("Flag" + side, card);
		ui._stats = new StatInfoUI();
		ui._stats._TextHealth = MatchMesh(card, "Health" + side);
		ui._stats._TextStamina = MatchMesh(card, "Mental" + side);
		ui._stats._TextJab = MatchMesh(card, "Jab" + side);
		ui._stats._TextHook = MatchMesh(card, "Hook" + side);
		ui._stats._TextUppercut = MatchMesh(card, "Uppercut" + side);
		return ui;
	}

	MissionSign MatchMissionSign(Transform parent)
	{
		MissionSign sign = Make.Comp<MissionSign>("MissionSign", parent);
		Transform tm = sign.transform;
		sign._missionDesc = Make.Text(tm, "MissionDesc", "");
		sign._missionAni = sign.gameObject.AddComponent<GameObjAnimator>();
		Make.Clip(sign.gameObject, "Show", 0.5f, "OnShowBoard");
		Make.Clip(sign.gameObject, "Hide", 0.5f, null);
		sign._rankData = rankData;
		sign._rankGrid = Make.Comp<UIGrid>("RankGrid", tm);
		sign._rankItems = MatchRankItemPrefab();
		sign._rankBoard = Make.Obj("RankBoard", tm);
		sign._ExtraBoard = Make.Obj("ExtraBoard", tm);
		sign._loading = Make.Obj("Loading", tm);
		sign._btnLogin = Make.Button(tm, "Btn_Login", gui, "OnLogin").gameObject;
		sign._btnTotalRank = Make.Button(tm, "Btn_TotalRank", gui, "OnTotalRankingShow").gameObject;
		sign._btnTotalRank.GetComponent<UIButton>().Text = "Ranking";
		return sign;
	}

	GameObject MatchRankItemPrefab()
	{
		GameObject go = Make.Obj("RankItem", null);
		RankItem item = go.AddComponent<RankItem>();
		item._rank = MatchHelperText(go.transform, "Rank");
		item._name = MatchHelperText(go.transform, "Name");
		item._score = MatchHelperText(go.transform, "Score");
		item._selfBackground = Make.Prefab("Prefabs/Ranking/SelfBackground", Make.Obj("SelfBackground", null));
		return Make.Prefab("Prefabs/Ranking/RankItem", go);
	}

	/// <summary>
	/// Where the total ranking tab goes: the social part puts its tab beside this slot and in its place
	/// (a disabled tab: it never wakes).
	/// </summary>
	UIRankingTab MatchRankingSlot(Transform parent)
	{
		UIRankingTab slot = Make.Comp<UIRankingTab>("TotalRankSlot", parent);
		slot.gameObject.AddComponent<GameObjAnimator>();
		slot._tabPages = new UIPopupTabMenu.TabMenu[0];
		slot.enabled = false;
		return slot;
	}

	//=============================================================================
	// In-game panels
	//=============================================================================
	void MatchVsPanel()
	{
		UIPanel panel = Make.Panel<UIPanel>(panelManager.transform, "Panel_InGame_VS");
		Transform tm = panel.transform;
		InGameVsUI vs = new InGameVsUI();
		vs._mainPanel = panel;
		vs._Name1P = MatchHelperText(tm, "Name1P");
		vs._Name2P = MatchHelperText(tm, "Name2P");
		vs._flag1P = Make.Comp<PackedSprite>("Flag1P", tm);
		vs._flag2P = Make.Comp<PackedSprite>("Flag2P", tm);
		vs._Round = Make.Text(tm, "Round", "");
		vs._TimeLeft = Make.Text(tm, "TimeLeft", "");
		vs._hp1P = MatchBar(tm, "HP1P");
		vs._hp2P = MatchBar(tm, "HP2P");
		vs._dp1P = MatchBar(tm, "DP1P");
		vs._dp2P = MatchBar(tm, "DP2P");
		// The super armor gauges show only while it lasts.
		vs._armor1P = MatchBar(tm, "Armor1P");
		vs._armor1P.Hide(true);
		vs._armor2P = MatchBar(tm, "Armor2P");
		vs._armor2P.Hide(true);
		vs._hpBar1p = Make.Comp<PackedSprite>("HPBar1P", tm);
		vs._hpBar2p = Make.Comp<PackedSprite>("HPBar2P", tm);
		vs._Rage1P = MatchRage(tm, "1P");
		vs._Rage2P = MatchRage(tm, "2P");
		vs._tips = MatchHelperText(tm, "Tips");
		vs._pauseButton = Make.Button(tm, "Btn_Pause", gui, "OnBackButton");
		vs._pauseButton.Text = "Pause";
		vs._megaPunch = Make.Button<UIMegaPunchButton>(tm, "Btn_MegaPunch", gui, "OnMegaPunch");
		vs._megaPunch.Text = "Mega Punch";
		vs._megaPunch.m_spriteIcon = new PackedSprite[0];

		// The on-screen controls (the keyboard does the same through InputManager).
		Transform controls = Make.Obj("Controls", tm).transform;
		vs._groupOffline = controls;
		Make.Button<UIWeavingButton>(controls, "Btn_WeaveLeft", gui, "OnLeftJab").Text = "Weave";
		Make.Button<UIWeavingButton>(controls, "Btn_WeaveRight", gui, "OnRightJab").Text = "Weave";
		Make.Button<UIGuardButton>(controls, "Btn_Guard", null, null).Text = "Guard";

		gui._InGameVS = vs;
		inGameVs = vs;
	}

	UIRageGauge MatchRage(Transform parent, string side)
	{
		UIRageGauge rage = Make.Comp<UIRageGauge>("Rage" + side, parent);
		rage.gameObject.AddComponent<PackedSprite>();
		rage.gaugeBar = MatchBar(rage.transform, "RageGauge" + side);
		rage.animOnRage = Make.Comp<PackedSprite>("RageAnim" + side, rage.transform);
		rage.textOnRage = Make.Text(rage.transform, "RageText" + side, "RAGE");
		return rage;
	}

	void MatchCornerPanel()
	{
		UIPanel corner = Make.Panel<UIPanel>(panelManager.transform, "Panel_InGame_Corner");
		Make.Text(corner.transform, "Title", "Corner");
		Make.Button(corner.transform, "Btn_CornerSkip", gui, "OnCornerSkipButton").Text = "Skip";
	}

	//=============================================================================
	// Result screens: each one's graph shows its part and then goes on (OnResultScoreAnimEnd)
	//=============================================================================
	void MatchResult()
	{
		UIPanel next = Make.Panel<UIPanel>(panelManager.transform, "Panel_Result");
		MatchLabel(next.transform, "Title", StringTable.StringId.UIText_Result_PlayAnalytics_Title);
		Make.Comp<UIScrollList>("List_Analytics", next.transform);
		UIButton retry = Make.Button(next.transform, "Btn_ResultRetry", gui, "OnResultRetry");
		retry.Text = "Retry";
		next.gameObject.AddComponent<MatchRetryShown>()._retry = retry;
		UIButton nextButton = Make.Button(next.transform, "Btn_ResultNext", gui, "OnResultNext");
		nextButton.Text = "Next";

		FightResultUI result = new FightResultUI();
		result._NextPanel = next;
		result._NextButton = nextButton;
		result._Win = MatchScreen("Result_Win", "WIN", eRewardType.INVALID, "OnResultScoreAnimEnd");
		result._Lose = MatchScreen("Result_Lose", "LOSE", eRewardType.INVALID, "OnResultScoreAnimEnd");
		result._ShowResultPanel = MatchScreen("Result_Show", "", eRewardType.INVALID, "OnShowResultPanel");
		result._EarnedEXP = MatchScreen("Result_EarnedExp", "EXP +{0}", eRewardType.EXP, "OnResultScoreAnimEnd");
		result._EarnedGold = MatchScreen("Result_EarnedGold", "Gold +{0}", eRewardType.GOLD, "OnResultScoreAnimEnd");

		// The level before the match, then its experience bar filling up (with the level-up).
		GameObject level = MatchScreenPanel("Result_Level");
		UIResult_Level levelUI = level.AddComponent<UIResult_Level>();
		levelUI.MaxDuration = 1.0f;
		levelUI._txtLevel = new SpriteText[] { Make.Text(level.transform, "Level", "") };
		MatchBar(level.transform, "ExpBar");
		Make.Text(level.transform, "SP2_Levelup", "LEVEL UP");
		result._Level = Make.Prefab("Prefabs/Result/Result_Level", level);

		GameObject scoring = MatchScreenPanel("Result_LevelScoring");
		scoring.AddComponent<UIMatchResultLevel>();
		result._LevelScoring = Make.Prefab("Prefabs/Result/Result_LevelScoring", scoring);

		GameObject analytics = MatchScreenPanel("Result_Analytics");
		UIResultAnalyticsPlay play = analytics.AddComponent<UIResultAnalyticsPlay>();
		play._effectTime_perItem = 0.1f;
		GameObject item = Make.Obj("AnalyticsItem", null);
		AnalyticsListItem listItem = item.AddComponent<AnalyticsListItem>();
		listItem._title = MatchHelperText(item.transform, "Title");
		listItem._value = MatchHelperText(item.transform, "Value");
		listItem._bestIcon = Make.Text(item.transform, "Best", "BEST").gameObject;
		play._listItem = Make.Prefab("Prefabs/Result/AnalyticsItem", item);
		result._AnalyticsPlay = Make.Prefab("Prefabs/Result/Result_Analytics", analytics);

		gui._FightResult = result;
		FightResultNextUI resultNext = new FightResultNextUI();
		resultNext._QuickMatch = matchExhibitionPanel;
		gui._FightResultNext = resultNext;
	}

	/// <summary>A result screen whose graph shows text (formatted with the match's reward) and after a while
	/// calls method on the GUI event handler.</summary>
	GameObject MatchScreen(string name, string text, eRewardType reward, string method)
	{
		GameObject go = MatchScreenPanel(name);
		MatchResultGraph graph = go.AddComponent<MatchResultGraph>();
		graph._method = method;
		graph._reward = reward;
		if (0 < text.Length)
			graph._text = Make.Text(go.transform, "Text", text);
		return Make.Prefab("Prefabs/Result/" + name, go);
	}

	/// <summary>Result screens show over the game (under the GUI camera) until the match is left.</summary>
	static GameObject MatchScreenPanel(string name)
	{
		GameObject go = Make.Obj(name, null);
		go.AddComponent<UIPanel>();
		go.tag = "InGameEffect";
		return go;
	}

	/// <summary>
	/// Plays a result screen's PlayMaker graph: it shows its text, with the reward of its type filled in,
	/// and after its time calls its method on GUIEventHandler (the next screen, or the result panel).
	/// </summary>
	public class MatchResultGraph : MonoBehaviour
	{
		public float _time = 1.0f;
		public string _method;
		public eRewardType _reward;
		public SpriteText _text;

		void Start()
		{
			if (null != _text && eRewardType.INVALID != _reward)
				_text.Text = string.Format(_text.Text, GameManager.instance.curGameMode.GetRewardValue(_reward, true));
			// Timed on the screen itself: a screen taken away before its end (retry) goes on to nothing.
			Invoke("End", _time);
		}

		void End()
		{
			GUIEventHandler.instance.Invoke(_method, 0.0f);
		}
	}

	/// <summary>The result panel's graph: as it comes in, the mode shows or hides the retry (a league match or the
	/// award has none).</summary>
	public class MatchRetryShown : MonoBehaviour
	{
		public UIButton _retry;

		void OnEnable()
		{
			GameManager.instance.curGameMode.ShowHideRetryButton(_retry, false);
		}
	}

	//=============================================================================
	// Result popups (one shows at a time; each one's OK is Btn_OK, as the message box's)
	//=============================================================================
	void MatchPopups()
	{
		// Level-up: the level status points to spend.
		GameObject status = Make.Obj("PopupStatusUpgrade", null);
		UIPopupStatus popupStatus = status.AddComponent<UIPopupStatus>();
		Transform tm = status.transform;
		MatchLabel(tm, "Title", StringTable.StringId.Menu_LevelUp_StatusPointDesc);
		Make.Text(tm, "StatusPoints", "").gameObject.AddComponent<UITextUpdater>()._type = UITextUpdater.eTextType.LeftStatusPoint;
		// UIStatusUpdater finds each stat's row and parts by their names.
		Transform rows = Make.Comp<UIStatusUpdater>("Status", tm).transform;
		string[] stats = { "Health", "Mental", "Jab", "Hook", "Uppercut" };
		for (int i = 0; i < stats.Length; ++i)
		{
			Transform row = Make.Obj(stats[i], rows).transform;
			Make.Text(row, stats[i] + "_Data", "0");
			MatchBar(row, stats[i] + "_LV");
			MatchBar(row, stats[i] + "_Training");
			MatchBar(row, stats[i] + "_Item");
			UIStatusButton up = Make.Button<UIStatusButton>(tm, "Btn_Up" + stats[i], null, "Upgrade");
			up.scriptWithMethodToInvoke = up;
			up._UpgradeType = (StatUpgradeInfo.Type)i;
			up.Text = "+";
		}
		Make.Button(tm, "Btn_OK", popupStatus, "Close").Text = "OK";
		Tagged("PopupStatusUpgrade", status);

		GameObject achievement = Make.Obj("PopupAchievementComplete", null);
		UIPopupAchievementComplete complete = achievement.AddComponent<UIPopupAchievementComplete>();
		complete._name = Make.Text(achievement.transform, "Name", "");
		complete._rewardName = Make.Text(achievement.transform, "Reward", "");
		complete._rewardIcon = Make.Comp<PackedSprite>("RewardIcon", achievement.transform);
		Make.Button(achievement.transform, "Btn_OK", complete, "OnOK").Text = "OK";
		Tagged("PopupAchievementComplete", achievement);

		GameObject skills = Make.Obj("PopupUnlockedSkills", null);
		UIPopupSkillUnlocked skill = skills.AddComponent<UIPopupSkillUnlocked>();
		MatchLabel(skills.transform, "Title", StringTable.StringId.Skill_Unlock_Title);
		skill._name = Make.Text(skills.transform, "Name", "");
		skill._type = Make.Text(skills.transform, "Type", "");
		skill._desc = Make.Text(skills.transform, "Desc", "");
		skill._icon = Make.Comp<PackedSprite>("Icon", skills.transform);
		Make.Button(skills.transform, "Btn_OK", skill, "Close").Text = "OK";
		Tagged("PopupUnlockedSkills", skills);

		GameObject items = Make.Obj("PopupUnlockedItems", null);
		UIPopupUnlockedItems unlocked = items.AddComponent<UIPopupUnlockedItems>();
		MatchLabel(items.transform, "Title", StringTable.StringId.Menu_POP_UnlockedItems_Title);
		Make.Comp<UIAreaList>("Items", items.transform);
		Make.Button(items.transform, "Btn_OK", unlocked, "Close").Text = "OK";
		Make.Button(items.transform, "Btn_ItemsStore", unlocked, "GotoStore").Text = "Store";
		Tagged("PopupUnlockedItems", items);
	}

	//=============================================================================
	// Tutorial
	//=============================================================================
	/// <summary>
	/// The tutorial popup and its lessons. The mega punch lesson (TutorialMegapunch) equips the skill of id 10
	/// (SkillManager.GetSkillAttribute(10)), so the skills must have a MEGAPUNCH skill at index 10.
	/// </summary>
	void MatchTutorial()
	{
		GameObject go = Make.Obj("PopupTutorial", null);
		UIPopupTutorial popup = go.AddComponent<UIPopupTutorial>();
		Tutorial tutorial = go.AddComponent<Tutorial>();
		popup.process_stack = Make.Obj("Stack", go.transform);
		popup.Description = Make.Text(go.transform, "Desc", "");
		UIButton next = Make.Button(go.transform, "Btn_TutorialNext", tutorial, "OnNextButton");
		next.Text = "Next";
		popup.nextBtn = next.gameObject;

		UIPopupTutorial.ScenarioAttribute intro = new UIPopupTutorial.ScenarioAttribute();
		// The lessons follow at once, with their own texts.
		intro.scriptId = "";
		intro.action = Athlete.NewActionID.NUM;
		intro.ExtraFunc = "";
		intro.descPrefab = MatchNotice("Tuto_Intro", StringTable.StringId.Tutorial_Title);
		popup._tutorialScenario = new UIPopupTutorial.ScenarioAttribute[] { intro };

		TutorialStateMachine.eTutorialState[] steps = {
			TutorialStateMachine.eTutorialState.TUTORIAL_TEXT,
			TutorialStateMachine.eTutorialState.TUTORIAL_JAB_L,
			TutorialStateMachine.eTutorialState.TUTORIAL_JAB_R,
			TutorialStateMachine.eTutorialState.TUTORIAL_HOOK_L,
			TutorialStateMachine.eTutorialState.TUTORIAL_HOOK_R,
			TutorialStateMachine.eTutorialState.TUTORIAL_UPPER_L,
			TutorialStateMachine.eTutorialState.TUTORIAL_UPPER_R,
			TutorialStateMachine.eTutorialState.TUTORIAL_TEXT,
			TutorialStateMachine.eTutorialState.TUTORIAL_GUARD,
			TutorialStateMachine.eTutorialState.TUTORIAL_WEAVING_L,
			TutorialStateMachine.eTutorialState.TUTORIAL_WEAVING_R,
			TutorialStateMachine.eTutorialState.TUTORIAL_HIT_RAGE,
			TutorialStateMachine.eTutorialState.TUTORIAL_MEGAPUNCH,
		};
		string[] texts = {
			"Punch with the jab, hook and uppercut, from the left or the right. Tap Next.",
			"", "", "", "", "", "",
			"Now defend: guard against a punch, weave away from it. Tap Next.",
			"", "", "", "", "",
		};
		tutorial._lessons = new TutorialAttribute[steps.Length];
		for (int i = 0; i < steps.Length; ++i)
		{
			tutorial._lessons[i] = new TutorialAttribute();
			tutorial._lessons[i]._state = steps[i];
			tutorial._lessons[i]._scriptid = texts[i];
		}

		// The command notices the lessons bring up.
		MatchNotice("Tuto_LeftJab", StringTable.StringId.Tuto_LeftJab);
		MatchNotice("Tuto_RightJab", StringTable.StringId.Tuto_RightJab);
		MatchNotice("Tuto_LeftHook", StringTable.StringId.Tuto_LeftHook);
		MatchNotice("Tuto_RightHook", StringTable.StringId.Tuto_RightHook);
		MatchNotice("Tuto_LeftUppercut", StringTable.StringId.Tuto_LeftUppercut);
		MatchNotice("Tuto_RightUppercut", StringTable.StringId.Tuto_RightUppercut);
		MatchNotice("Tuto_LeftWeaving", StringTable.StringId.Tuto_LeftWeaving);
		MatchNotice("Tuto_RightWeaving", StringTable.StringId.Tuto_RightWeaving);
		MatchNotice("Tuto_Block", StringTable.StringId.Tuto_Block);
		MatchNotice("Tuto_Rage", StringTable.StringId.Tuto_Rage);
		MatchNotice("Tuto_MegaPunch", StringTable.StringId.Tuto_MegaPunch_InGame);

		Tagged("PopupTutorial", go);
	}

	static GameObject MatchNotice(string name, StringTable.StringId text)
	{
		GameObject go = Make.Obj(name, null);
		Make.Comp<SpriteText>("Text", go.transform).gameObject.AddComponent<SpriteTextHelper>().stringId = text;
		return Make.Prefab("Prefabs/Tutorial/" + name, go);
	}

	//=============================================================================
	// The round's graph: the "match" intro, the corner, the fight
	//=============================================================================
	void MatchFsm()
	{
		// The round intro (camera work), then the fight.
		gameFsm.AddTransition("match", "Round", MatchOnRound);
		gameFsm.AddTransition("fight", "Fight", gameManager.StateToFight);
		// The corner between rounds ends after its time, or on "continue" (its skip button); then the next
		// round's intro.
		gameFsm.AddTransition("corner", "Corner", MatchOnCorner);
		gameFsm.AddTransition("Corner", "continue", "Round", MatchOnCornerEnd);
	}

	void MatchOnRound()
	{
		gameManager.StartCoroutine(MatchWait(++matchFsmStep, "Round", MatchIntroTime, "fight"));
	}

	void MatchOnCorner()
	{
		gui.BringInCornerPanel();
		gameManager.StartCoroutine(MatchWait(++matchFsmStep, "Corner", constants._GameStateTimeTable.cornerTime, "continue"));
	}

	/// <summary>The corner's end: the next round, in the mode's in-game panel (which hides what the mode does not
	/// use), its gauges showing the DP the corner gave back.</summary>
	void MatchOnCornerEnd()
	{
		gameManager.OnCornerEnd();
		gameManager.ShowHideUI();
		gui.UpdateHealthGauge(gameManager.player);
		gui.UpdateHealthGauge(gameManager.enemy);
		MatchOnRound();
	}

	/// <summary>Sends the event after the time, unless the graph has left the state meanwhile.</summary>
	IEnumerator MatchWait(int step, string state, float time, string eventName)
	{
		yield return new WaitForSeconds(time);
		if (step == matchFsmStep && state == gameFsm.Fsm.ActiveState.Name)
			gameFsm.Fsm.Event(eventName);
	}

	//=============================================================================
	// Small parts
	//=============================================================================
	/// <summary>A text whose content the code sets through a SpriteTextHelper.</summary>
	static SpriteTextHelper MatchHelperText(Transform parent, string name)
	{
		SpriteText text = Make.Text(parent, name, "");
		SpriteTextHelper helper = text.gameObject.AddComponent<SpriteTextHelper>();
		helper.setText("");
		return helper;
	}

	/// <summary>A text showing the string of the id.</summary>
	static SpriteText MatchLabel(Transform parent, string name, StringTable.StringId id)
	{
		SpriteText text = Make.Text(parent, name, "");
		text.gameObject.AddComponent<SpriteTextHelper>().stringId = id;
		return text;
	}

	static TextMesh MatchMesh(Transform parent, string name)
	{
		return Make.Comp<TextMesh>(name, parent);
	}

	static UIProgressBar MatchBar(Transform parent, string name)
	{
		UIProgressBar bar = Make.Comp<UIProgressBar>(name, parent);
		bar.width = 200.0f;
		return bar;
	}
}
