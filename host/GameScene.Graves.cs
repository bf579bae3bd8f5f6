// The start: the game scene's graves part (J12): the pub mode's data (the zombies' looks and names, the scores,
// the rewards), its in-game texts, the graves panel with its friends' ranking, and the graves result screen.
using UnityEngine;

public partial class GameScene
{
	/// <summary>The graves panel's tag and name (GUIEventHandler.OnMenuPubMode, PubMode.OnSelected).</summary>
	public const string GravesPanelName = "Panel_Main_Play_Zombie";

	/// <summary>How many built-in zombie names there are (StringId UIText_Zombie_00 up).</summary>
	const int GravesNameCount = 6;

	partial void BuildGraves()
	{
		GravesMode();
		GravesHud();
		GravesPanel();
		GravesResult();
	}

	//=============================================================================
	// The mode's data
	//=============================================================================
	void GravesMode()
	{
		PubMode mode = pubMode;
		mode._Hides = new GameObject[0];
		mode._BgmOnStart = "";
		mode._KillSoundName = "ZombieDown";
		mode._FogParams = new FogParams();
		mode._FogParams.color = new Color(0.3f, 0.35f, 0.3f, 1.0f);
		mode._FogParams.startDistance = 2.0f;
		mode._FogParams.endDistance = 15.0f;

		// Points: a hit by the punch, twice that as a counter; a guarded punch and a dodged one; each knock-down
		// adds the down bonus times the downs so far, and a time bonus when it comes inside the opponent's window.
		mode._jabScore = 10;
		mode._hookScore = 20;
		mode._upperScore = 30;
		mode._guardScore = 5;
		mode._weavingScore = 10;
		mode._downBonusScore = 100;
		mode._bonusTimeScore = 500;
		// The window (seconds) by the downs so far: 20 s for the first opponent, shrinking to 5 s from the 15th down on.
		mode._bonusTimeCurve = AnimationCurve.Linear(0.0f, 20.0f, 15.0f, 5.0f);

		// Every other knock-down on average arms a random box, which the next one opens.
		mode._RewardChance = 50;
		mode._RewardGoldPerSec = 5;
		mode._RewardGoldMax = 300;
		mode._RewardTextAnimSpeed = 100.0f;
		mode._RewardItems = new RandomRewardItem[]
		{
			GravesReward("Gold", PubMode.eRewardType.Gold, 50, "", "Reward_Gold"),
			GravesReward("Recovery", PubMode.eRewardType.Recovery, 20, "30", "Reward_Recovery"),
			GravesReward("Rage", PubMode.eRewardType.Rage, 20, "", "Reward_Rage"),
			GravesReward("EnableRage", PubMode.eRewardType.EnableRage, 10, "", "Reward_EnableRage"),
		};
		// The box over the next opponent's head (it follows the head).
		GameObject box = Make.Obj("RandomBox", null);
		Make.Comp<PositionLinker>("Box", box.transform);
		mode._RandomBox = Make.Prefab("Graves/RandomBox", box);

		// The names the opponents go by when no friend's name is left (the text comes from the string table).
		mode._RandomNames = new RandomNameSet[GravesNameCount];
		string[] countries = { "us", "gb", "fr", "de", "jp", "br" };
		for (int i = 0; i < GravesNameCount; ++i)
		{
			mode._RandomNames[i] = new RandomNameSet();
			mode._RandomNames[i]._Country = new string[] { countries[i] };
		}

		// Every opponent is a zombie: its skin and hair (hidden items, not for sale); a slot with no zombie
		// item (an id no item has) keeps the boxer's default part.
		ShopItemInfo[] items = shopData._items;
		int skin = items.Length, hair = items.Length + 1;
		shopData._items = new ShopItemInfo[items.Length + 2];
		items.CopyTo(shopData._items, 0);
		shopData._items[skin] = GravesItem("ZombieSkin", ShopItemInfo.ItemType.SKIN, "Skin", "Skin/skin_zombie");
		shopData._items[skin]._parts._skin = true;
		shopData._items[skin]._parts._skinColor = new Color(0.55f, 0.7f, 0.5f, 1.0f);
		shopData._items[hair] = GravesItem("ZombieHair", ShopItemInfo.ItemType.HAIR, "Hair", "Hair/Hair7_Zombie");
		int[] none = { -1 };
		mode._RandomItems = new ZombieItemSet();
		mode._RandomItems._skin = skin;
		mode._RandomItems._hair = new int[] { hair };
		mode._RandomItems._head = none;
		mode._RandomItems._face = none;
		mode._RandomItems._shirts = none;
		mode._RandomItems._pants = none;
		mode._RandomItems._gloves = none;
		mode._RandomItems._shoes = none;
		mode._RandomItems._acc = none;
	}

