// The start: the game scene's progression part: the shop's items, sets, boosts and icons, the skills, the
// leagues' levels and prizes, the missions and achievements, and the panels of the shop, the skill shop,
// the training, the boosts, the level-up, the stats, the achievements, the boxer registration and the
// career (league select, new league, ranking, next match, hospital, award).
using System;
using UnityEngine;

public partial class GameScene
{
	/// <summary>
	/// The five stat names, in the order MetaStatus builds its rows; each name also becomes part of
	/// the row's child names, e.g. "Jab" gives "Stat_Jab" holding "Data_Jab", "LV_Jab",
	/// "Training_Jab" and "Item_Jab".
	/// </summary>
	static readonly string[] MetaStatNames = { "Health", "Mental", "Jab", "Hook", "Uppercut" };

	/// <summary>
	/// Runs the data steps before the panel steps because the panels read what the data steps set:
	/// the skill panels take constants._ShopItemIcon._level from MetaShopData, and
	/// MetaAchievementPanels loops over constants._Achievements from MetaAchievementData.
	/// MetaLeagueData also reads constants._enemyAttributeTable, which must already hold at least
	/// one boxer, since it indexes entry 0.
	/// </summary>
	partial void BuildMeta()
	{
		MetaShopData();
		MetaSkillData();
		MetaLeagueData();
		MetaAchievementData();

		MetaShopPanels();
		MetaSkillPanels();
		MetaTrainingPanel();
		MetaBoostPopups();
		MetaLevelUpPopup();
		MetaStatsPanel();
		MetaAchievementPanels();
		MetaRegistrationPanels();
		MetaCareerPanels();
		MetaAward();
	}

	//=============================================================================
	// Data: shop items, sets, boosts, icons
	//=============================================================================
	void MetaShopData()
	{
		// Short local names for the enum values, so that each table entry below fits on one line.
		ShopItemInfo.ItemType pants = ShopItemInfo.ItemType.PANTS, gloves = ShopItemInfo.ItemType.GLOVES;
		ShopItemInfo.ItemType acc = ShopItemInfo.ItemType.ACC, skin = ShopItemInfo.ItemType.SKIN;
		ShopItemInfo.ItemType training = ShopItemInfo.ItemType.TRAINING;
		StatUpgradeInfo.Type health = StatUpgradeInfo.Type.HEALTH, mental = StatUpgradeInfo.Type.MENTAL;
		StatUpgradeInfo.Type jab = StatUpgradeInfo.Type.JAB, hook = StatUpgradeInfo.Type.HOOK;

		// The id of an item is its index here.
		shopData._items = new ShopItemInfo[]
		{
			/* 0 */ MetaItem("WhitePants", pants, 0, 1, StringTable.StringId.Item_WhitePants_DisplayName),
			/* 1 */ MetaItem("RedPants", pants, 150, 1, StringTable.StringId.Item_RedPants_DisplayName, MetaEffect(health, 2)),
			/* 2 */ MetaItem("RedGlove", gloves, 200, 1, StringTable.StringId.Item_RedGlove_DisplayName, MetaEffect(jab, 3)),
			/* 3 */ MetaItem("BlackGlove", gloves, 800, 3, StringTable.StringId.Item_BlackGlove_DisplayName, MetaEffect(hook, 5)),
			/* 4 */ MetaItem("SilverBelt", acc, 0, 1, StringTable.StringId.Item_SilverBelt_DisplayName, MetaEffect(mental, 3)),
			/* 5 */ MetaItem("GoldBelt", acc, 0, 1, StringTable.StringId.Item_GoldBelt_DisplayName, MetaEffect(mental, 6)),
			/* 6 */ MetaItem("SamuraiGloves", gloves, 400, 1, StringTable.StringId.Item_SamuraiGloves_DisplayName, MetaEffect(jab, 2), MetaEffect(hook, 2)),
			/* 7 */ MetaItem("SamuraiPants", pants, 300, 1, StringTable.StringId.Item_SamuraiPants_DisplayName, MetaEffect(health, 3)),
			/* 8 */ MetaItem("NaturalBeige", skin, 0, 1, StringTable.StringId.Item_NaturalBeige_DisplayName),
			/* 9 */ MetaItem("TannedBrown", skin, 100, 1, StringTable.StringId.Item_TannedBrown_DisplayName),
			/* 10 */ MetaItem("TrainingJab", training, 0, 1, StringTable.StringId.Item_TrainingAJab_DisplayName, MetaEffect(jab, 2)),
			/* 11 */ MetaItem("TrainingHealth", training, 0, 1, StringTable.StringId.Item_TrainingAHealth_DisplayName, MetaEffect(health, 2)),
			/* 12 */ MetaItem("TrainingHook", training, 0, 1, StringTable.StringId.Item_TrainingAHook_DisplayName, MetaEffect(hook, 2)),
			/* 13 */ MetaItem("TrainingUppercut", training, 0, 1, StringTable.StringId.Item_TrainingAUppercut_DisplayName, MetaEffect(StatUpgradeInfo.Type.UPPERCUT, 2)),
			/* 14 */ MetaItem("TrainingMental", training, 0, 1, StringTable.StringId.Item_TrainingAMental_DisplayName, MetaEffect(mental, 2)),
			/* 15 */ MetaItem("StarBelt", acc, 0, 1, StringTable.StringId.Item_StarBelt_DisplayName, MetaEffect(mental, 3)),
		};
		// The belts are the leagues' prizes: not for sale.
		shopData._items[4]._priceID = StringTable.StringId.Item_RewardItem_Cointext_SilverBelt;
		// The gold belt gets the same treatment as the silver one: a reward text takes the place
		// of its price of 0.
		shopData._items[5]._priceID = StringTable.StringId.Item_RewardItem_Cointext_GoldBelt;
		// The star belt is the quick match's prize for beating every boxer.
		shopData._items[15]._priceID = StringTable.StringId.Item_RewardItem_Cointext_StarBelt;
		// The Samurai gloves and pants are sold only as the set.
		shopData._items[6]._SetOnly = true;
		shopData._items[7]._SetOnly = true;

		SetItemInfo samurai = new SetItemInfo();
		// SetItemInfo passes through the same field filler as a single item. The set gets no
		// effects of its own, and its price of 600 is below its two pieces' listed prices, 400 and
		// 300, added together.
		MetaItemFields(samurai, "SamuraiSet", ShopItemInfo.ItemType.SET, 600, 1, StringTable.StringId.Item_SamuraiSet_DisplayName, new ItemEffect[0]);
		// The set's pieces are item ids, that is, indexes into _items above: 6 is SamuraiGloves
		// and 7 is SamuraiPants. The Samurai achievement repeats the same two ids, so reordering
		// _items changes both.
		samurai._SetItems = new int[] { 6, 7 };
		shopData._sets = new SetItemInfo[] { samurai };

		// Worn when nothing else is in the slot (and so owned from the start).
		shopData._DefaultParts[(int)skin] = 8;
		// Index 8 is NaturalBeige and index 0 is WhitePants, both priced at 0 in the table.
		shopData._DefaultParts[(int)pants] = 0;

		// Boosts cost cash; the first effect's value is how many matches one purchase boosts.
		shopData._CoinBoost = new ShopItemInfo[] { MetaBoost("CoinBoost", StringTable.StringId.Menu_GetBoost_Gold_01, 2, 3) };
		shopData._XpBoost = new ShopItemInfo[] { MetaBoost("XpBoost", StringTable.StringId.Menu_GetBoost_EXP_01, 2, 3) };

		// The overlays of the shop's and the skill shop's icons.
		ShopItemIconPrefab icons = new ShopItemIconPrefab();
		// The four state overlays are stored by IconState index, so the array must be at least as
		// long as the highest of these states.
		icons._stateIcons[(int)UIShopItem.IconState.POSSESSING] = MetaIconMark("Owned", "Owned");
		icons._stateIcons[(int)UIShopItem.IconState.WEARING] = MetaIconMark("Wearing", "Wearing");
		icons._stateIcons[(int)UIShopItem.IconState.LOCKED] = MetaIconMark("Locked", "Locked");
		icons._stateIcons[(int)UIShopItem.IconState.GIFT] = MetaIconMark("Gift", "Gift");
		// _locked and _gift point to the very objects already stored for LOCKED and GIFT; no
		// second prefab is made for them.
		icons._locked = icons._stateIcons[(int)UIShopItem.IconState.LOCKED];
		icons._gift = icons._stateIcons[(int)UIShopItem.IconState.GIFT];
		icons._grayed = MetaIconMark("Learnable", "Learnable");
		icons._new = MetaIconMark("New", "New");
		// The skill panels later read this badge back through constants._ShopItemIcon._level.
		icons._level = MetaLevelBadge();
		constants._ShopItemIcon = icons;
	}

