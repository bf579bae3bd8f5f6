/*
 * Shared enumerations for game modes, ranking movement, achievements, skills, rewards, boosters,
 * item codes, lock state and store type. Most members take implicit sequential values starting at
 * zero.
 */
using UnityEngine;
using CalviLor;
public enum GameModeID : int
{
	MENU = 0,
	CAREER,
	QUICK_MATCH,
	SHOP,
	AWARD,
	REGISTER,	
	ONLINE_MATCH,
	CAREER_MANAGE,
	PUB_MODE
};
public enum RankingStatus : int
{
	UP = 0,
	DOWN,
	STAY
};
public enum eAchievementType : int
{
	HitCount = 0,
	KoWinCount,		
	KoWinRoundCount,
	PerfectWinCount,
	TkoWinCount,
	LoseCount,
	LeagueCount,
	LeagueWinCount,
	CureCount,
	RegisterBoxerCount,
	PurchaseItems,
	GraveyardScore,
	Defeat,
	CompleteGrade
}

public enum eSkillType : int
{
	PASSIVE,
	ACTIVE,	
	BASICS,
	MEGAPUNCH,
	
	/// <summary>
	/// COUNT follows the four skill kinds, so its value is 4.
	/// </summary>
	COUNT
}

public enum eBasicSkillType : int
{
	FAST_BLOCKING = 0,	
	FEINTING,
	
	COUNT
}

public enum ePassiveSkillType : int
{
	EARLY_RAGE = 0,
	REGENERATION,
	SPEED_JAB,
	SPEED_HOOK,
	SPEED_UPPERCUT,	

	COUNT
}

public enum eActiveSkillType : int
{
	EXTRA_ATTACK = 0,
	
	COUNT
}

public enum eRewardType : int
{
	INVALID = 0,
	OFFENSE,
	DEFENSE,
	BONUS,
	GOLD,
	EXP,
	
	/// <summary>
	/// RewardTypeCount is 6 because INVALID at 0 is counted along with the five real rewards.
	/// </summary>
	RewardTypeCount
}

public enum eBoosterType : int
{
	INVALID = 0,
	COIN,
	XP,
	
	BoostTypeCount
}

public enum eItemCode : int
{
	PACKAGE_ITEM = 0,
	ITEM,
	BOOST,
	SKILL,
	TRAINING,
	LEVEL_UP,
	CHALLENGER,
	HOSPITAL,	
}

public enum eLockState : int
{
	LOCKED = 0,
	NEW,
	UNLOCKED
};

public enum eStoreType : int
{	
	Invalid = 0,
	AppStore,
	TStore,
	OllehMarket,
	OZStore,
	Google
};