	static RandomRewardItem GravesReward(string name, PubMode.eRewardType type, int chance, string param, string icon)
	{
		RandomRewardItem reward = new RandomRewardItem();
		reward._Name = name;
		reward._Type = type;
		reward._Chance = chance;
		reward._Param = param;
		reward._IconName = icon;
		return reward;
	}

	static ShopItemInfo GravesItem(string name, ShopItemInfo.ItemType type, string part, string texture)
	{
		ShopItemInfo item = new ShopItemInfo();
		item._name = name;
		item._itemType = type;
		item._hide = true;
		item._parts = new PartsInfo();
		item._parts._part = part;
		item._parts._textureFileName = texture;
		item._parts._colorMask = "";
		return item;
	}

	//=============================================================================
	// In-game texts: under the versus panel; the other fight modes hide them
	//=============================================================================
	void GravesHud()
	{
		PubMode mode = pubMode;
		Transform hud = Make.Obj("Graves", inGameVs._mainPanel.transform).transform;
		mode._ScoreText = Make.Text(hud, "Graves_Downs", "0");
		mode._TotalScoreTexts = new SpriteText[] { Make.Text(hud, "Graves_Score", "0") };
		mode._RewardTexts = new SpriteText[] { Make.Text(hud, "Graves_Gold", "0") };
		mode._bonusTimeTexts = new SpriteText[] { Make.Text(hud, "Graves_TimeBonus", "") };
		mode._bonusTimeBar = Make.Comp<UIProgressBar>("Graves_TimeBonusBar", hud);
		mode._bonusTimeBar.width = 200.0f;

		// The random box's reward: its icon and, for gold, the amount; its graph plays the gold effect, after which
		// the gold text counts up to the run's total (PubMode.PlayRewardTextAnim), or the other one.
		mode._RewardSprite = Make.Comp<PackedSprite>("Graves_Reward", hud);
		mode._RewardEffect = mode._RewardSprite.gameObject.AddComponent<PlayMakerFSM>();
		mode._RewardEffect.AddTransition("gold", "Gold", mode.PlayRewardTextAnim);
		mode._RewardEffect.AddTransition("others", "Others", null);
		mode._RewardEffectText = new SpriteText[] { Make.Text(mode._RewardSprite.transform, "Graves_RewardGold", "") };

		foreach (GameMode other in new GameMode[] { quickMatchMode, careerMode })
		{
			GameObject[] hides = null == other._Hides ? new GameObject[0] : other._Hides;
			other._Hides = new GameObject[hides.Length + 1];
			hides.CopyTo(other._Hides, 0);
			other._Hides[hides.Length] = hud.gameObject;
		}
	}