	/// <summary>
	/// The params array lets the table pass no effect, one or two. With none, C# passes an empty
	/// array, so _effects is never null for table items.
	/// </summary>
	static ShopItemInfo MetaItem(string name, ShopItemInfo.ItemType type, int coin, int level, StringTable.StringId displayName, params ItemEffect[] effects)
	{
		ShopItemInfo item = new ShopItemInfo();
		MetaItemFields(item, name, type, coin, level, displayName, effects);
		return item;
	}

	/// <summary>An item in gold at its price, with its icon (a list item showing its name) in Resources.</summary>
	static void MetaItemFields(ShopItemInfo item, string name, ShopItemInfo.ItemType type, int coin, int level, StringTable.StringId displayName, ItemEffect[] effects)
	{
		item._name = name;
		// The visible texts stay empty; the display name comes through _displayNameID, and the
		// description has no id (Null).
		item._displayName = "";
		item._displayNameID = displayName;
		item._desc = "";
		item._descID = StringTable.StringId.Null;
		item._itemType = type;
		item._coin = coin;
		item._level = level;
		item._cointext = "";
		// Every item starts with no price text id; MetaShopData then overrides this for the three
		// belts only.
		item._priceID = StringTable.StringId.Null;
		item._effects = effects;
		item._parts = new PartsInfo();
		// A worn piece covers its slot with its texture (the skin also tints the others).
		if ((int)type < ShopItemInfo.EquipPosCount)
		{
			item._parts._part = type.ToString();
			item._parts._textureFileName = type + "/" + name;
			// The skin flag is set only for the SKIN slot.
			item._parts._skin = ShopItemInfo.ItemType.SKIN == type;
		}
		// The icon path, e.g. "Icons/Item_RedPants", is stored on the item and passed to
		// Make.Prefab with the built icon object, so the stored name and the prefab's name match.
		item._iconFileName = "Icons/Item_" + name;

		UIShopItem icon = Make.Comp<UIShopItem>("Item_" + name, null);
		// The label's id is the item's display name id, so each icon's caption is the item's name
		// from the string table.
		icon.gameObject.AddComponent<MetaIconLabel>().id = displayName;
		Make.Prefab(item._iconFileName, icon.gameObject);
	}

	static ItemEffect MetaEffect(StatUpgradeInfo.Type type, int value)
	{
		// Min and max are set to the same value, so the effect is a fixed amount and not a range:
		// MetaEffect(jab, 3) always gives exactly 3.
		ItemEffect effect = new ItemEffect();
		effect._type = type;
		effect._min = value;
		effect._max = value;
		return effect;
	}

	static ShopItemInfo MetaBoost(string name, StringTable.StringId displayName, int cash, int matches)
	{
		ShopItemInfo boost = new ShopItemInfo();
		boost._name = name;
		boost._displayName = "";
		boost._displayNameID = displayName;
		boost._desc = "";
		boost._cointext = "";
		// _cash marks the price as cash instead of gold; _coin still carries the amount, here 2.
		boost._cash = true;
		boost._coin = cash;
		// The match count travels as a HEALTH effect with min = max = matches, i.e. 3 for both
		// boosts built above.
		boost._effects = new ItemEffect[] { MetaEffect(StatUpgradeInfo.Type.HEALTH, matches) };
		boost._parts = new PartsInfo();
		// Boosts get no icon path, and unlike MetaItemFields no icon prefab is built for them.
		boost._iconFileName = "";
		return boost;
	}

	/// <summary>An overlay an icon puts over itself (its text stands for the image).</summary>
	static GameObject MetaIconMark(string name, string text)
	{
		// The mark is a TextMesh showing its own name, e.g. "Owned". Each call builds a new object
		// and registers it as "Icons/Mark_" plus the name.
		TextMesh mark = Make.Comp<TextMesh>("Mark_" + name, null);
		mark.text = text;
		return Make.Prefab("Icons/Mark_" + name, mark.gameObject);
	}

	/// <summary>The level badge of a skill's icon: the code writes the level into its texts.</summary>
	static GameObject MetaLevelBadge()
	{
		// The badge starts with empty text, so the level stays blank until the code that shows it
		// writes one in.
		return Make.Prefab("Icons/Mark_Level", Make.Text(null, "Mark_Level", "").gameObject);
	}

	/// <summary>An icon's printed name (the image's caption): the string table's text of its item or skill.</summary>
	public class MetaIconLabel : MonoBehaviour
	{
		/// <summary>
		/// Set right after AddComponent in MetaItemFields and MetaSkill, before Start runs, so
		/// Start reads the intended id.
		/// </summary>
		public StringTable.StringId id;

		void Start()
		{
			// The caption is read from the string table when the icon starts, not at build time,
			// so StringTable.instance must exist by then. The text goes into an
			// AutoSpriteControlBase found on the same object, so the object must carry one.
			GetComponent<AutoSpriteControlBase>().Text = StringTable.instance.GetItem(id);
		}
	}

	//=============================================================================
	// Data: skills
	//=============================================================================
	void MetaSkillData()
	{
		// A zero requirement: a level that lists it can be learned with no trained stat.
		StatUpgradeInfo none = StatUpgradeInfo.zero;
		SkillAttribute regeneration = MetaSkill("Regeneration", eSkillType.PASSIVE, 3, 150, true);
		regeneration._PassiveType = ePassiveSkillType.REGENERATION;
		// Levels 1 and 2 are open to anyone; level 3 takes a trained health.
		regeneration._Requires = new StatUpgradeInfo[] { none, none, new StatUpgradeInfo(10, 0, 0, 0, 0) };

		// Feinting and FastBlocking have a single level and no upgrade text (the last argument is
		// false), so each has one requirement entry.
		SkillAttribute feinting = MetaSkill("Feinting", eSkillType.BASICS, 1, 200, false);
		feinting._BasicType = eBasicSkillType.FEINTING;
		// The five constructor arguments follow the same slot order the speed skills use below:
		// jab is the third slot, hook the fourth, uppercut the fifth.
		feinting._Requires = new StatUpgradeInfo[] { new StatUpgradeInfo(0, 0, 6, 0, 0) };
		SkillAttribute blocking = MetaSkill("FastBlocking", eSkillType.BASICS, 1, 200, false);
		blocking._BasicType = eBasicSkillType.FAST_BLOCKING;
		blocking._Requires = new StatUpgradeInfo[] { new StatUpgradeInfo(6, 0, 0, 0, 0) };

		SkillAttribute speedJab = MetaSkill("SpeedJab", eSkillType.PASSIVE, 3, 150, true);
		speedJab._PassiveType = ePassiveSkillType.SPEED_JAB;
		// Level 1 is free, level 2 needs 10 in the jab slot and level 3 needs 20. The hook,
		// uppercut and rage skills below follow the same 0, 10, 20 pattern in their own slots.
		speedJab._Requires = new StatUpgradeInfo[] { none, new StatUpgradeInfo(0, 0, 10, 0, 0), new StatUpgradeInfo(0, 0, 20, 0, 0) };
		SkillAttribute speedHook = MetaSkill("SpeedHook", eSkillType.PASSIVE, 3, 150, true);
		speedHook._PassiveType = ePassiveSkillType.SPEED_HOOK;
		speedHook._Requires = new StatUpgradeInfo[] { none, new StatUpgradeInfo(0, 0, 0, 10, 0), new StatUpgradeInfo(0, 0, 0, 20, 0) };
		SkillAttribute speedUppercut = MetaSkill("SpeedUppercut", eSkillType.PASSIVE, 3, 150, true);
		speedUppercut._PassiveType = ePassiveSkillType.SPEED_UPPERCUT;
		speedUppercut._Requires = new StatUpgradeInfo[] { none, new StatUpgradeInfo(0, 0, 0, 0, 10), new StatUpgradeInfo(0, 0, 0, 0, 20) };
		// Rage costs 200, while the other three-level passives cost 150.
		SkillAttribute rage = MetaSkill("Rage", eSkillType.PASSIVE, 3, 200, true);
		rage._PassiveType = ePassiveSkillType.EARLY_RAGE;
		rage._Requires = new StatUpgradeInfo[] { none, new StatUpgradeInfo(0, 10, 0, 0, 0), new StatUpgradeInfo(0, 20, 0, 0, 0) };

		// Active skills: a chance of an extra punch after one.
		SkillAttribute flickerJab = MetaExtraAttack("FlickerJab", Athlete.NewActionID.JAB_L, new StatUpgradeInfo(0, 0, 10, 0, 0));
		SkillAttribute elbow = MetaExtraAttack("Elbow", Athlete.NewActionID.HOOK_R, new StatUpgradeInfo(0, 0, 0, 10, 0));
		SkillAttribute beatDown = MetaExtraAttack("BeatDown", Athlete.NewActionID.UPPER_L, new StatUpgradeInfo(0, 0, 0, 0, 10));

		// The mega punch (the tutorial's mega punch lesson equips skill 10).
		SkillAttribute uppercut = MetaSkill("DragonUppercut", eSkillType.MEGAPUNCH, 3, 250, true);
		// The mega punch id picks which mega punch this skill is; 0 is the only one defined here.
		uppercut._MegaPunchID = 0;
		uppercut._Preview = true;
		// Levels 1 and 2 are free; level 3 needs 10 in the uppercut slot.
		uppercut._Requires = new StatUpgradeInfo[] { none, none, new StatUpgradeInfo(0, 0, 0, 0, 10) };

		// The array position is the skill's id. DragonUppercut sits at index 10, the slot the
		// tutorial comment above refers to, so inserting a skill before it would shift that index.
		skillManager._skills = new SkillAttribute[] { regeneration, feinting, blocking, speedJab, speedHook, speedUppercut, rage,
			flickerJab, elbow, beatDown, uppercut };
		// The shop lists them in this order.
		for (int i = 0; i < skillManager._skills.Length; ++i)
			skillManager._skills[i].priority = i;
	}

	static SkillAttribute MetaExtraAttack(string name, Athlete.NewActionID attack, StatUpgradeInfo requires)
	{
		// All three extra-attack skills are three-level actives costing 250, with an upgrade text.
		SkillAttribute skill = MetaSkill(name, eSkillType.ACTIVE, 3, 250, true);
		skill._ActiveType = eActiveSkillType.EXTRA_ATTACK;
		// This replaces the empty array MetaSkill sets, leaving exactly one extra punch.
		skill.extraAttacks = new Athlete.NewActionID[] { attack };
		// The chance is the same value, 20, for all three skills.
		skill.extraChance = 20;
		skill._Requires = new StatUpgradeInfo[] { requires };
		return skill;
	}

	/// <summary>A skill whose name, description and (with levels) upgrade texts are Item_Skill_[name]_*.</summary>
	static SkillAttribute MetaSkill(string name, eSkillType type, int maxLevel, int cost, bool upgradeDesc)
	{
		// The string ids are found by name. For Rage these are "Item_Skill_Rage_Name",
		// "Item_Skill_Rage_Des" and, when upgradeDesc is true, "Item_Skill_Rage_UpDes". Each must
		// exist in StringTable.StringId.
		StringTable.StringId displayName = MetaStringId("Item_Skill_" + name + "_Name");
		SkillAttribute skill = new SkillAttribute();
		skill._Name = name;
		skill._DisplayName = "";
		skill._DisplayNameID = displayName;
		skill._Desc = "";
		skill._DescID = MetaStringId("Item_Skill_" + name + "_Des");
		skill._UpgradeDesc = "";
		// Without upgrade text, _UpgradeDescID keeps the value a new SkillAttribute starts with.
		if (upgradeDesc)
			skill._UpgradeDescID = MetaStringId("Item_Skill_" + name + "_UpDes");
		skill._Type = type;
		skill._MaxLevel = maxLevel;
		skill.cost = cost;
		// Non-active skills get an empty punch list, not null; MetaExtraAttack then replaces it
		// for the active ones.
		skill.extraAttacks = new Athlete.NewActionID[0];
		skill._IconName = "Icons/Skill_" + name;

		// The icon is built like an item icon: a named object with a caption label, registered
		// under _IconName, e.g. "Icons/Skill_Rage".
		UIShopSkillIcon icon = Make.Comp<UIShopSkillIcon>("Skill_" + name, null);
		icon.gameObject.AddComponent<MetaIconLabel>().id = displayName;
		Make.Prefab(skill._IconName, icon.gameObject);
		return skill;
	}

	static StringTable.StringId MetaStringId(string name)
	{
		// Enum.Parse matches the name exactly and throws ArgumentException if StringTable.StringId
		// has no such member, so a misspelled skill name fails while the scene is being built.
		return (StringTable.StringId)Enum.Parse(typeof(StringTable.StringId), name);
	}

	//=============================================================================
	// Data: leagues, their levels and prizes, the missions
	//=============================================================================
	void MetaLeagueData()
	{
		// The silver league opens on beating the first boxer of the roster (who is open from the start),
		// the gold league on beating the last.
		string first = constants._enemyAttributeTable[0]._Name;
		// Both unlock names come from the roster's ends; with a one-boxer roster they are the same
		// name.
		string last = constants._enemyAttributeTable[constants._enemyAttributeTable.Length - 1]._Name;
		// Silver has 3 entrants and two levels. Level 1 pays 300 per fight, 100 for a cure and
		// 1000 as prize, gives item 4 (SilverBelt), and has strength 1.0. Level 2 pays 600, 200
		// and 2000, gives item 5 (GoldBelt), and has strength 1.3.
		LeagueInfo silver = MetaLeague("SilverLeague", StringTable.StringId.WorldSeries_LeagueName_01, first, 3,
			MetaLeagueLevel(300, 100, 1000, 4, 1.0f), MetaLeagueLevel(600, 200, 2000, 5, 1.3f));
		// Gold has 4 entrants and one level: 1000 per fight, 300 for a cure, a 5000 prize, item 5
		// (GoldBelt) and strength 1.5.
		LeagueInfo gold = MetaLeague("GoldLeague", StringTable.StringId.WorldSeries_LeagueName_02, last, 4,
			MetaLeagueLevel(1000, 300, 5000, 5, 1.5f));
		constants._Leagues = new LeagueInfo[] { silver, gold };

		// Only the KO_ROUND mission has a nonzero parameter, 1. The rewards rise with difficulty:
		// 200, 500 and 1000.
		constants._Missions = new MatchMissionInfo[]
		{
			MetaMission("NoDown", StringTable.StringId.WorldSeries_MissionName_NoDown, MatchMissionInfo.eCondition.NO_DOWN, 0, 200),
			MetaMission("KORound1", StringTable.StringId.WorldSeries_MissionName_KORound1, MatchMissionInfo.eCondition.KO_ROUND, 1, 500),
			MetaMission("Perfect", StringTable.StringId.WorldSeries_MissionName_Perfect, MatchMissionInfo.eCondition.PERFECT, 0, 1000),
		};
		constants._MissionChanceSuccess = 30;
		constants._MissionChanceFail = 50;
		// A registered boxer's fee, in cash.
		constants._RegistrationFee = 3;
	}

	static LeagueInfo MetaLeague(string id, StringTable.StringId displayName, string boxerForUnlock, int entries, params LeagueLevelData[] levels)
	{
		LeagueInfo league = new LeagueInfo();
		league._Name = id;
		league._DisplayNameHelper = "";
		league._DisplayNameID = displayName;
		league._BoxerForUnlock = boxerForUnlock;
		league._NumTurn = 1;
		league._NumEntries = entries;
		foreach (LeagueLevelData level in levels)
			level._EntryPool._Min = level._EntryPool._Max = entries;
		league._Levels = levels;
		return league;
	}