	//=============================================================================
	// The graves panel: the best score, the friends' ranking, start and back
	//=============================================================================
	void GravesPanel()
	{
		UIRankingPanelGraves panel = CoreRuntimePanel<UIRankingPanelGraves>(GravesPanelName);
		Transform t = panel.transform;
		CoreLabel(t, "Title", StringTable.StringId.Menu_Main_Play_Pub);
		UITextUpdater best = Make.Text(t, "BestScore", "").gameObject.AddComponent<UITextUpdater>();
		best._type = UITextUpdater.eTextType.BestScoreGravesMode;

		// The board the mode reports its score to and the ranking reads.
		RankData board = Make.Comp<RankData>("GravesRankData", t);
		board._rankingFactor = PubMode.PUBMODE_RANK_FACTOR;
		board._scope = HSPRanking.HSPRankingScope.SCOPE_FRIENDS;
		board._period = HSPRanking.HSPRankingPeriod.ALLTIME;
		board._rankShowCount = 20;

		UIRankingTab tab = Make.Comp<UIRankingTab>("GravesRanking", t);
		tab._rankBoard = board;
		UIRankListPanel page = Make.Comp<UIRankListPanel>("Page_Friends", tab.transform);
		page._period = HSPRanking.HSPRankingPeriod.ALLTIME;
		page._scope = HSPRanking.HSPRankingScope.SCOPE_FRIENDS;
		page._status = new PopupStatus();
		page._status._loadingStatus = CoreLabel(page.transform, "Status_Loading", StringTable.StringId.UIText_Loading_Ranking).gameObject;
		page._status._messageStatus = Make.Obj("Status_Message", page.transform);
		page._status._statusMessage = Make.Text(page._status._messageStatus.transform, "Txt_Message", "");
		page._status._showListStatus = Make.Obj("Status_List", page.transform);
		page._status._needLoginStatus = CoreLabel(page.transform, "Status_Login", StringTable.StringId.LineMessage_CertInfo_Message).gameObject;
		page._rankListView = Make.Comp<UIScrollList>("GravesRankList", page._status._showListStatus.transform);
		page._friendRankItemPrefab = GravesRankRow("GravesFriendRow");
		page._myRankItemPrefab = GravesRankRow("GravesMyRow");
		UITabButton button = Make.Comp<UITabButton>("Tab_GravesFriends", tab.transform);
		button.Text = "Friends";
		tab._tabPages = new UIPopupTabMenu.TabMenu[] { new UIPopupTabMenu.TabMenu("friends", button.gameObject, page.gameObject) };
		panel._rankTab = tab;

		CoreButton(t, "Btn_GravesStart", panel, "OnStartBtnDown", StringTable.StringId.Null).Text = "Start";
		CoreButton(t, "Btn_GravesBack", panel, "OnBackBtnDown", StringTable.StringId.Menu_Button_Back);
		// All of it wakes when brought in (the ranking tab then picks its page and loads it).
		panel.gameObject.SetActiveRecursively(false);
		Tagged(GravesPanelName, panel.gameObject);
	}

	/// <summary>A ranking row prefab: rank, name, score and the face.</summary>
	static GameObject GravesRankRow(string name)
	{
		RankListItem row = Make.Comp<RankListItem>(name, null);
		foreach (string part in new string[] { "Rank", "Name", "Score" })
		{
			SpriteTextHelper text = Make.Text(row.transform, part, "").gameObject.AddComponent<SpriteTextHelper>();
			text.stringId = StringTable.StringId.Null;
			if ("Rank" == part)
				row._rank = text;
			else if ("Name" == part)
				row._name = text;
			else
				row._score = text;
		}
		row._icon = Make.Comp<MeshRenderer>("Face", row.transform);
		row._icon.sharedMaterial = new Material("Face");
		return Make.Prefab("Graves/" + name, row.gameObject);
	}

	//=============================================================================
	// The result: score, downs and gold counted up, the new records, then Next
	//=============================================================================
	void GravesResult()
	{
		GameObject go = Make.Obj("Result_Graves", null);
		// Shown over the game until the match is left (as the other result screens).
		go.AddComponent<UIPanel>();
		go.tag = "InGameEffect";
		UIGravesResult result = go.AddComponent<UIGravesResult>();
		Transform t = go.transform;
		CoreLabel(t, "Label_Score", StringTable.StringId.UIText_GraveResult_Point);
		result.scoreText = Make.Text(t, "Result_Score", "");
		result._ScoreNewRecord = Make.Text(t, "NewRecord_Score", "New record!").gameObject;
		CoreLabel(t, "Label_Downs", StringTable.StringId.UIText_GraveResult_DownCount);
		result.downCountText = Make.Text(t, "Result_Downs", "");
		result._DownCountNewRecord = Make.Text(t, "NewRecord_Downs", "New record!").gameObject;
		CoreLabel(t, "Label_Gold", StringTable.StringId.UIText_GraveResult_Gold);
		result.goldText = Make.Text(t, "Result_Gold", "");
		result.startDelay = 0.5f;
		result.soundScoring = "scoring";
		result.soundNewRecord = "NewRecord";

		// Next (to the graves panel; the result routes its method to GUIEventHandler.OnResultNext).
		UIBtnChangePanel next = Make.Comp<UIBtnChangePanel>("Btn_GravesNext", t);
		next.methodToInvoke = "OnResultNext";
		next.panel = GravesPanelName;
		CoreText(next.gameObject, StringTable.StringId.Menu_Next);
		result._btnNext = next;

		pubMode._resultPrefabs = new GameObject[] { Make.Prefab("Graves/Result_Graves", go) };
	}
}