	/// <summary>
	/// The strength value sets both the HP and the attack handler, so one number scales both;
	/// silver level 2, for example, sets both to 1.3.
	/// </summary>
	static LeagueLevelData MetaLeagueLevel(int fightMoney, int cureFee, int prizeMoney, int prizeItem, float strength)
	{
		LeagueLevelData level = new LeagueLevelData();
		level._FightMoney = fightMoney;
		level._CureFee = cureFee;
		level._PrizeMoney = prizeMoney;
		// One prize per level, given as an item id, i.e. an index into shopData._items.
		level._PrizeItems = new int[] { prizeItem };
		// Each level gets a fresh pool and handler, which MetaLeague then fills with the entry
		// count.
		level._EntryPool = new LeagueEntryPool();
		level._Handlers = new LeagueLevelHandler();
		level._Handlers._HP = strength;
		level._Handlers._AttackPower = strength;
		return level;
	}

	static MatchMissionInfo MetaMission(string name, StringTable.StringId nameID, MatchMissionInfo.eCondition condition, int param, int reward)
	{
		MatchMissionInfo mission = new MatchMissionInfo();
		mission._name = name;
		mission._NameID = nameID;
		mission._Condition = condition;
		mission._Param = param;
		mission._Reward = reward;
		return mission;
	}

	//=============================================================================
	// Data: achievements
	//=============================================================================
	void MetaAchievementData()
	{
		// Array order matters: the Samurai entry must stay at index 6, where its item list is set
		// below, and the achievement list panel keys its entries by these indexes.
		constants._Achievements = new AchievementData[]
		{
			MetaAchievement("KoWin_01", eAchievementType.KoWinCount, "", 1, AchievementData.eRewardType.Gold, 300,
				StringTable.StringId.Achievement_Name_KoWin_01, StringTable.StringId.Achievement_Desc_KoWin),
			MetaAchievement("Lose_01", eAchievementType.LoseCount, "", 1, AchievementData.eRewardType.Gold, 100,
				StringTable.StringId.Achievement_Name_Lose_01, StringTable.StringId.Achievement_Desc_Lose),
			MetaAchievement("Defeat_Jones", eAchievementType.Defeat, "Jones", 1, AchievementData.eRewardType.Gold, 200,
				StringTable.StringId.Achievement_Name_Defeat_Jones, StringTable.StringId.Achievement_Desc_Defeat_Jones),
			MetaAchievement("Cure_01", eAchievementType.CureCount, "", 1, AchievementData.eRewardType.Gold, 100,
				StringTable.StringId.Achievement_Name_Cure_01, StringTable.StringId.Achievement_Desc_Cure),
			MetaAchievement("NewBoxer_01", eAchievementType.RegisterBoxerCount, "", 1, AchievementData.eRewardType.Cash, 2,
				StringTable.StringId.Achievement_Name_NewBoxer_01, StringTable.StringId.Achievement_Desc_NewBoxer),
			MetaAchievement("SilverLeaguePlay_01", eAchievementType.LeagueCount, "SilverLeague", 1, AchievementData.eRewardType.Cash, 3,
				StringTable.StringId.Achievement_Name_SilverLeaguePlay_01, StringTable.StringId.Achievement_Desc_SilverLeaguePlay),
			MetaAchievement("Samurai", eAchievementType.PurchaseItems, "", 2, AchievementData.eRewardType.Item, 4,
				StringTable.StringId.Achievement_Name_Samurai, StringTable.StringId.Achievement_Desc_Samurai),
		};
		// The Samurai achievement's items are the set's two piece ids (6 and 7), and its count is
		// 2. This replaces the empty list MetaAchievement gives every entry.
		constants._Achievements[6]._Items = new int[] { 6, 7 };
	}

	static AchievementData MetaAchievement(string key, eAchievementType type, string param, int count,
		AchievementData.eRewardType rewardType, int reward, StringTable.StringId name, StringTable.StringId desc)
	{
		AchievementData data = new AchievementData();
		data._name = key;
		data._NameID = name;
		data._DescID = desc;
		data._Type = type;
		data._Param = param;
		// Every achievement starts with an empty item list, not null.
		data._Items = new int[0];
		data._Count = count;
		data._RewardType = rewardType;
		data._Reward = reward;
		return data;
	}

	//=============================================================================
	// Costume shop (J13): the categories, then a category's items
	//=============================================================================
	void MetaShopPanels()
	{
		// The panel is built in stages: the title, the gold and cash counters, five category
		// buttons, the two boost buttons that open the boost popups through gui, and Back, which
		// calls the panel's own OnBack. It is registered under its tag last.
		UIShopMainPanel main = CoreRuntimePanel<UIShopMainPanel>("Panel_Main_Item");
		Transform t = main.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_Costume);
		MetaMoney(t);
		MetaCategory(t, "Btn_Skin", ShopItemInfo.ItemType.SKIN, StringTable.StringId.Shop_Category_Skin);
		MetaCategory(t, "Btn_Pants", ShopItemInfo.ItemType.PANTS, StringTable.StringId.Shop_Category_Pants);
		MetaCategory(t, "Btn_Gloves", ShopItemInfo.ItemType.GLOVES, StringTable.StringId.Shop_Category_Gloves);
		MetaCategory(t, "Btn_Acc", ShopItemInfo.ItemType.ACC, StringTable.StringId.Shop_Category_Acc);
		MetaCategory(t, "Btn_Sets", ShopItemInfo.ItemType.SET, StringTable.StringId.Shop_Category_Set);
		CoreButton(t, "Btn_CoinBoost", gui, "PopupBuyCoinBoost", StringTable.StringId.Item_BoostTypeName_COIN);
		CoreButton(t, "Btn_XpBoost", gui, "PopupBuyXpBoost", StringTable.StringId.Item_BoostTypeName_XP);
		CoreButton(t, "Btn_ShopBack", main, "OnBack", StringTable.StringId.Menu_Button_Back);
		Tagged("Panel_Main_Item", main.gameObject);

		// One panel shows the items of the category it is given; its buttons call the panel itself.
		UIShopItemPanel sub = MetaItemPanel<UIShopItemPanel>("Panel_Main_Item_Sub", ShopItemInfo.ItemType.PANTS);
		// The null target matches the comment above: Buy and Back go to the sub panel itself.
		CoreButton(sub.transform, "Btn_Buy", null, "Buy", StringTable.StringId.Menu_Button_Buy);
		CoreButton(sub.transform, "Btn_ItemsBack", null, "Back", StringTable.StringId.Menu_Button_Back);
		Tagged("Panel_Main_Item_Sub", sub.gameObject);
	}

	static void MetaCategory(Transform parent, string name, ShopItemInfo.ItemType type, StringTable.StringId label)
	{
		// The button has no target or method; it carries its category in _ItemType. The new-item
		// badge on it gets the same type, so the badge and the button refer to one category.
		UIShowShopPanelButton button = Make.Button<UIShowShopPanelButton>(parent, name, null, null);
		button._ItemType = type;
		CoreText(button.gameObject, label);
		CoreBadge<NewIconItemType>(button.transform)._type = type;
	}

	/// <summary>
	/// A panel of shop items (UIShopItemPanel or a kind of it): the item list, the selected item's name,
	/// price and description, the stats with the items' effects, and the money. The caller adds its
	/// buttons, then serves it (Tagged).
	/// </summary>
	T MetaItemPanel<T>(string tag, ShopItemInfo.ItemType type) where T : UIShopItemPanel
	{
		// The generic type lets the boxer-registration skin panel reuse the same layout as a
		// subtype of UIShopItemPanel. The type given here is the panel's starting category.
		T panel = CoreRuntimePanel<T>(tag);
		panel._ItemType = type;
		Transform t = panel.transform;
		MetaMoney(t);
		// The item list is a child of the panel and is stored on it, so the panel can fill it.
		panel._ListItems = Make.Comp<UIScrollList>("List_Items", t);
		// The selected item's details are laid out by MetaDesc under the child "Selected".
		MetaDesc<UIShopItemDescUpdater>(t, "Selected");
		// The panel fills its stats on enable, before this child's OnEnable, so no reset follows it.
		MetaStatus(t).resetOnEnable = false;
		return panel;
	}

	/// <summary>The selected item's (or skill's) name, price coin, price, description and expiry.</summary>
	static T MetaDesc<T>(Transform parent, string name) where T : UIShopItemDescUpdater
	{
		// The updater comes first, and its five children are made under it, in the order used
		// here.
		T desc = Make.Comp<T>(name, parent);
		Make.Text(desc.transform, "Text_Name", "");
		Make.Comp<PackedSprite>("Icon_Coco", desc.transform);
		Make.Text(desc.transform, "Text_Price", "");
		Make.Text(desc.transform, "Text_Desc", "");
		Make.Text(desc.transform, "Text_ExpiredTime", "");
		return desc;
	}

	/// <summary>The five stats: each row its total and its level, training and item bars.</summary>
	static UIStatusUpdater MetaStatus(Transform parent)
	{
		// Each stat gets a row with one number text and three bars 100 wide, so five rows give
		// five texts and fifteen bars.
		UIStatusUpdater status = Make.Comp<UIStatusUpdater>("Status", parent);
		foreach (string stat in MetaStatNames)
		{
			Transform row = Make.Obj("Stat_" + stat, status.transform).transform;
			Make.Text(row, "Data_" + stat, "0");
			Make.Comp<UIProgressBar>("LV_" + stat, row).width = 100f;
			Make.Comp<UIProgressBar>("Training_" + stat, row).width = 100f;
			Make.Comp<UIProgressBar>("Item_" + stat, row).width = 100f;
		}
		return status;
	}

	static void MetaMoney(Transform parent)
	{
		// Every panel that shows money gets these same two counters, gold and cash, as children
		// named Text_Gold and Text_Cash.
		MetaTextUpdater(parent, "Text_Gold", UITextUpdater.eTextType.GameMoney);
		MetaTextUpdater(parent, "Text_Cash", UITextUpdater.eTextType.Cash);
	}

	static UITextUpdater MetaTextUpdater(Transform parent, string name, UITextUpdater.eTextType type)
	{
		// The updater is added to the text's own object; _type chooses which value it keeps
		// written there.
		UITextUpdater text = Make.Text(parent, name, "").gameObject.AddComponent<UITextUpdater>();
		text._type = type;
		return text;
	}

	//=============================================================================
	// Skill shop (J15) and the mega punch select (J16)
	//=============================================================================
	void MetaSkillPanels()
	{
		UIShopSkillPanel shop = CoreRuntimePanel<UIShopSkillPanel>("Panel_Main_Shop_Skill");
		Transform t = shop.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_Skill);
		MetaMoney(t);
		shop._ListItems = Make.Comp<UIScrollList>("List_Skills", t);
		// This reads the badge made in MetaShopData, so the data step must run first, as BuildMeta
		// orders it.
		shop._LevelTextPrefab = constants._ShopItemIcon._level;
		MetaDesc<UIShopSkillDescUpdater>(t, "Selected");
		shop.status = MetaStatus(t);
		// Like the item panels, the skill shop's stats are not reset when the panel is enabled.
		shop.status.resetOnEnable = false;
		// The buy button's label turns to Upgrade once the skill is learned.
		CoreButton(t, "Btn_BuySkill", null, "OnBuyBtn", StringTable.StringId.Menu_Button_Buy);
		// Like Buy and Back, Preview has no target here.
		CoreButton(t, "Btn_Preview", null, "OnPreviewBtn", StringTable.StringId.Menu_Button_Preview);
		CoreButton(t, "Btn_SkillsBack", null, "Back", StringTable.StringId.Menu_Button_Back);
		Tagged("Panel_Main_Shop_Skill", shop.gameObject);

		// The upgrade popup keeps its own texts for the skill's name, type, current level and
		// effect, and next level and effect; its buttons call the popup itself.
		UIPopupSkillUpgrade upgrade = CoreRuntimePanel<UIPopupSkillUpgrade>("PopupSkillUpgrade");
		t = upgrade.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_POP_SkillUpgrade);
		upgrade._icon = Make.Comp<PackedSprite>("Icon", t);
		upgrade._name = Make.Text(t, "Text_Name", "");
		upgrade._type = Make.Text(t, "Text_Type", "");
		upgrade._curLv = Make.Text(t, "Text_CurLevel", "");
		upgrade._curEffect = Make.Text(t, "Text_CurEffect", "");
		upgrade._nextLv = Make.Text(t, "Text_NextLevel", "");
		upgrade._nextEffect = Make.Text(t, "Text_NextEffect", "");
		CoreButton(t, "Btn_UpgradeBuy", upgrade, "OnBuyBtn", StringTable.StringId.Menu_Button_Upgrade);
		CoreButton(t, "Btn_UpgradeClose", upgrade, "Close", StringTable.StringId.Menu_Button_Back);
		Tagged("PopupSkillUpgrade", upgrade.gameObject);

		// The owned mega punches: a tap on one equips it.
		UIPopupSkillSelect select = CoreRuntimePanel<UIPopupSkillSelect>("PopupSkillSelect");
		t = select.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_POP_SkillSelect);
		select.listItems = Make.Comp<UIAreaList>("List_MegaPunches", t);
		// A tap in the list calls OnSkillSelected on the popup, which the comment above describes
		// as equipping the chosen mega punch.
		select.listItems.scriptWithMethodToInvoke = select;
		select.listItems.methodToInvokeOnSelect = "OnSkillSelected";
		// The same shared level badge as the skill shop.
		select._LevelTextPrefab = constants._ShopItemIcon._level;
		CoreButton(t, "Btn_SkillSelectStore", select, "GotoStore", StringTable.StringId.Menu_POP_MoreSkills);
		CoreButton(t, "Btn_SkillSelectClose", select, "Close", StringTable.StringId.Menu_BtnName_OK);
		Tagged("PopupSkillSelect", select.gameObject);
	}

	//=============================================================================
	// Training (J14): training items raise the upgrade stats
	//=============================================================================
	void MetaTrainingPanel()
	{
		// Training reuses the item panel with the TRAINING category, so it lists the training
		// items (ids 10 to 14 in the table). It adds a training-point counter.
		UIShopItemPanel training = MetaItemPanel<UIShopItemPanel>("Panel_Main_Play_Career_Training", ShopItemInfo.ItemType.TRAINING);
		Transform t = training.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_Training);
		MetaTextUpdater(t, "Text_TrainingPoints", UITextUpdater.eTextType.TrainingPoint);
		// Buy and Back have no target here, like the other item panels' buttons.
		CoreButton(t, "Btn_BuyTraining", null, "Buy", StringTable.StringId.Menu_BtnName_GetTraining);
		CoreButton(t, "Btn_TrainingBack", null, "GotoMainMenu", StringTable.StringId.Menu_Button_Back);
		Tagged("Panel_Main_Play_Career_Training", training.gameObject);
	}

	//=============================================================================
	// Boosts (J19): coin and XP boosts for cash
	//=============================================================================
	void MetaBoostPopups()
	{
		// The two popups share one layout and differ in their tag, button name, booster type,
		// owned counter and description.
		MetaBoostPopup("PopupBoostCoin", "Btn_BuyCoinBoost", eBoosterType.COIN, UITextUpdater.eTextType.CoinBoostCount, StringTable.StringId.Menu_Gold_DESC);
		MetaBoostPopup("PopupBoostXp", "Btn_BuyXpBoost", eBoosterType.XP, UITextUpdater.eTextType.XpBoostCount, StringTable.StringId.Menu_EXP_DESC);
	}

	void MetaBoostPopup(string tag, string buttonName, eBoosterType type, UITextUpdater.eTextType count, StringTable.StringId desc)
	{
		UIPanel popup = CoreRuntimePanel<UIPanel>(tag);
		Transform t = popup.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_Title_BuyBoosts);
		CoreLabel(t, "Text_Desc", desc);
		MetaTextUpdater(t, "Text_Owned", count);
		MetaTextUpdater(t, "Text_Cash", UITextUpdater.eTextType.Cash);
		UIBuyItemButton buy = Make.Button<UIBuyItemButton>(t, buttonName, null, null);
		buy._BoostType = type;
		// Each boost array built in MetaShopData has one entry, at index 0.
		buy._ItemID = 0;
		// The buy button holds its own name and price texts as children.
		buy._NameTextRoot = Make.Text(buy.transform, "Text_BoostName", "").gameObject;
		buy._PriceTextRoot = Make.Text(buy.transform, "Text_BoostPrice", "").gameObject;
		// Close goes through gui's EndPopup, not through the popup itself.
		CoreButton(t, "Btn_BoostClose", gui, "EndPopup", StringTable.StringId.Menu_Button_Back);
		Tagged(tag, popup.gameObject);
	}

	//=============================================================================
	// Level-up (J17): a level for cash
	//=============================================================================
	void MetaLevelUpPopup()
	{
		// The popup keeps its fee label and its three buttons, so it can show or hide them.
		UIPopupLevelup popup = CoreRuntimePanel<UIPopupLevelup>("PopupGetLevel");
		Transform t = popup.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_SpecialTraining_Title);
		MetaTextUpdater(t, "Text_Level", UITextUpdater.eTextType.Level);
		// The experience bar is a child of the experience updater.
		Make.Comp<UIProgressBar>("ExpBar", Make.Comp<UIExpBarUpdater>("Exp", t).transform).width = 100f;
		popup._fee = CoreLabel(t, "Text_Fee", StringTable.StringId.Menu_SpecialTraining_Fee);
		MetaTextUpdater(t, "Text_Cash", UITextUpdater.eTextType.Cash);
		popup._btnTraining = CoreButton(t, "Btn_GetLevel", popup, "Training", StringTable.StringId.Menu_Button_Buy).gameObject;
		// OK and Cancel both call Close; they differ only in their label.
		popup._btnOK = CoreButton(t, "Btn_GetLevelOK", popup, "Close", StringTable.StringId.Menu_BtnName_OK).gameObject;
		popup._btnCancel = CoreButton(t, "Btn_GetLevelCancel", popup, "Close", StringTable.StringId.Menu_Button_Back).gameObject;
		Tagged("PopupGetLevel", popup.gameObject);
	}

	//=============================================================================
	// Stats and records (J25, J18)
	//=============================================================================
	void MetaStatsPanel()
	{
		UIPanelStats stats = CoreRuntimePanel<UIPanelStats>("Panel_Main_Stats");
		Transform t = stats.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_Main_Stats);
		// The flag sprite is stored on the stats panel, so the panel can set it.
		stats.spriteFlag = Make.Comp<PackedSprite>("Flag", t);
		MetaTextUpdater(t, "Text_Name", UITextUpdater.eTextType.PlayerName);
		CoreLabel(t, "Label_Level", StringTable.StringId.Menu_Stats_LV);
		MetaTextUpdater(t, "Text_Level", UITextUpdater.eTextType.Level);
		CoreLabel(t, "Label_Points", StringTable.StringId.Menu_Stats_Points);
		MetaTextUpdater(t, "Text_StatusPoints", UITextUpdater.eTextType.LeftStatusPoint);
		MetaTextUpdater(t, "Text_TrainingPoints", UITextUpdater.eTextType.TrainingPoint);
		MetaMoney(t);
		MetaTextUpdater(t, "Text_CoinBoosts", UITextUpdater.eTextType.CoinBoostCount);
		MetaTextUpdater(t, "Text_XpBoosts", UITextUpdater.eTextType.XpBoostCount);
		// The records: the best money won in each league.
		CoreLabel(t, "Label_SilverBest", StringTable.StringId.WorldSeries_LeagueName_01);
		MetaTextUpdater(t, "Text_SilverBest", UITextUpdater.eTextType.BestScoreSilverLeague);
		CoreLabel(t, "Label_GoldBest", StringTable.StringId.WorldSeries_LeagueName_02);
		MetaTextUpdater(t, "Text_GoldBest", UITextUpdater.eTextType.BestScoreGoldLeague);
		// Unlike the shop panels, this status block keeps resetOnEnable at its default.
		stats.status = MetaStatus(t);

		// The status button spends the level's points; it hides while there are none.
		UIStatusButton statusUp = Make.Button<UIStatusButton>(t, "Btn_StatusUp", stats, "OnButtonStatusUp");
		// TOTAL_COUNT is the upgrade type on the status button; it calls the panel's
		// OnButtonStatusUp.
		statusUp._UpgradeType = StatUpgradeInfo.Type.TOTAL_COUNT;
		CoreText(statusUp.gameObject, StringTable.StringId.UIText_Status);
		stats.button = statusUp;
		UILevelUpButton levelUp = Make.Button<UILevelUpButton>(t, "Btn_LevelUp", stats, "OnButtonLevelUp");
		CoreText(levelUp.gameObject, StringTable.StringId.Menu_SpecialTraining_Title);
		// The equipped mega punch: a tap opens the choice of the owned ones.
		UISkillSelectButton megaPunch = Make.Button<UISkillSelectButton>(t, "Btn_MegaPunch", null, "OnClick");
		// The button is made with no target, then set to call OnClick on itself.
		megaPunch.scriptWithMethodToInvoke = megaPunch;
		CoreText(megaPunch.gameObject, StringTable.StringId.Menu_ChooseSkill);
		megaPunch.icon = Make.Comp<PackedSprite>("Icon", megaPunch.transform);
		// Both the icon and the notice sprite are children of the button.
		megaPunch.notice = Make.Comp<PackedSprite>("Notice", megaPunch.transform);
		CoreButton(t, "Btn_StatsBack", stats, "OnBack", StringTable.StringId.Menu_Button_Back);
		Tagged("Panel_Main_Stats", stats.gameObject);
	}

	//=============================================================================
	// Achievements (J25): the list, and an achievement's progress and reward
	//=============================================================================
	void MetaAchievementPanels()
	{
		UIPanel list = CoreRuntimePanel<UIPanel>("Panel_Main_Achievement");
		Transform t = list.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_Achievement);
		// Each achievement gets an entry component holding its index and a button labelled with
		// its name that calls the entry's Show. Entry and button are siblings under the panel, not
		// nested.
		for (int i = 0; i < constants._Achievements.Length; ++i)
		{
			AchievementData data = constants._Achievements[i];
			MetaAchievementEntry entry = Make.Comp<MetaAchievementEntry>("Achv_" + data._name, t);
			entry.index = i;
			// The button's name comes from the achievement key, e.g. "Btn_Achv_KoWin_01";
			// duplicate keys would give duplicate names.
			CoreButton(t, "Btn_Achv_" + data._name, entry, "Show", data._NameID);
		}
		CoreButton(t, "Btn_AchievementsBack", gui, "GotoMainMenu", StringTable.StringId.Menu_Button_Back);
		Tagged("Panel_Main_Achievement", list.gameObject);

		UIPopupAchievementInfo info = CoreRuntimePanel<UIPopupAchievementInfo>("PopupAchievement");
		t = info.transform;
		info._name = Make.Text(t, "Text_Name", "");
		info._desc = Make.Text(t, "Text_Desc", "");
		info._complete = Make.Text(t, "Text_Progress", "");
		info._reward = Make.Text(t, "Text_Reward", "");
		// The reward icon is a sprite, separate from the reward text.
		info._coin = Make.Comp<PackedSprite>("Icon_Reward", t);
		CoreButton(t, "Btn_AchievementClose", info, "Close", StringTable.StringId.Menu_BtnName_OK);
		Tagged("PopupAchievement", info.gameObject);
	}

	/// <summary>An entry of the achievement list (the scene's list script): its tap shows the achievement.</summary>
	public class MetaAchievementEntry : MonoBehaviour
	{
		/// <summary>
		/// The position in constants._Achievements at build time.
		/// </summary>
		public int index;

		void Show()
		{
			// The entry is looked up by index in Constants.instance.achievements, so that list
			// must hold the achievements in the same order as the array the panel was built from.
			GUIEventHandler.instance.PopupAchievementDesc(Constants.instance.achievements[index]);
		}
	}

	//=============================================================================
	// Challenger registration (J8): a face photo, a name, the look and the fee
	//=============================================================================
	void MetaRegistrationPanels()
	{
		// The camera that takes the face photo (it renders once, on Save).
		GameObject faceCamera = Make.Obj("FaceCamera", null);
		// The Camera and the CustomFaceCamera share one object; constants._faceCamera keeps the
		// script, which MetaFacePhoto reaches through Constants.instance.faceCamera.
		faceCamera.AddComponent<Camera>();
		constants._faceCamera = faceCamera.AddComponent<CustomFaceCamera>();

		UIPanel face = CoreRuntimePanel<UIPanel>("Panel_Main_Play_Boxer_Registration");
		Transform t = face.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_Main_NewBoxer_PickPhoto);
		// The photo script is added to the face panel's own object and is the button's target.
		CoreButton(t, "Btn_TakePhoto", face.gameObject.AddComponent<MetaFacePhoto>(), "TakePhoto", StringTable.StringId.Menu_Main_NewBoxer_Analyzing);
		CoreButton(t, "Btn_RegisterBack", gui, "OnMainBoxerRegBack", StringTable.StringId.Menu_Button_Back);
		Tagged("Panel_Main_Play_Boxer_Registration", face.gameObject);

		UIPanelBoxerName name = CoreRuntimePanel<UIPanelBoxerName>("Panel_Main_Play_Boxer_Registration_Name");
		t = name.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_Main_NewBoxer_FillRivalID);
		name.textName = Make.Comp<UISpriteTextField>("Input_BoxerName", t);
		// The name field writes into one sprite text, a child of the field.
		name.textName.spriteTexts = new SpriteText[] { Make.Text(name.textName.transform, "Text_BoxerName", "") };
		CoreButton(t, "Btn_BoxerNameNext", name, "OnNext", StringTable.StringId.Menu_Next);
		CoreButton(t, "Btn_BoxerNameBack", name, "OnBack", StringTable.StringId.Menu_Button_Back);
		Tagged("Panel_Main_Play_Boxer_Registration_Name", name.gameObject);

		// The look: the trunks to try on the new boxer (what the registration carries), the fee, and the registration.
		UIPanelBoxerSkin skin = MetaItemPanel<UIPanelBoxerSkin>("Panel_Main_Play_Boxer_Registration_Skin", ShopItemInfo.ItemType.PANTS);
		t = skin.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_Main_NewBoxer_Registration);
		CoreButton(t, "Btn_Register", null, "OnRegister", StringTable.StringId.Menu_Main_NewBoxer_SignUp);
		CoreButton(t, "Btn_SkinBack", null, "OnBack", StringTable.StringId.Menu_Button_Back);
		Tagged("Panel_Main_Play_Boxer_Registration_Skin", skin.gameObject);
	}

	/// <summary>The face panel's photo button (the scene's graph): the face camera takes the new boxer's face.</summary>
	public class MetaFacePhoto : MonoBehaviour
	{
		void TakePhoto()
		{
			// The photo is saved to TextureUtil's temporary cache path; the face camera must
			// already be set in Constants.
			Constants.instance.faceCamera.Save(TextureUtil.tempCacheFilePath);
		}
	}

	//=============================================================================
	// Career (J9, J11): league select, new league, the league's ranking, the next match, the hospital
	//=============================================================================
	void MetaCareerPanels()
	{
		UIPopupLeagueSelector select = CoreRuntimePanel<UIPopupLeagueSelector>("Panel_Popup_LeagueSelect");
		Transform t = select.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_Main_LeagueSelect);
		// Each league gets a toggle that calls the selector's own method, plus a separate text
		// beside it.
		select._silverLeagueToggle = MetaLeagueToggle(t, "Btn_SilverLeague", select, "OnMenuSilverLeague", StringTable.StringId.WorldSeries_LeagueName_01);
		select._silverLeagueText = Make.Text(t, "Text_SilverLeague", "");
		select._goldLeagueToggle = MetaLeagueToggle(t, "Btn_GoldLeague", select, "OnMenuGoldLeague", StringTable.StringId.WorldSeries_LeagueName_02);
		select._goldLeagueText = Make.Text(t, "Text_GoldLeague", "");
		CoreButton(t, "Btn_LeagueSelectClose", select, "Close", StringTable.StringId.Menu_Button_Back);
		Tagged("Panel_Popup_LeagueSelect", select.gameObject);

		UIPopupLeagueNew league = CoreRuntimePanel<UIPopupLeagueNew>("PopupLeagueNew");
		t = league.transform;
		league.txtTitle = CoreLabel(t, "Text_Title", StringTable.StringId.UIText_Pop_Title_SelectLeagueLevel);
		league.txtDesc = Make.Text(t, "Text_Desc", "");
		// The popup always builds three level buttons, each with a "Lock" child stored at the same
		// index.
		league.lockedIcons = new GameObject[3];
		for (int i = 0; i < 3; ++i)
		{
			// "Btn_Level1" calls OnSelectLevel0, and so on. The label id is
			// WorldSeries_LeagueLevel_01 plus i, so the three level ids must be consecutive in
			// StringTable.StringId.
			UIButton level = CoreButton(t, "Btn_Level" + (i + 1), league, "OnSelectLevel" + i, StringTable.StringId.WorldSeries_LeagueLevel_01 + i);
			league.lockedIcons[i] = Make.Obj("Lock", level.transform);
		}
		CoreButton(t, "Btn_LeagueStart", league, "OnOK", StringTable.StringId.Menu_BtnName_OK);
		CoreButton(t, "Btn_LeagueNewClose", league, "OnClose", StringTable.StringId.Menu_Button_Back);
		Tagged("PopupLeagueNew", league.gameObject);

		MetaRankingPanel();
		MetaNextMatchPanel();

		// The hospital wakes when it is made (its instance is set in Awake), so it is not hidden.
		UIPopupHospital hospital = Make.Comp<UIPopupHospital>("PopupHospital", null);
		t = hospital.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.UIText_Pop_Hospital);
		// The fee and effect texts are passed as one-element arrays.
		hospital._DescTextFee = new SpriteText[] { Make.Text(t, "Text_Fee", "") };
		hospital._DescTextEffect = new SpriteText[] { Make.Text(t, "Text_Effect", "") };
		// Cure calls the hospital's OnOK; Close is a separate button.
		CoreButton(t, "Btn_Cure", hospital, "OnOK", StringTable.StringId.UIText_Recovery);
		CoreButton(t, "Btn_HospitalClose", hospital, "Close", StringTable.StringId.Menu_Button_Back);
		Tagged("PopupHospital", hospital.gameObject);
	}

	static UISpriteTextStateToggleBtn MetaLeagueToggle(Transform parent, string name, MonoBehaviour target, string method, StringTable.StringId label)
	{
		// The toggle is made with Make.Comp, not Make.Button, then given its target and method by
		// hand, along with its label.
		UISpriteTextStateToggleBtn toggle = Make.Comp<UISpriteTextStateToggleBtn>(name, parent);
		toggle.scriptWithMethodToInvoke = target;
		toggle.methodToInvoke = method;
		CoreText(toggle.gameObject, label);
		return toggle;
	}

	/// <summary>
	/// The running league: its kind and level, a row per ranking (name, KO, TKO, losses, points, flag,
	/// up/down), the round, the player's condition, and what to do next.
	/// </summary>
	void MetaRankingPanel()
	{
		// The ranking panel is made with Make.Panel under the scene's panels rather than
		// CoreRuntimePanel, and it is not registered with Tagged. gui reaches it through
		// _RankingUI and _FightResultNext below.
		UIRankingPanel ranking = Make.Panel<UIRankingPanel>(panels, "Panel_Main_Play_Career");
		Transform t = ranking.transform;
		ranking._LeagueKindText = CoreLabel(t, "Text_League", StringTable.StringId.Menu_Main_Career_LeagueKind);
		// Four rows, one per rank. Each row holds a name, the KO, TKO, Lose and PTS numbers, a
		// flag and an up/down sprite, named as the ranking code looks them up.
		string[] rows = { "1st", "2nd", "3rd", "4th" };
		for (int i = 0; i < rows.Length; ++i)
		{
			Transform row = Make.Obj("3DText_" + rows[i], t).transform;
			Make.Comp<SysFontText>("Name", row);
			foreach (string column in new string[] { "KO", "TKO", "Lose", "PTS" })
				Make.Text(row, "ST_Data_" + column, "");
			Make.Comp<PackedSprite>("_SP2_Flag", row);
			Make.Comp<PackedSprite>("SP2_UpDown", row);
		}
		Make.Text(t, "ST_Data_Round", "");
		CoreLabel(t, "Label_Condition", StringTable.StringId.UIText_Player_Condition);
		// The condition bar is a child of the condition updater.
		Make.Comp<UIProgressBar>("Bar", Make.Comp<PlayerConditionUpdater>("Condition", t).transform).width = 100f;
		MetaMoney(t);
		CoreButton(t, "Btn_NextMatch", gui, "OnLeagueNextMatch", StringTable.StringId.Menu_Next);
		CoreButton(t, "Btn_Hospital", gui, "PopupHospital", StringTable.StringId.UIText_Hospital);
		CoreButton(t, "Btn_LeagueInfo", gui, "OnMenuLeagueInfo", StringTable.StringId.Menu_Main_LeagueInfo);
		CoreButton(t, "Btn_Brag", gui, "OnMenuLeagueBrag", StringTable.StringId.Menu_Main_BRAG);
		CoreButton(t, "Btn_Abandon", gui, "PopupLeagueAbandon", StringTable.StringId.Menu_Main_ABANDON);
		CoreButton(t, "Btn_LeagueBack", gui, "OnWorldSeriesMenuBack", StringTable.StringId.Menu_Button_Back);

		// Shown at load, so that it has started when it is first brought in, then hidden.
		Make.Comp<MetaStartHidden>("StartHidden", t);
		// The panel is forced active so that the MetaStartHidden child can start and then hide it.
		ranking.gameObject.SetActive(true);

		RankingUI ui = new RankingUI();
		ui._Panel = ranking;
		// Names are given a maximum length of 10.
		ui._MaxLengthName = 10;
		gui._RankingUI = ui;
		// An existing FightResultNextUI is kept, so only its _WorldSeries field is replaced and
		// any other settings stay.
		if (null == gui._FightResultNext)
			gui._FightResultNext = new FightResultNextUI();
		gui._FightResultNext._WorldSeries = ranking;
	}

	/// <summary>
	/// Hides the scene panel it is the last child of once the panel and its children have started (at the
	/// first frame), as the scene's panels were hidden after they started.
	/// </summary>
	public class MetaStartHidden : MonoBehaviour
	{
		void Start()
		{
			// Hides the parent and all its children, itself included. It therefore has to be a
			// direct child of the panel.
			transform.parent.gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>The next league match: the two boxers, the match's mission, and the fight.</summary>
	void MetaNextMatchPanel()
	{
		// Like the ranking panel, this is not registered with Tagged; gui reaches its parts
		// through _matchCareer.
		UIPanel next = Make.Panel<UIPanel>(panels, "Panel_Main_Play_Career_NextMatch");
		Transform t = next.transform;
		MatchInfoUI info = new MatchInfoUI();
		// Two cards with the same layout; the side text makes the child names differ, e.g.
		// "Name1P" and "Name2P".
		info.boxer1P = MetaBoxerCard(t, "1P");
		info.boxer2P = MetaBoxerCard(t, "2P");
		MissionSign sign = Make.Comp<MissionSign>("Mission", t);
		sign._missionDesc = Make.Text(sign.transform, "Text_Mission", "");
		// The mission sign's animator sits on the sign's own object.
		sign._missionAni = sign.gameObject.AddComponent<GameObjAnimator>();
		info.missionSign = sign;
		CoreButton(t, "Btn_Fight", gui, "OnMatchStart", StringTable.StringId.Menu_Fight);
		CoreButton(t, "Btn_NextMatchBack", gui, "OnLeagueNextMatchBack", StringTable.StringId.Menu_Button_Back);
		gui._matchCareer = info;
	}

	static BoxerInfoUI MetaBoxerCard(Transform parent, string side)
	{
		Transform card = Make.Obj("Boxer" + side, parent).transform;
		BoxerInfoUI ui = new BoxerInfoUI();
		ui._name = Make.Text(card, "Name" + side, "").gameObject.AddComponent<SpriteTextHelper>();
		ui._ranking = Make.Text(card, "Ranking" + side, "");
		ui._records = Make.Text(card, "Records" + side, "");
		ui._flag = Make.Comp<PackedSprite>("Flag" + side, card);
		ui._stats = new StatInfoUI();
		ui._stats._TextHealth = Make.Comp<TextMesh>("Health" + side, card);
		// The mental stat's text is stored in the _TextStamina field.
		ui._stats._TextStamina = Make.Comp<TextMesh>("Mental" + side, card);
		ui._stats._TextJab = Make.Comp<TextMesh>("Jab" + side, card);
		ui._stats._TextHook = Make.Comp<TextMesh>("Hook" + side, card);
		ui._stats._TextUppercut = Make.Comp<TextMesh>("Uppercut" + side, card);
		return ui;
	}

	//=============================================================================
	// Award (J10): the podium's ceremony, the prize popup
	//=============================================================================
	void MetaAward()
	{
		// Four award entries, each starting with an empty id list rather than null.
		awardMode._awardItems = new AwardMode.AwardItems[4];
		for (int i = 0; i < awardMode._awardItems.Length; ++i)
		{
			awardMode._awardItems[i] = new AwardMode.AwardItems();
			awardMode._awardItems[i]._ID = new int[0];
		}
		// Three clips, named Ceremony, Provoke and Idle, lasting 2, 1.5 and 1 seconds.
		awardMode._awardAnim = new AnimationClip[] { new AnimationClip("Ceremony", 2f), new AnimationClip("Provoke", 1.5f), new AnimationClip("Idle", 1f) };
		// The ceremony the player's place plays (1st, 2nd, 3rd, or off the podium).
		string[] places = { "1st", "2nd", "3rd", "Other" };
		// Both effect arrays are sized to the four places; only the UI effects are filled in the
		// loop below.
		awardMode._uiEffect = new GameObject[places.Length];
		awardMode._sceneEffect = new GameObject[places.Length];
		for (int i = 0; i < places.Length; ++i)
		{
			GameObject go = Make.Obj("Award_" + places[i], null);
			go.AddComponent<UIPanel>();
			// Each ceremony object is a panel with an award graph, so each one moves the result
			// along once it starts.
			go.AddComponent<MetaAwardGraph>();
			// Only first place (index 0) gets the champion reward title; the others get the prize
			// text.
			CoreLabel(go.transform, "Text_Ranking", 0 == i ? StringTable.StringId.UIText_Pop_Title_ChampionReward : StringTable.StringId.WorldSeries_PrizeDesc);
			// Registered under a path by place, e.g. "Prefabs/Award/Award_1st", and stored at that
			// place's index.
			awardMode._uiEffect[i] = Make.Prefab("Prefabs/Award/Award_" + places[i], go);
		}

		UIPopupLeagueAward popup = CoreRuntimePanel<UIPopupLeagueAward>("PopupLeagueAward");
		Transform t = popup.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.WorldSeries_WinningPrize);
		// The popup gets two description texts, each with a SpriteTextHelper.
		popup._descriptions = new SpriteTextHelper[]
		{
			Make.Text(t, "Text_Desc1", "").gameObject.AddComponent<SpriteTextHelper>(),
			Make.Text(t, "Text_Desc2", "").gameObject.AddComponent<SpriteTextHelper>(),
		};
		// Prize item icons go under the "Items" child; the shiny list starts empty.
		popup._ItemIconRoot = Make.Obj("Items", t);
		popup._shiny = new GameObject[0];
		CoreButton(t, "Btn_AwardOK", popup, "Close", StringTable.StringId.Menu_BtnName_OK);
		Tagged("PopupLeagueAward", popup.gameObject);
	}

	/// <summary>
	/// The award ceremony's graph: the podium shows for a while, then the result goes on (its popups, and
	/// the way back to the menu).
	/// </summary>
	public class MetaAwardGraph : MonoBehaviour
	{
		/// <summary>
		/// The wait in seconds before the result continues.
		/// </summary>
		public float _time = 2.0f;

		void Start()
		{
			// MonoBehaviour.Invoke calls OnResultScoreAnimEnd on the GUIEventHandler instance
			// after _time seconds; each ceremony object that starts schedules one call.
			GUIEventHandler.instance.Invoke("OnResultScoreAnimEnd", _time);
		}
	}
}
