/*
 * Loads localized text for one LangId into a StringId-to-string dictionary and answers lookups
 * from it, exposing the component through a static instance. Refresh sets the current language,
 * empties the table, then fills it. In the editor it reads an XML TextAsset that holds every
 * language; otherwise it reads a per-language binary resource under Resources/Strings. The XML
 * route expands [Name] tags inside values after all items are read, while binary values are used
 * as stored. A failed binary load, or a LangId of Count, leaves curLangId at Count, so the table
 * counts as not loaded and GetItem loads the default language on demand.
 */
using UnityEngine;
using System.Collections.Generic;

using System.IO;
using System.Xml;
using System;
using SimpleJSON;

/// <summary>
/// ExecuteInEditMode makes Unity call Awake and OnDestroy while editing as well, so the static
/// instance and a loaded table exist outside play mode.
/// </summary>
[ System.SerializableAttribute() ]
[ ExecuteInEditMode ]
public class StringTable : MonoBehaviour , CustomInspectorHelper
{
	/// <summary>
	/// GetItem(StringId) returns this for any id absent from the loaded table. Because it is a
	/// static field, reassigning it at run time changes later lookups, but not the literal
	/// "[ERROR]" returned by GetItem(string).
	/// </summary>
	public static string errorString = "[ERROR]";	// const 는 안됨 
	public static string unlocalizedString = "번역필요";	// const 는 안됨 
	/// <summary>
	/// Each name doubles as the LangId attribute value of SubItem elements in the XML and as the
	/// binary file name, e.g. en_US gives Strings/&lt;table&gt;/en_US. New languages must go before
	/// Count.
	/// </summary>
	public enum LangId
	{
		/// <summary>
		/// Value 0, and the language returned by defaultLangId, which GetItem and Awake fall back
		/// to.
		/// </summary>
		en_US = 0,
		ja_JP = 1,
		/// <summary>
		/// Holds 2 and means "no language loaded": _currLangId starts here, Clear resets to it, and
		/// loaded compares against it.
		/// </summary>
		Count
	}
    
    /// <summary>
    /// Returns the name of Unity's SystemLanguage value after logging it. Those names are not
    /// LangId names, so the result cannot be passed to Parse-style LangId lookups as is.
    /// </summary>
    public string GetLocaleLanguage()
    {
        string systemLanguageText = Application.systemLanguage.ToString();
        Debug.Log("System Language : " + systemLanguageText );

        return systemLanguageText;
    }
	
	//임시로 그냥 만듬
	public enum StringId {
		/// <summary>
		/// A member's name is its key in the XML StringId attribute and in [Name] tags, and its
		/// number is the Int32 key in binary files. Renaming therefore breaks XML entries and tags,
		/// and renumbering breaks .bytes files already written. Values are explicit and may leave
		/// gaps; lookups and the tag pass treat a value with no entry as missing.
		/// </summary>
		Null = 0, 	// 제일 첫번째는 Null  : 비워둠

		Test1 = 1,
		
		//common 1000~1099		
		Common_ProposePaidVer = 1000,
		Common_BackToTitle = 1001,
		Common_QuitGame = 1002,
		Common_InPreparation = 1003,
		Common_NeedTstoreClient = 1004,
		Common_SelectSkill_Untrained = 1005,
		Common_Popup_EnableGameCenter = 1006,
		Common_PlayerRegisterSuccess = 1007,
		Common_PlayerRegister = 1008,
		Common_QuitMatch = 1009,
		Common_GiftMessage = 1010,
		Common_GameMoneyName = 1011,
		Common_GameCashName = 1012,
		Common_GiftError = 1013,
		Common_PurchaseCracked = 1014,
		Common_LeaveWarning = 1015,
		Common_CantMakePayments = 1016,
		Common_ReadyContents = 1017,
		Common_DateTimeFmt = 1018,
		Common_GameName = 1019,
		Common_EXPName = 1020,
		Common_LevelName = 1021,
		Common_TapHere = 1022,

		//1100 ~ 1199 
		GameCenter_NotAuthenticated = 1100,
		GameCenter_AuthenticatingNow = 1101,
		GameCenter_NotEnabled = 1102,

		//환자도 1200 ~ 1299
		Status_Health = 1200,
		Status_Mental = 1201,
		Status_Jab = 1202,
		Status_Hook = 1203,
		Status_Uppercut = 1204,

		//인게임 1300 ~ 1399
		InGame_WeavingSucces = 1300,
		InGame_WeavingFail   = 1301,
		InGame_Point = 1302,
		InGame_TimeBonusScore = 1303,
		InGame_MatchBonus_Complete = 1304,
		InGame_MatchBonus_Fail = 1305,
		
		//Country Code
		Common_Contry_Argentina		=	1306	,
		/// <summary>
		/// Country entries take 1306 to 1395, directly after the InGame values 1300 to 1305, and
		/// end with World and Default.
		/// </summary>
		Common_Contry_Armenia		=	1307	,
		Common_Contry_Australia		=	1308	,
		Common_Contry_Belgium		=	1309	,
		Common_Contry_Botswana		=	1310	,
		Common_Contry_Brazil		=	1311	,
		Common_Contry_Bulgaria		=	1312	,
		Common_Contry_Canada		=	1313	,
		Common_Contry_Chile			=	1314	,
		Common_Contry_China			=	1315	,
		Common_Contry_Colombia		=	1316	,
		Common_Contry_Costa_Rica	=	1317	,
		Common_Contry_Croatia		=	1318	,
		Common_Contry_Czech_Republic	=	1319	,
		Common_Contry_Denmark		=	1320	,
		Common_Contry_Dominican_Republic	=	1321	,
		Common_Contry_Ecuador		=	1322	,
		Common_Contry_Egypt			=	1323	,
		Common_Contry_El_Salvador		=	1324	,
		Common_Contry_Estonia		=	1325	,
		Common_Contry_Finland		=	1326	,
		Common_Contry_France		=	1327	,
		Common_Contry_Germany		=	1328	,
		Common_Contry_Greece		=	1329	,
		Common_Contry_Guatemala		=	1330	,
		Common_Contry_Honduras		=	1331	,
		Common_Contry_Hong_Kong		=	1332	,
		Common_Contry_Hungary		=	1333	,
		Common_Contry_India			=	1334	,
		Common_Contry_Indonesia		=	1335	,
		Common_Contry_Ireland		=	1336	,
		Common_Contry_Israel		=	1337	,
		Common_Contry_Italy			=	1338	,
		Common_Contry_Jamaica		=	1339	,
		Common_Contry_Japan			=	1340	,
		Common_Contry_Kazakhstan	=	1341	,
		Common_Contry_Kenya			=	1342	,
		Common_Contry_Kuwait		=	1343	,
		Common_Contry_Latvia		=	1344	,
		Common_Contry_Lebanon		=	1345	,
		Common_Contry_Lithuania		=	1346	,
		Common_Contry_Luxembourg	=	1347	,
		Common_Contry_Macao			=	1348	,
		Common_Contry_Macedonia		=	1349	,
		Common_Contry_Madagascar	=	1350	,
		Common_Contry_Malaysia		=	1351	,
		Common_Contry_Mali			=	1352	,
		Common_Contry_Malta			=	1353	,
		Common_Contry_Mauritius		=	1354	,
		Common_Contry_Mexico		=	1355	,
		Common_Contry_Moldova		=	1356	,
		Common_Contry_Netherlands	=	1357	,
		Common_Contry_New_Zealand	=	1358	,
		Common_Contry_Nicaragua		=	1359	,
		Common_Contry_Niger			=	1360	,
		Common_Contry_Norway		=	1361	,
		Common_Contry_Pakistan		=	1362	,
		Common_Contry_Panama		=	1363	,
		Common_Contry_Paraguay		=	1364	,
		Common_Contry_Peru			=	1365	,
		Common_Contry_Philippines	=	1366	,
		Common_Contry_Poland		=	1367	,
		Common_Contry_Portugal		=	1368	,
		Common_Contry_Qatar			=	1369	,
		Common_Contry_Romania		=	1370	,
		Common_Contry_Russian_Federation		=	1371	,
		Common_Contry_Saudi_Arabia	=	1372	,
		Common_Contry_Senegal		=	1373	,
		Common_Contry_Singapore		=	1374	,
		Common_Contry_Slovakia		=	1375	,
		Common_Contry_Slovenia		=	1376	,
		Common_Contry_South_Africa	=	1377	,
		Common_Contry_South_Korea	=	1378	, 
		Common_Contry_Spain			=	1379	,
		Common_Contry_Sri_Lanka		=	1380	,
		Common_Contry_Sweden		=	1381	,
		Common_Contry_Switzerland	=	1382	,
		Common_Contry_Taiwan		=	1383	,
		Common_Contry_Thailand		=	1384	,
		Common_Contry_Tunisia		=	1385	,
		Common_Contry_Turkey		=	1386	,
		Common_Contry_UAE			=	1387	,
		Common_Contry_Uganda		=	1388	,
		Common_Contry_United_Kingdom	=	1389	,
		Common_Contry_United_States_of_America	=	1390	,
		Common_Contry_Uruguay		=	1391	,
		Common_Contry_Venezuela		=	1392	,
		Common_Contry_Vietnam		=	1393	,
		Common_Contry_World		=	1394	,
		Common_Contry_Default		=	1395	,

		//2000 ~ 2099 친선전
		Exhibition_UnlockCondition_Desc = 2000,
		Exhibition_UnlockCondition_ItemDesc = 2001,
		Exhibition_LockedBoxer = 2002,
		Exhibition_BoxerUnlocked = 2003,
		Exhibition_ClearAll = 2004,
		
		//3000 ~ 3099 WorldSeries
		WorldSeries_AbandonWarning = 3000,
		WorldSeries_LockedLeague = 3001,
		WorldSeries_LeagueUnlocked = 3002,
		WorldSeries_WinningPrize = 3003,
		WorldSeries_PrizeDesc = 3004,
		WorldSeries_StartNew = 3005,
		WorldSeries_Continue = 3006,
		
		//3100 ~ 3199 CureHospital
		WorldSeries_CureFull = 3100,
		WorldSeries_CureNoMoney = 3101,
		WorldSeries_CureFee = 3102,
		WorldSeries_CureEffect = 3103,
		WorldSeries_Cure_PopupTitle = 3104,
		WorldSeries_CureWarning = 3105,
		WorldSeries_LockedLevel = 3106,
		WorldSeries_LeagueRecord = 3107,
		
		// 3200 ~ 3299 WorldSeries Mission
		WorldSeries_MissionDesc = 3200,
		WorldSeries_MissionName_Perfect = 3201,
		WorldSeries_MissionName_CounterFinishHook = 3202,
		WorldSeries_MissionName_CounterFinishUppercut = 3203,
		WorldSeries_MissionName_NoDown = 3204,
		WorldSeries_MissionName_NoGroggy = 3205,
		WorldSeries_MissionName_KORound1 = 3206,
		WorldSeries_MissionName_NoJab = 3207,
		WorldSeries_MissionName_NoHook = 3208,
		WorldSeries_MissionName_NoUppercut = 3209,
		WorldSeries_MissionName_KORound2 = 3210,
		WorldSeries_MissionName_KORound3 = 3211,
		
		//3300 ~ 3399 WorldSeries Leagues
		WorldSeries_LeagueNames = 3300,
		WorldSeries_LeagueName_01 = 3301,
		WorldSeries_LeagueName_02 = 3302,

		//3400 ~ 3499 WorldSeries Levels
		WorldSeries_LeagueLevel_01 = 3400,
		WorldSeries_LeagueLevel_02 = 3401,
		WorldSeries_LeagueLevel_03 = 3402,

		//3403 ~ 3499 Achievement
		Achievement_Desc_Cure						= 3403,
		/// <summary>
		/// Achievement ids run from 3403 through 3569, each Desc value followed by its Name values;
		/// 3500 to 3569 belong to this block too.
		/// </summary>
		Achievement_Name_Cure_01					= 3404,
		Achievement_Name_Cure_02					= 3405,
		Achievement_Name_Cure_03					= 3406,
		Achievement_Name_Cure_04					= 3407,
		Achievement_Desc_Hook						= 3408,
		Achievement_Name_Hook_01					= 3409,
		Achievement_Name_Hook_02					= 3410,
		Achievement_Name_Hook_03					= 3411,
		Achievement_Name_Hook_04					= 3412,
		Achievement_Name_Hook_05					= 3413,
		Achievement_Desc_Jab						= 3414,
		Achievement_Name_Jab_01						= 3415,
		Achievement_Name_Jab_02						= 3416,
		Achievement_Name_Jab_03						= 3417,
		Achievement_Name_Jab_04						= 3418,
		Achievement_Name_Jab_05						= 3419,
		Achievement_Desc_KoWin						= 3420,
		Achievement_Name_KoWin_01					= 3421,
		Achievement_Name_KoWin_02					= 3422,	
		Achievement_Name_KoWin_03					= 3423,
		Achievement_Name_KoWin_04					= 3424,
		Achievement_Name_KoWin_05					= 3425,
		Achievement_Desc_GoldLeaguePlay				= 3426,
		Achievement_Name_GoldLeaguePlay_01			= 3427,
		Achievement_Name_GoldLeaguePlay_02			= 3428,
		Achievement_Name_GoldLeaguePlay_03			= 3429,
		Achievement_Name_GoldLeaguePlay_04			= 3430,
		Achievement_Desc_GoldLeagueWin				= 3431,
		Achievement_Name_GoldLeagueWin_01			= 3432,
		Achievement_Name_GoldLeagueWin_02			= 3433,
		Achievement_Name_GoldLeagueWin_03			= 3434,
		Achievement_Name_GoldLeagueWin_04			= 3435,
		Achievement_Desc_Lose						= 3436,
		Achievement_Name_Lose_01					= 3437,
		Achievement_Name_Lose_02					= 3438,
		Achievement_Name_Lose_03					= 3439,
		Achievement_Name_Lose_04					= 3440,
		Achievement_Desc_NewBoxer					= 3441,
		Achievement_Name_NewBoxer_01				= 3442,
		Achievement_Name_NewBoxer_02				= 3443,
		Achievement_Desc_PerfectWin					= 3444,
		Achievement_Name_PerfectWin_01				= 3445,
		Achievement_Name_PerfectWin_02				= 3446,
		Achievement_Name_PerfectWin_03				= 3447,
		Achievement_Name_PerfectWin_04				= 3448,
		Achievement_Name_PerfectWin_05				= 3449,
		Achievement_Name_PerfectWin_06				= 3450,
		Achievement_Desc_Uppercut					= 3451,
		Achievement_Name_Uppercut_01				= 3452,
		Achievement_Name_Uppercut_02				= 3453,
		Achievement_Name_Uppercut_03				= 3454,
		Achievement_Name_Uppercut_04				= 3455,
		Achievement_Name_Uppercut_05				= 3456,
		/// <summary>
		/// GoldLeagueWin_05 has 3457 and sits after the Uppercut entries, not next to
		/// GoldLeagueWin_04 (3435), so the GoldLeagueWin values are not consecutive.
		/// </summary>
		Achievement_Name_GoldLeagueWin_05			= 3457,
		Achievement_Desc_Samurai					= 3458,
		Achievement_Name_Samurai					= 3459,
		Achievement_Desc_MuayThaiFighter			= 3460,
		Achievement_Name_MuayThaiFighter			= 3461,
		Achievement_Desc_Captain					= 3462,
		Achievement_Name_Captain					= 3463,
		Achievement_Desc_Chuno						= 3464,
		Achievement_Name_Chuno						= 3465,
		Achievement_Desc_SilverLeaguePlay			= 3466,
		Achievement_Name_SilverLeaguePlay_01		= 3467,
		Achievement_Name_SilverLeaguePlay_02		= 3468,
		Achievement_Desc_SilverLeagueWin			= 3469,
		Achievement_Name_SilverLeagueWin_01			= 3470,
		Achievement_Name_SilverLeagueWin_02			= 3471,
		Achievement_Desc_GraveyardScore				= 3472,
		Achievement_Name_GraveyardScore_01			= 3473,
		Achievement_Name_GraveyardScore_02			= 3474,
		Achievement_Name_GraveyardScore_03			= 3475,
		Achievement_Name_GraveyardScore_04			= 3476,
		Achievement_Name_GraveyardScore_05			= 3477,
		Achievement_Desc_Defeat_Jones				= 3478,
		Achievement_Name_Defeat_Jones				= 3479,
		Achievement_Desc_Defeat_TTOO				= 3480,
		Achievement_Name_Defeat_TTOO				= 3481,
		Achievement_Desc_Defeat_Pierre				= 3482,
		Achievement_Name_Defeat_Pierre				= 3483,
		Achievement_Desc_Defeat_Acosta				= 3484,
		Achievement_Name_Defeat_Acosta				= 3485,
		Achievement_Desc_Defeat_MrBrooklyn			= 3486,
		Achievement_Name_Defeat_MrBrooklyn			= 3487,
		Achievement_Desc_Defeat_Raen				= 3488,
		Achievement_Name_Defeat_Raen				= 3489,
		Achievement_Desc_Defeat_Luis				= 3490,
		Achievement_Name_Defeat_Luis				= 3491,
		Achievement_Desc_Defeat_PoYuan				= 3492,
		Achievement_Name_Defeat_PoYuan				= 3493,
		Achievement_Desc_Defeat_Haye				= 3494,
		Achievement_Name_Defeat_Haye				= 3495,
		Achievement_Desc_Defeat_Marquez				= 3496,
		Achievement_Name_Defeat_Marquez				= 3497,
		Achievement_Desc_Defeat_Uchiyama			= 3498,
		Achievement_Name_Defeat_Uchiyama			= 3499,
		Achievement_Desc_Defeat_Phoenix				= 3500,
		Achievement_Name_Defeat_Phoenix				= 3501,
		Achievement_Desc_Defeat_JungGu				= 3502,
		Achievement_Name_Defeat_JungGu				= 3503,
		Achievement_Desc_Defeat_Tyson				= 3504,
		Achievement_Name_Defeat_Tyson				= 3505,
		Achievement_Desc_Defeat_Tiger				= 3506,
		Achievement_Name_Defeat_Tiger				= 3507,
		Achievement_Desc_Defeat_Alabama				= 3508,
		Achievement_Name_Defeat_Alabama				= 3509,
		Achievement_Desc_Defeat_Jack				= 3510,
		Achievement_Name_Defeat_Jack				= 3511,
		Achievement_Desc_Defeat_GhostPirate			= 3512,
		Achievement_Name_Defeat_GhostPirate			= 3513,
		Achievement_Desc_Defeat_Lee					= 3514,
		Achievement_Name_Defeat_Lee					= 3515,
		Achievement_Desc_Defeat_MuscleRotten		= 3516,
		Achievement_Name_Defeat_MuscleRotten		= 3517,
		Achievement_Desc_Defeat_Knight				= 3518,
		Achievement_Name_Defeat_Knight				= 3519,
		Achievement_Desc_Defeat_ROBO				= 3520,
		Achievement_Name_Defeat_ROBO				= 3521,
		Achievement_Desc_CompleteGrade_Jones		= 3522,
		Achievement_Name_CompleteGrade_Jones		= 3523,
		Achievement_Desc_CompleteGrade_TTOO			= 3524,
		Achievement_Name_CompleteGrade_TTOO			= 3525,
		Achievement_Desc_CompleteGrade_Pierre		= 3526,
		Achievement_Name_CompleteGrade_Pierre		= 3527,
		Achievement_Desc_CompleteGrade_Acosta		= 3528,
		Achievement_Name_CompleteGrade_Acosta		= 3529,
		Achievement_Desc_CompleteGrade_MrBrooklyn	= 3530,
		Achievement_Name_CompleteGrade_MrBrooklyn	= 3531,
		Achievement_Desc_CompleteGrade_Raen			= 3532,
		Achievement_Name_CompleteGrade_Raen			= 3533,
		Achievement_Desc_CompleteGrade_Luis			= 3534,
		Achievement_Name_CompleteGrade_Luis			= 3535,
		Achievement_Desc_CompleteGrade_PoYuan		= 3536,
		Achievement_Name_CompleteGrade_PoYuan		= 3537,
		Achievement_Desc_CompleteGrade_Haye			= 3538,
		Achievement_Name_CompleteGrade_Haye			= 3539,
		Achievement_Desc_CompleteGrade_Marquez		= 3540,
		Achievement_Name_CompleteGrade_Marquez		= 3541,
		Achievement_Desc_CompleteGrade_Uchiyama		= 3542,
		Achievement_Name_CompleteGrade_Uchiyama		= 3543,
		Achievement_Desc_CompleteGrade_Phoenix		= 3544,
		Achievement_Name_CompleteGrade_Phoenix		= 3545,
		Achievement_Desc_CompleteGrade_JungGu		= 3546,
		Achievement_Name_CompleteGrade_JungGu		= 3547,
		Achievement_Desc_CompleteGrade_Tyson		= 3548,
		Achievement_Name_CompleteGrade_Tyson		= 3549,
		Achievement_Desc_CompleteGrade_Tiger		= 3550,
		Achievement_Name_CompleteGrade_Tiger		= 3551,
		Achievement_Desc_CompleteGrade_Alabama		= 3552,
		Achievement_Name_CompleteGrade_Alabama		= 3553,
		Achievement_Desc_CompleteGrade_Jack			= 3554,
		Achievement_Name_CompleteGrade_Jack			= 3555,
		Achievement_Desc_CompleteGrade_GhostPirate	= 3556,
		Achievement_Name_CompleteGrade_GhostPirate	= 3557,
		Achievement_Desc_CompleteGrade_Lee			= 3558,
		Achievement_Name_CompleteGrade_Lee			= 3559,
		Achievement_Desc_CompleteGrade_MuscleRotten	= 3560,
		Achievement_Name_CompleteGrade_MuscleRotten	= 3561,
		Achievement_Desc_CompleteGrade_Knight		= 3562,
		Achievement_Name_CompleteGrade_Knight		= 3563,
		Achievement_Desc_CompleteGrade_ROBO			= 3564,
		Achievement_Name_CompleteGrade_ROBO			= 3565,
		Achievement_Desc_Defeat						= 3566,
		Achievement_Name_Defeat						= 3567,
		Achievement_Desc_CompleteGrade				= 3568,
		Achievement_Name_CompleteGrade				= 3569,
		
		//4000 ~ 4099 Shop
		Shop_Success = 4000,
		Shop_AlreadyPurchased = 4001,
		Shop_NotEnoughMoney = 4002,
		Shop_NotEnoughMoney_FreeVer = 4003,
		Shop_NotAvailableItem = 4004,
		
		/// <summary>
		/// Values jump from 4004 to 4100 here, and to 4200 and 4300 for the sale-event entries.
		/// Only the explicit numbers matter, and no lookup depends on the unused values between
		/// them.
		/// </summary>
		Shop_InAppPurchase_Waiting = 4100,
		Shop_InAppPurchase_Success = 4101,
		Shop_GetCoins = 4102,
		Shop_ItemLevelLmit = 4103,
		Shop_NotEnoughCash = 4104,
		Shop_Skill_MaxLevel = 4105,
		Shop_Skill_StatusLimit = 4106,
		Shop_DuplicatedSetItem = 4107,
		Shop_SetOnly = 4108,
		Shop_SetOnly_POP_Desc = 4109,
		Shop_SetItem_Recommend = 4110,
		Shop_SetItem_JustPart_Popup = 4111,
		Shop_InAppPurchase_Fail = 4112,
		Shop_MaxLevelLimit = 4113,
		
		Shop_Category_Set = 4114,
		Shop_Category_Skin = 4115,
		Shop_Category_Face = 4116,
		Shop_Category_Hair = 4117,
		Shop_Category_Shirts = 4118,
		Shop_Category_Pants = 4119,
		Shop_Category_Gloves = 4120,
		Shop_Category_Boots = 4121,
		Shop_Category_Acc = 4122,
		  
		SaleEvent_Desc = 4200,
		SaleEvent_Popup_Title = 4201,
		SaleEvent_Popup_Title_01 = 4202,
		/// <summary>
		/// The messages start at 4300 while the titles sit at 4201 and 4202, so each title and its
		/// message differ by 99, e.g. 4202 and 4301.
		/// </summary>
		SaleEvent_Popup_Msg = 4300,
		SaleEvent_Popup_Msg_01 = 4301,
  
		//5000 ~ 5999 훈련모듈
		Training_LimitOver = 5000,
		Training_TotalLimitOver = 5001,
		Training_NotAvailable = 5002,
		
		POP_AttributeUpgrade_Title = 5003,
		POP_AttributeUpgrade_Succession = 5004,
		Training_Price_LimitOver = 5005,

		Skill_Require = 5100,
		Skill_RequireAll = 5101,
		Skill_Unlock_Title = 5102,
		
		Item_Require = 5200,
		Item_Popup_RunOut = 5201,
		Item_BoostTypeName_COIN = 5202,
		Item_BoostTypeName_XP = 5203,
		
		//6000 ~ 6999 Register
		Register_Success	= 6000,
		Register_NoName		= 6001,
		Register_ConflictName	= 6002,
		Register_DeletePopup	= 6003,
		Register_DeleteSuccess	= 6004,
		Register_LimitMaxCount	= 6005,
		Register_Confirm	= 6006,
		Register_ConfirmForFree	= 6007,

		//7000~7199 : Network 
		//공통
		Online_Disconnected	=	7000,
		Online_ServerConnectFail	=	7001,
		Online_WrongVersion	=	7002,
		Online_InvalidFormatID	=	7003,
		Online_TooShortID	=	7004,
		Online_TooLongID	=	7005,
		Online_InternalError	=	7006,
		Online_UnknownError	=	7007,
		
		// 로그인
		Online_Login	=	7100,
		Online_Login_PopupTitle	=	7101,
		Online_Login_NoID	=	7102,
		Online_Login_InvalidIDPW	=	7103,
		Online_Login_AlreadyLogin	=	7104,
		Online_Login_Warning	=	7105,
		
		//가입
		Online_JoinFail_PopupTitle	=	7200,
		Online_Join_Waiting_PopupTitle	=	7201,
		Online_Join_Waiting	=	7202,
		Online_Join_AlreadyLogin	=	7203,
		Online_Join_InternalError	=	7204,
		Online_Join_UnknownError	=	7205,
		Online_Join_Waiting_NoReply	=	7206,
		
		//접속후 초기과정 & 백 그라운드상태
		Online_Gameplay_Waiting	=	7300,
		Online_Gameplay_Disconnected	=	7301,
		Online_Gameplay_NoReply	=	7302,
		
		// 친선전 등록
		Online_AddRival_PopupTitle	=	7400,
		Online_AddRival_Waiting	=	7401,
		Online_AddRival_Success	=	7402,
		Online_AddRival_MySelf	=	7403,
		Online_AddRival_AlreadyAdded	=	7404,
		Online_AddRival_UnknownID	=	7405,
		Online_AddRival_MaxRivalLimit	=	7406,
		Online_AddRival_InternalError	=	7407,

		/// <summary>
		/// These two continue the 7300 group (7300 to 7302) although declared after the 7400 block;
		/// with explicit values, declaration order has no effect.
		/// </summary>
		Online_Gameplay_Exit_NoResponse		=	7303,
		Online_Gameplay_Exit_Disconnected		=	 7304,

		
		//미디어 매치
		Online_MatchRequest                    =   7500,
		Online_MatchRequest_ApplyLeftTime      =   7501,
		Online_MatchReady_UserExit			   =   7600,
		/// <summary>
		/// Names stand as spelled, e.g. MatchReqdy here and Contry in the country block. XML
		/// StringId attributes and [Name] tags must match them exactly, since Enum.Parse and
		/// Enum.IsDefined compare names case-sensitively.
		/// </summary>
		Online_MatchReqdy_Disconnected		   =   7601,
		
		//Quick Match
		Online_QuickMatch_Waiting	=	7700,
		Online_QuickMatch_PopupTitle	=	7701,
		Online_QuickMatch_NoPlayer	=	7702,
		
		//친선전 삭제
		Online_DelRival_PopupTitle	=	7800,
		Online_DelRival_Waiting	=	7801,
		Online_DelRival_Success	=	7802,
		Online_DelRival_UnknownID	=	7803,
		
		//Rival Match
		Online_RivalMatch_PopupTitle	=	7900,
		Online_RivalMatch_Waiting	=	7901,
		Online_RivalMatch_Refused	=	7902,
		Online_RivalMatch_Playing	=	7903,
		Online_RivalMatch_Disconnected	=	7904,
		Online_RivalMatch_Canceled	=	7905,
		Online_RivalMatch_NoReply	=	7906,

		//웨이팅 팁 9000~9999
		Loading_GameTip001 = 9000,
		Loading_GameTip002 = 9001,
		Loading_GameTip003 = 9002,
		Loading_GameTip004 = 9003,
		Loading_GameTip005 = 9004,
		Loading_GameTip006 = 9005,
		Loading_GameTip007 = 9006,
		Loading_GameTip008 = 9007,
		/// <summary>
		/// Loading_Loading and Loading_Description take 9008 and 9009, which shifts the later tips.
		/// For tips 001 to 008 the value is 8999 + N, but GameTip009 is 9010 and GameTip010 is 9011
		/// (9001 + N).
		/// </summary>
		Loading_Loading		= 9008,
		Loading_Description = 9009,
		Loading_GameTip009 = 9010,
		Loading_GameTip010 = 9011,
		Loading_Game_Caution = 9012,
        
		//메인화면 텍스트 10000 ~ 10999
		Menu_Main_Play	= 10000,
		Menu_Main_Shop	= 10001,
		Menu_Main_Stats	= 10002,
		Menu_Main_Option	= 10003,
		
		Menu_Main_Play_MatchUp	=  10004,
		Menu_Main_Play_Career	=  10005,
		Menu_Main_Play_Exhibition	=  10006,
		Menu_Main_Play_BoxerRegistration	=  10007,	//박스터 등록

		Menu_Main_Option_BGM	=  10008,
		Menu_Main_Option_Sound	=  10009,
		Menu_Main_Option_Vibration		=  10010,

		// 튜토리얼
		Menu_Main_Option_Tutorial	=  10011,
		Menu_Main_NewBoxer_PickPhoto	=  10012,
		Menu_Main_NewBoxer_Preview	=  10013,
		Menu_Main_NewBoxer_Registration	=  10014,
		Menu_Main_NewBoxer_Description	=  10015,
		Menu_Main_NewBoxer_Fee	=  10016,
		Menu_Main_NewBoxer_Name	=  10017,
		Menu_Main_NewBoxer_Analyzing	=  10018,
		Menu_Main_NewBoxer_SignUp	=  10019,
		Menu_Main_NewBoxer_FillID	=  10020,
		Menu_Main_NewBoxer_AddRival	=  10021,
		Menu_Main_NewBoxer_FillRivalID	=  10022,
		Menu_Main_NewBoxer_Rotate	=  10023,
		Menu_Main_NewBoxer_Scale	=  10024,

		// 튜토리얼2
		Menu_Main_TXT_Play	=  10025,
		Menu_Main_TXT_MainMenu	= 10026,
		Menu_Main_TXT_NewBoxer	= 10027,
		Tuto_Tips_Description	= 10028,
		Tuto_Tips_Tip01	= 10029,
		Tuto_Tips_Tip02	= 10030,
		Tuto_Tips_GoodLuck	= 10031,
		Tuto_Block	= 10032,
		Tuto_LeftHook = 10033,
		Tuto_LeftJab	= 10034,
		Tuto_LeftUppercut = 10035,
		Tuto_LeftWeaving	= 10036,
		Tuto_RightHook	= 10037,
		Tuto_RightJab	= 10038,
		Tuto_RightUppercut	= 10039,
		Tuto_RightWeaving	= 10040,

		PopUP_SelectCountry	=  10041,
		Menu_Main_LeagueSelect	=  10042,

		// 튜토리얼 3
		Menu_Main_TXT_Option	=  10043,
		InGame_SelectStrategy	= 10044,
		// 튜토리얼 4
		InGame_MissionName = 10045,

		// 캐쉬
		Menu_Next	=  10046,
		Menu_Training	=  10047,
		
		Menu_FindMatch	=  10048,
		Menu_RivalMatch	=  10049,
		Menu_YourRivals	=  10050,
		Menu_GetCoinsDes	=  10051,
		/// <summary>
		/// Numbers inside names are part of the name only and unrelated to the value, e.g.
		/// Menu_GetCoins_10000 is 10052.
		/// </summary>
		Menu_GetCoins_10000	=  10052,
		Menu_GetCoins_31000	=  10053,
		Menu_GetCoins_52000	=  10054,
		Menu_FreeToFull = 10055,
		//업적
		Menu_Achievement					=	10056,
		Menu_AchievementRate				=	10057,
		Menu_AchievementListRate			=	10058,
		Menu_AchievementListName			=	10059,
		Menu_AchievementButtonName			=	10060,
		Menu_PopUp_AchievementMission		=	10061,
		Menu_PopUp_AchievementMissionName	=	10062,
		Menu_PopUp_AchievementMissionReward	=	10063,
		Menu_PopUp_AchievementMissionObject	=	10064,
		Menu_PopUp_AchievementMissionObjectName	=	10065,
		Menu_PopUp_AchievementMissionRate	=	10066,
		Menu_PopUp_AchievementComplete		=	10067,
		Menu_PopUp_AchievementCompleteMSG	=	10068,
		Menu_AchievementListRateComplete	=	10069,
		Menu_AchievementListNameComplete	=	10070,
		Menu_PopUp_AchievementMissionNameData  =	10071,

		ReviewPopupAppName			=	10072,
		ReviewPopupTitle			=	10073,
		ReviewPopupMessage			=	10074,
		ReviewPopupOkButton			=	10075,
		ReviewPopupCancelButton		=	10076,
		Menu_Title_TouchToStart     =   10077,
		Menu_Fight                  =   10078,
		Menu_Stats_TapToJoin = 10079,
		Menu_GetCoins_73000 =  10080,
		Menu_GetCoco_3	=  10081,
		Menu_GetCoco_7	=  10082,
		Menu_GetCoco_11	=  10083,
		Menu_GetCoco_15	=  10084,
		
		Menu_Shop = 10085,
		Menu_Costume = 10086,
		Menu_Skill = 10087,
		Menu_POP_GetLeve_10 = 10088,
		Menu_POP_GetLeve_20 = 10089,
		Menu_POP_GetLeve_25 = 10090,
		Menu_POP_GetLeve_30 = 10091,
		Menu_POP_GetLeve_35 = 10092,
		Menu_POP_GetLeve_40 = 10093,
		Menu_POP_GetLeve_45 = 10094,
		Menu_POP_GetLeve_50 = 10095,
		Menu_POP_GetLevel_10_CocoValue = 10096,
		Menu_POP_GetLevel_20_CocoValue = 10097,
		Menu_POP_GetLevel_25_CocoValue = 10098,
		Menu_POP_GetLevel_30_CocoValue = 10099,
		Menu_POP_GetLevel_35_CocoValue = 10100,
		Menu_POP_GetLevel_40_CocoValue = 10101,
		Menu_POP_GetLevel_45_CocoValue = 10102,
		Menu_POP_GetLevel_50_CocoValue = 10103,
		Menu_Button_GameCenter = 10104,
		
		Menu_SpecialTraining_Title = 10105,
		Menu_SpecialTraining_Des = 10106,
		Menu_SpecialTraining_Fee = 10107,
		
		Menu_LevelUp_StatusPointDesc = 10108,
		
		Menu_Main_NewBoxer_ForFree = 10109,
		Menu_Button_Preview = 10110,
		Menu_Button_Buy = 10111,
		Menu_Button_Upgrade = 10112,
		
		POP_GetCoins_Des = 10113,

		Menu_POP_SkillSelect = 10114,
		Menu_POP_SkillUpgrade = 10115,
		Menu_Button_ViewFullVersion = 10116,
		Menu_POP_ViewFullVersion_Title = 10117,
		Menu_POP_ViewFullVersion_Features = 10118,
		Menu_POP_MoreSkills = 10119,
		Menu_POP_UnlockedItems_Title = 10120,
		Menu_POP_Button_GotoStore = 10121,

		Menu_ChooseSkill = 10122,
		Menu_Main_Play_Pub = 10123,
		Menu_Button_StartZobiePub = 10124,
		Menu_Button_Friend = 10125,
		Menu_Button_AllPlayer = 10126,
		Menu_Button_Back = 10127,
		
		Menu_Stats_Des_Attack = 10128,
		Menu_Stats_Des_Mental = 10129,
		Menu_Stats_Des_Health = 10130,
		Menu_Stats_LV = 10131,
		Menu_Stats_Points = 10132,
		Menu_BtnName_SilverLeague = 10133,
		Menu_BtnName_GoldLeague = 10134,
		Menu_BtnName_Yes = 10135,
		Menu_BtnName_No = 10136,
		Menu_BtnName_OK = 10137,
		Menu_BtnName_Cancel = 10138,
		Menu_BtnName_GetTraining = 10139,
		Menu_Main_Career_Desc = 10140,
		Menu_Main_Play_Exhibition_Desc = 10141,
		Menu_Main_Play_Exhibition_Desc_Complete = 10142,
		
		Menu_Main_Career_Desc_Final	 =	 10143,
		Menu_Main_Career_Desc_Award	 =	 10144,

		Menu_PopUp_AchievementMissionRewardCash	= 10145,
		Menu_ButtonText_Skip= 10146,
		InGame_RoundText = 10147,
		
		Menu_PopUp_AchievementMissionRewardItem	= 10148,
		Menu_PopUp_DailyEvent_Title		=	10149	,
		Menu_PopUp_DailyEvent_Term		=	10150	,
		Menu_PopUp_DailyEvent_NextEventTime	=	10151,
		Menu_PopUp_DailyEvent_Entry	=	10152	,
		Menu_PopUp_DailyEvent_Reward_Title	=	10153,

		Menu_AchievementListNameProgess	= 10154,
		Menu_AchievementListRateProgess	= 10155,
		Menu_Main_Career_LeagueKind = 10156,
		
		Menu_Main_Play_Pub_Unlock = 10157,

        Menu_BtnName_DailyEvent = 10158,
        Menu_BtnName_News = 10159,
        Menu_BtnName_Achv = 10160,
        Menu_BtnName_Profile = 10161,
        Menu_BtnName_Option = 10162,
        Menu_Main_BRAG = 10163,
        Menu_Main_ABANDON = 10164,
        Menu_Main_LeagueInfo = 10165,
        Menu_BtnName_Help = 10166,

		//11000 ~ 11999 : 튜토리얼
		Tutorial_Desc = 11000,
		/// <summary>
		/// Tutorial_Desc_00 is 11001, one past Tutorial_Desc, so Tutorial_Desc_NN equals 11001 + NN
		/// up to 11009. Tutorial_Title jumps to 11100.
		/// </summary>
		Tutorial_Desc_00	=	11001	,
		Tutorial_Desc_01	=	11002	,
		Tutorial_Desc_02 = 11003,
		Tutorial_Desc_03 = 11004,
		Tutorial_Desc_04 = 11005,
		Tutorial_Desc_05 = 11006,
		Tutorial_Desc_06 = 11007,
		Tutorial_Desc_07 = 11008,
		Tutorial_Desc_08 = 11009,
		Tutorial_Title	  =	 11100,

		//친선전 환자정보 15000~15199
		RingGirlTip_01	=	15000,
		RingGirlTip_02	=	15001,
		RingGirlTip_03	=	15002,
		RingGirlTip_04	=	15003,
		RingGirlTip_05	=	15004,
		RingGirlTip_06	=	15005,
		RingGirlTip_07	=	15006,
		RingGirlTip_08	=	15007,
		RingGirlTip_09	=	15008,
		RingGirlTip_10	=	15009,
		
		//15200~15299 : 튜토리얼
		Tuto_Rage = 15200,
		Tuto_MegaPunch_Ready_Title = 15201,
		Tuto_MegaPunch_Ready_Desc = 15202,
		Tuto_MegaPunch_InGame = 15203,
		
		//15300~15399
		EnemyTip = 15300,
		EnemyTip_Jones = 15301,
		EnemyTip_TTOO = 15302,
		EnemyTip_Pierre = 15303,
		EnemyTip_Acosta = 15304,
		EnemyTip_Brooklyn = 15305,
		EnemyTip_Raen = 15306,
		EnemyTip_Luis = 15307,
		EnemyTip_PoYuan = 15308,

		//15500~ 캐시
		Menu_GetCoins_01 = 15500	,
		Menu_GetCoins_02 = 15501	,
		Menu_GetCoins_03 = 15502	,
		Menu_GetCoins_04 = 15503	,
		Menu_GetCoins_05 = 15504	,
		Menu_GetCoins_06 = 15505	,
		Menu_GetCoins_07 = 15506	,
		Menu_GetCoins_08 = 15507	,
		Menu_GetCashCoins_01	=	15508	,
		Menu_GetCashCoins_02	=	15509	,
		Menu_GetCashCoins_03	=	15510	,
		Menu_GetCashCoins_04	=	15511	,
		Menu_GetCashCoins_05	=	15512	,
		Menu_GetCashCoins_06	=	15513	,
		Menu_GetCashCoins_07	=	15514	,
		Menu_GetCashCoins_08	=	15515	,
		Menu_Title_BuyCoins	=	15516	,
		Menu_Title_BuyCashCoins	=	15517	,
		Menu_Price_01 = 15518,
		Menu_Price_02 = 15519,
		Menu_Price_03 = 15520,
		Menu_Price_04 = 15521,
		Menu_Price_05 = 15522,
		Menu_Price_06 = 15523,
		Menu_Price_07 = 15524,
		Menu_Price_08 = 15525,
		Menu_Title_BuyBoosts = 15526,
		Menu_GetBoost_EXP_01 = 15527,
		Menu_GetBoost_EXP_02 = 15528,
		Menu_GetBoost_EXP_03 = 15529,
		Menu_GetBoost_EXP_04 = 15530,
		Menu_GetBoost_Gold_01 = 15531,
		Menu_GetBoost_Gold_02 = 15532,
		Menu_GetBoost_Gold_03 = 15533,
		Menu_GetBoost_Gold_04 = 15534,
		Menu_GetBoost_EXP_Price_01 = 15535,
		Menu_GetBoost_EXP_Price_02 = 15536,
		Menu_GetBoost_EXP_Price_03 = 15537,
		Menu_GetBoost_EXP_Price_04 = 15538,
		Menu_GetBoost_Gold_Price_01 = 15539,
		Menu_GetBoost_Gold_Price_02 = 15540,
		Menu_GetBoost_Gold_Price_03 = 15541,
		Menu_GetBoost_Gold_Price_04 = 15542,
		Menu_EXP_DESC = 15543,
		Menu_EXP_MyBoostItem = 15544,
		Menu_Gold_DESC = 15545,
		Menu_Goldcoin_MyBoostItem = 15546,
		IAP_Price_Dollar = 15547,
		IAP_Price_Won = 15548,
		
		IAP_Popup_Notify = 15549,
		
		IAP_CPI_Price_01 = 15550,

		// 16000 ~ 시작 팁
		StartupTip_Mode_Arcade = 16000,
		StartupTip_Mode_SilverLeague = 16001,
		StartupTip_Mode_GoldLeague = 16002,
		StartupTip_Mode_Graveyard = 16003,
		StartupTip_Mode_CostumeStore = 16004,
		StartupTip_Mode_TrainingCenter = 16005,
		StartupTip_Mode_ChallangerCreate = 16006,
		StartupTip_Mode_SkillStore = 16007,

		//캐릭터
		Item_Pale_DisplayName							=	20000	,
		Item_NormalHead_DisplayName						=	20001	,
		Item_Bald_DisplayName							=	20002	,
		Item_None_DisplayName							=	20003	,
		Item_NaturalBeige_DisplayName					=	20004	,
		Item_TannedBrown_DisplayName					=	20005	,
		Item_CaribbeanTan_DisplayName					=	20006	,
		
		//무에타이
		Item_MuaythaiGloves_DisplayName					=	20007	,
		Item_MuaythaiBody_DisplayName					=	20008	,
		Item_MuaythaiPants_DisplayName					=	20009	,
		Item_MuaythaiShoes_DisplayName					=	20010	,
		
		//사무라이
		Item_SamuraiHelm_DisplayName					=	20011	,
		Item_SamuraiGloves_DisplayName					=	20012	,
		Item_SamuraiArmor_DisplayName					=	20013	,
		Item_SamuraiPants_DisplayName					=	20014	,
		Item_SamuraiBoots_DisplayName					=	20015	,
		
		//Captain Bones
		Item_Eyepatch_DisplayName						=	20016	,
		
		//CHUNO
		Item_ChunoSatgat_DisplayName						=	20017	,
		Item_ChounoShirts_DisplayName					=	20018	,
		Item_ChounoPants_DisplayName						=	20019	,
		Item_ChunoGloves_DisplayName						=	20020	,
		Item_ChunoShoes_DisplayName						=	20021	,
		
		//헤어 (스타일)
		Item_HoneyGlow_DisplayName						=	20022	,
		Item_WarmBrown_DisplayName						=	20023	,
		Item_Cocoa_DisplayName							=	20024	,
		Item_Chocolate_DisplayName						=	20025	,
		Item_Coffee_DisplayName							=	20026	,
		
		//바지
		Item_BluePants_DisplayName						=	20027	,
		Item_RedPants_DisplayName						=	20028	,
		Item_WhitePants_DisplayName						=	20029	,
		
		//상의
		Item_Body_DisplayName							=	20030	,
		Item_BodyScarX_DisplayName						=	20031	,
		Item_TraingSleeveless_DisplayName				=	20032	,
		Item_ShaggyChest_DisplayName					=	20033	,
		Item_RedShoes_DisplayName						=	20034	,
		Item_BlueShoes_DisplayName						=	20035	,
		Item_GreyShoes_DisplayName						=	20036	,

		//모히칸 스타일
		Item_MohicanStyle_DisplayName				=	20037	,
		Item_PhoenixStyle_DisplayName				=	20038	,
		Item_ReggaeStyle_DisplayName				=	20039	,
		Item_ShortMStyle_DisplayName				=	20040	,

		Item_FriendlyMuttonChops_DisplayName				=	20041	,
		Item_VanDyke_DisplayName						=	20042	,
		Item_Klingon_DisplayName						=	20043	,
		Item_ShortBoxed_DisplayName						=	20044	,
		Item_SoulPatch_DisplayName						=	20045	,
		Item_FuManchu_DisplayName						=	20046	,
		Item_Handlebar_DisplayName						=	20047	,
		Item_Anchor_DisplayName							=	20048	,
		Item_MuttonChops_DisplayName						=	20049	,
		
		//액세서리
		Item_Sunglasses_DisplayName						=	20050	,
		
		Item_SilverBelt_DisplayName								=	20051	,
		Item_GoldBelt_DisplayName								=	20052	,
		
		Item_WinnerFlower_DisplayName						=	20053	,
		Item_Towel_DisplayName								=	20054	,

		Item_AngryFace_DisplayName							=	20055	,
		Item_RageFace_DisplayName							=	20056	,
		Item_BlueGloves_DisplayName							=	20057	,
		Item_MeanFace_DisplayName							=	20058	,
		Item_RedGlove_DisplayName							=	20059	,
		Item_BlackGlove_DisplayName							=	20060	,
		Item_BlackStarGloves_DisplayName					=	20061	,
		Item_FlippedUpStyle_DisplayName						=	20062	,	//FlippedUpStyle
		Item_SpikyStyle_DisplayName							=	20063	,	//SpikyStyle
		Item_LongStyle_DisplayName							=	20064	,	//LongStyle
		Item_AfroStyle_DisplayName							=	20065	,	//AfroStyle
		
		//핵너클~
		Item_NuclearGloves_DisplayName						=	20066	,
		Item_PirateGloves_DisplayName						=	20067	,
		Item_RocketGloves_DisplayName						=	20068	,
		
		//캡틴본스
		Item_CaptainShirts_DisplayName						=	20069	,
		Item_CaptainPants_DisplayName						=	20070	,		
		Item_CaptainHook_DisplayName						=	20071	,		
		Item_CaptainLegs_DisplayName						=	20072	,
		Item_CaptainHat_DisplayName							=	20073	,
		
		
		//트레이닝
		Item_TrainingAJab_DisplayName				=	20074	,
		Item_TrainingAHook_DisplayName				=	20075	,
		Item_TrainingAUppercut_DisplayName			=	20076	,
		Item_TrainingAMental_DisplayName			=	20077	,
		Item_TrainingAHealth_DisplayName			=	20078	,
		Item_BlackShoes_DisplayName					=	20079	,
		Item_BlackPants_DisplayName					=	20080	,
		
		Item_FullLips_DisplayName					= 20081	,
		Item_PockerFace_DisplayName					= 20082	,
		Item_AngryII_DisplayName					= 20083	,
		Item_Hulk_DisplayName						= 20084	,

		Item_ShortStyle_DisplayName					= 20085	,
		Item_DarkChocorate_DisplayName				= 20086	,
		Item_AngryFullLips_DisplayName						= 20087	,

		Item_CornrowsStyle_DisplayName						= 20088	,
		Item_NaturalWhite_DisplayName						= 20089	,
		Item_MohicanGold_DisplayName						= 20090	,
		Item_MohicanRed_DisplayName							= 20091	,
		Item_PhoenixBrown_DisplayName						= 20092	,
		Item_PhoenixBlack_DisplayName						= 20093	,
		Item_ReggaeBlonde_DisplayName						= 20094	,
		Item_ReggaePink_DisplayName							= 20095	,
		Item_FriendlyMuttonChopsBlonde_DisplayName						= 20096	,
		Item_FriendlyMuttonChopsRed_DisplayName						= 20097	,	
		Item_VanDykeBlonde_DisplayName						= 20098	,
		Item_VanDykeBlack_DisplayName						= 20099	,
		Item_KlingonBlonde_DisplayName						= 20100	,
		Item_KlingonSilver_DisplayName						= 20101	,
		Item_ShortBoxedBlonde_DisplayName					= 20102	,
		Item_ShortBoxedPink_DisplayName						= 20103	,
		Item_SoulPatchBlonde_DisplayName					= 20104	,
		Item_SoulPatchRed_DisplayName						= 20105	,
		Item_FuManchuBlonde_DisplayName						= 20106	,
		Item_FuManchuSilver_DisplayName						= 20107	,
		Item_HandleBarBlonde_DisplayName					= 20108	,
		Item_HandleBarBlack_DisplayName						= 20109	,
		Item_AnchorBlonde_DisplayName						= 20110	,
		Item_AnchorRed_DisplayName							= 20111	,
		Item_MuttonChopsBlonde_DisplayName					= 20112	,
		Item_MuttonChopsBlack_DisplayName					= 20113	,
		Item_ShortMBlonde_DisplayName						= 20114	,
		Item_ShortMSilver_DisplayName						= 20115	,
		Item_CornrowsBlonde_DisplayName						= 20116	,
		Item_CornrowsRed_DisplayName						= 20117	,
		Item_FlippedUpBlonde_DisplayName					= 20118	,
		Item_FlippedUpRed_DisplayName						= 20119	,
		Item_SpikyWalnut_DisplayName						= 20120	,
		Item_SpikyBlue_DisplayName							= 20121	,
		Item_LongBlonde_DisplayName							= 20122	,
		Item_LongBrown_DisplayName							= 20123	,
		Item_ShortBrown_DisplayName							= 20124	,
		Item_ShortGrey_DisplayName							= 20125	,
		
		Item_RoboHead_DisplayName							= 20126	,
		Item_RoboBody_DisplayName							= 20127	,
		Item_RoboLegs_DisplayName							= 20128	,
		Item_RoboGloves_DisplayName							= 20129	,	
		Item_RoboFoots_DisplayName							= 20130	,	
		
		Item_FootballHelmet_DisplayName						= 20131	,
		Item_FootballShoulderPad_DisplayName				= 20132	,
		Item_FootballPants_DisplayName						= 20133	,
		Item_FootballGloves_DisplayName						= 20134	,
		Item_FootballShoes_DisplayName						= 20135	,
		
		Item_KnightHelm_DisplayName							= 20136	,
		Item_KnightArmor_DisplayName						= 20137	,
		Item_KnightPants_DisplayName						= 20138	,
		Item_KnightGloves_DisplayName						= 20139	,
		Item_KnightShoes_DisplayName						= 20140	,
		
		
		// 스킬 설명 20141 ~ 20199
		Item_Skill_BodyBlow_Name							= 20141 ,
		Item_Skill_BodyBlow_Des							= 20142 ,
		Item_Skill_BodyBlow_UpDes							= 20143 ,

		Item_Skill_Straight_Name							= 20144 ,
		Item_Skill_Straight_Des							= 20145 ,
		Item_Skill_Straight_UpDes							= 20146 ,

		Item_Skill_DragonUppercut_Name							= 20147 ,
		Item_Skill_DragonUppercut_Des							= 20148 ,
		Item_Skill_DragonUppercut_UpDes							= 20149 ,

		Item_Skill_RollingBodyBlow_Name							= 20150 ,
		Item_Skill_RollingBodyBlow_Des							= 20151 ,
		Item_Skill_RollingBodyBlow_UpDes							= 20152 ,

		Item_Skill_Feinting_Name							= 20153 ,
		Item_Skill_Feinting_Des							= 20154 ,

		Item_Skill_FastBlocking_Name							= 20155 ,
		Item_Skill_FastBlocking_Des							= 20156 ,

		Item_Skill_SpeedJab_Name							= 20157 ,
		Item_Skill_SpeedJab_Des							= 20158 ,
		Item_Skill_SpeedJab_UpDes							= 20159 ,

		Item_Skill_SpeedHook_Name							= 20160 ,
		Item_Skill_SpeedHook_Des							= 20161 ,
		Item_Skill_SpeedHook_UpDes							= 20162 ,

		Item_Skill_SpeedUppercut_Name							= 20163 ,
		Item_Skill_SpeedUppercut_Des							= 20164 ,
		Item_Skill_SpeedUppercut_UpDes							= 20165 ,


		Item_Skill_DragonCombo_Name							= 20166 ,
		Item_Skill_DragonCombo_Des							= 20167 ,
		Item_Skill_DragonCombo_UpDes							= 20168 ,

		Item_Skill_SupperButting_Name							= 20169 ,
		Item_Skill_SupperButting_Des							= 20170 ,
		Item_Skill_SupperButting_UpDes							= 20171 ,

		Item_Skill_DrunkenPunch_Name							= 20172 ,
		Item_Skill_DrunkenPunch_Des							= 20173 ,
		Item_Skill_DrunkenPunch_UpDes							= 20174 ,

		Item_Skill_Rage_Name							= 20175 ,
		Item_Skill_Rage_Des							= 20176 ,
		Item_Skill_Rage_UpDes							= 20177 ,

		Item_Skill_Regeneration_Name							= 20178 ,
		Item_Skill_Regeneration_Des							= 20179 ,
		Item_Skill_Regeneration_UpDes							= 20180 ,

		Item_Skill_SuperArmor_Name							= 20181 ,
		Item_Skill_SuperArmor_Des							= 20182 ,
		Item_Skill_SuperArmor_UpDes							= 20183 ,

		//코스튬 상점에서 쓰는 실제 아이템 이름들 ( 한개 있는 api String에서 push한다 -_-;;; )
		Item_CostumeDisplayName_Hair_SantaCap = 20184,
		Item_CostumeDisplayName_Shirts_SantaShirts = 20185,
		Item_CostumeDisplayName_Pants_SantaPants = 20186,
		Item_CostumeDisplayName_Gloves_SantaGloves = 20187,
		Item_CostumeDisplayName_Shoes_SantaBoots = 20188 ,
		Item_CostumeDisplayName_Accessory_SantaBeard = 20189,

		Item_RewardItem_Cointext_SilverBelt = 20190,
		Item_RewardItem_Cointext_GoldBelt = 20191,
		Item_RewardItem_Cointext_WinnerFlow = 20192,

		Item_GoldTrainingJab_DisplayName				=	20193,
		Item_GoldTrainingHook_DisplayName				=	20194,
		Item_GoldTrainingUppercut_DisplayName			=	20195,
		Item_GoldTrainingMental_DisplayName			=	20196,
		Item_GoldTrainingHealth_DisplayName			=	20197,
	
		Item_FunkyHairstyleGrey_DisplayName						=	20198	,
		Item_FunkySkullTShirt_DisplayName						=	20199	,
		Item_FunkyCargoPants_DisplayName						=	20200	,
		Item_FunkySkullGloves_DisplayName							=	20201	,
		Item_FunkyBlackShoes_DisplayName						=	20202	,
		
		Item_SpikedBat_DisplayName							=	20203	,
		Item_JasonMask_DisplayName							=	20204	,
		
		Item_FunkyHairstyleRed_DisplayName						=	20205	,
		Item_FunkyTigerTShirt_DisplayName						=	20206	,
		Item_FunkyCombatPants_DisplayName						=	20207	,
		Item_FunkyCombatGloves_DisplayName							=	20208	,
		Item_FunkyCombatShoes_DisplayName						=	20209	,
		Item_MonkeySpanner_DisplayName							=	20210	,
		Item_RedMask_DisplayName							=	20211	,
		
		Item_FunkyHairstyleGreen_DisplayName						=	20212	,
		Item_FunkyTShirt_DisplayName							=	20213	,
		Item_FunkyPants_DisplayName							=	20214	,
		Item_FunkyGloves_DisplayName							=	20215	,
		Item_FunkyShoes_DisplayName							=	20216	,
		Item_Chickenbat_DisplayName							=	20217	,
		Item_FunkyMask_DisplayName							=	20218	,
		
		Item_ShaggyStyleGold_DisplayName							=	20219	,
		Item_YellowMartialArtsShirt_DisplayName						=	20220	,
		Item_YellowMartialArtsPants_DisplayName						=	20221	,
		Item_YellowMartialArtsShoes_DisplayName						=	20222	,

		Item_ShaggyStyleRed_DisplayName							=	20223	,
		Item_SkullLeatherGloves_DisplayName							=	20224	,
		Item_ConstructionGloves_DisplayName							=	20225	,
		Item_MagicGloves_DisplayName								=	20226	,
		Item_MorningStarGloves_DisplayName							=	20227	,
		
		Item_GoldenKnightSet_DisplayName						=	20228	,
		Item_VegabondSet_DisplayName							=	20229	,
		Item_SamuraiSet_DisplayName								=	20230	,
		Item_MuayThaiSet_DisplayName							=	20231	,
		Item_Captain_DisplayName								=	20232	,
		Item_ROBOSet_DisplayName								=	20233	,
		Item_FootballSet_DisplayName							=	20234	,

		Item_PunkASet_DisplayName								=	20235	,
		Item_PunkBSet_DisplayName								=	20236	,
		Item_PunkCSet_DisplayName								=	20237	,
		Item_YellowMartialArtsSet_DisplayName					=	20238	,

		Item_Skill_FlickerJab_Name					=	20239 ,
		Item_Skill_FlickerJab_Des					=	20240 ,
		Item_Skill_FlickerJab_UpDes				=	20241 ,

		Item_Skill_Elbow_Name					=	20242 ,
		Item_Skill_Elbow_Des					=	20243 ,
		Item_Skill_Elbow_UpDes					=	20244 ,

		Item_Skill_BeatDown_Name					=	20245 ,
		Item_Skill_BeatDown_Des					=	20246 ,
		Item_Skill_BeatDown_UpDes					=	20247 ,

		Item_Skill_BackSpinBlow_Name					=	20248 ,
		Item_Skill_BackSpinBlow_Des					=	20249 ,
		Item_Skill_BackSpinBlow_UpDes					=	20250 ,
		
		Item_SilverSkullBelt_DisplayName								=	20251,
		Item_GoldSkullBelt_DisplayName								=	20252,
		Item_StarBelt_DisplayName								=	20253,
		Item_DuckTube_DisplayName								=	20254,
		
		Item_RewardItem_Cointext_SilverSkullBelt = 20255,
		Item_RewardItem_Cointext_GoldSkullBelt = 20256,
		Item_RewardItem_Cointext_StarBelt = 20257,
		Item_RewardItem_Cointext_DuckTube = 20258,
  
		//21000 ~ 에 크래딧 텍스트 모음
		Credit_Title				=	21000	,
		Credit_GameVersion			=	21001	,
		Credit_Published			=	21002	,
		Credit_DESC					=	21003	,
		Credit_CSCODE				=	21004	,
		Credit_Contact				=	21005	,
		Credit_BuildVersion				=	21006	,
		
		//21100 ~ 에 UI 텍스트 모음
		UIText_Profile				=	21100	,
		UIText_Status				=	21101	,
		UIText_LocalBest			=	21102	,
		UIText_TrainingSelect				=	21103	,
		UIText_Skin				=	21104	,
		UIText_Registry				=	21105	,
		UIText_Retry				=	21106	,
		UIText_Hospital				=	21107	,
		UIText_PREV				=	21108	,
		UIText_Delete				=	21109,
		UIText_Pop_Hospital				=	21110	,
		UIText_Recovery				=	21111	,
		UIText_AmateurLeague				=	21112	,
		UIText_ProLeague				=	21113	,
		UIText_Pop_Title_ChampionReward				=	21114	,
		UIText_Pop_Des_02			=	21115	,
		UIText_Pop_Title_Encouragement				=	21116	,
		UIText_Pop_Des_Encouragement				=	21117	,
		UIText_Pop_Des_SkillSelect				=	21118	,
		
		UIText_Pop_Des_SelectLeagueLevel_01			=	21119	,
		UIText_Pop_Des_SelectLeagueLevel_02			=	21120	,
		UIText_Pop_Title_SelectLeagueLevel			=	21121	,
		UIText_Pop_Title_ContinueLeague			=	21122	,
		UIText_Pop_Desc_ContinueLeague			=	21123	,
		
		//MoneyCheck
		UIText_Money_Over_Title					=	21124	,	
		UIText_Money_Over_Text					=	21125	,	
		UIText_Money_Info_Title					=	21126	,	
		UIText_PaidMoney_Info_Text				=	21127	,	
		UIText_FreeMoney_Info_Text				=	21128,		
		
		//MoneyBuyPopup
		UIText_MoneyBuy_Tab_Title				=	21129	,	
 
        // FriendPower
        UIText_FriendPower_Use_Title			=	21130	,  
        UIText_FriendPower_Use_Text				=	21131	,  
        
        UIText_FriendPower_Title                =   21132   ,
        UIText_FriendPower_Text                 =   21133   ,
        UIText_FriendPower_NotEnoughPower       =   21134   ,
        
        UIText_LooserTip_TITLE					=   21135   ,
        UIText_LooserTip_Message				=   21136   ,
        UIText_Japanese_PurchaseLaw				=   21137   ,
        UIText_Japanese_PurchasePolicy			=   21138	,

        //Friend Detail View
        UIText_Friend_DetailView_Title			=   21139,
        UIText_Friend_Detail_AmaLeague_Title	=   21140,
        UIText_Friend_Detail_ProLeague_Title	=   21141,
        UIText_Friend_Detail_ZombieMode_Title	=   21142,

        //Purchase Info
        UIText_Purchase_Check_Message			=   21143,
        UIText_LevelUp_Check_Message			=   21144,

        //FriendPower Title
        UIText_FriendPower_Use_Tab_Title		=   21145,
        UIText_FriendPower_Send_Tab_Title		=   21146,
        UIText_FriendPower_Recv_Tab_Title		=   21147,
        UIText_FriendPower_Send_TIP				=   21148,
        UIText_FriendPower_Recv_TIP				=   21149,
        UIText_FriendPower_Receive_All			=   21150,

        //Result Panel Title
        UIText_Result_PlayReward_Title			=   21151,
        UIText_Result_PlayAnalytics_Title		=   21152,

        //Ranking Text
        UIText_WeeklyRanking_Title				=   21153,
        UIText_TotalRanking_Title				=   21154,
        UIText_WeeklyReset_Remain_Text			=   21155,
        UIText_TotalRanking_Text				=   21156,

        //LineLogin
        UIText_Login_Title						=   21157,
        UIText_Login_Text						=   21158,

        //Ranking Loading
        UIText_Not_Found_Ranking				=   21159,
        UIText_Loading_Ranking					=   21160,
        UIText_RequestFailed_Ranking			=   21161,
        
        //Charge Info
        UIText_Loading_PowerHistory				=   21162,
        UIText_Failed_Loading_PowerHistory		=   21163,
        UIText_NotFound_PowerHistory			=	21164,
        UIText_NotFound_PowerSender				=	21165,
       
        // Gravestone Result
        UIText_GraveResult_Point				=   21166,
        UIText_GraveResult_Gold					=   21167,
        UIText_GraveResult_DownCount			=   21168,
        UIText_Player_Condition					=   21169,
		
        //맥스 획득 텍스트
        UIText_FriendPower_Max_Status			=   21170,

        // 네트워크 타임 아웃
        UIText_NetworkTimeout_Text                =   21171,
		
		//30000 ~ 30099
		EventService_Common_Wait_Title	=	30000,	// 공용 잠시만요
		EventService_Common_Wait_Message	=	30001	,
		EventService_Common_Failed_Title	=	30002	,	// 공용 요청실패
		EventService_Common_Failed_Connect_Message	=	30003	,
		EventService_Common_Failed_Version_Message	=	30004	,
		EventService_Common_Failed_EmptyEvent_Message	=	30005	,
		EventService_RequestEvent_Success_Title	=	30006	,	// 이벤트입니다
		EventService_RequestEvent_Success_Message	=	30007	,
		EventService_EventAttend_GetItem_Title	=	30008	,	// 이벤트 아이템
		EventService_EventAttend_GetItem_Message	=	30009	,
		EventService_EventAttend_NoItem_Title	=	30010	,	// 이벤트 아이템 꽝
		EventService_EventAttend_NoItem_Message	=	30011	,	
		EventService_EventAttend_Failed_Title	=	30012	,
		EventService_EventAttend_Failed_Message	=	30013	,	
		EventService_EventAttend_NotYet_Title	=	30014	,
		EventService_EventAttend_NotYet_Message	=	30015	,	
		
		EventService_RequestEvent_Retry_Title	=	30016	,	// 네크워크 요청 뛰엄뛰엄 실패
		EventService_RequestEvent_Retry_Message	=	30017	,
		
		EventService_InvalidEventCode_Title	=	30018	,	// 유효한 값이 없습니다
		EventService_InvalidEventCode_Message	=	30019	,
		EventService_OldVersion_Title	=	30020	,	// 버젼이 구 버젼입니다
		EventService_OldVersion_Message	=	30021	,
		EventService_RewardSkill_ExpiredTime_Message	=	30022	,	// 이벤트 스킬 유효기간 만료
		EventService_EventAttend_GetSkill_Message	=	30023	,	// 출석체크로 이벤트 보상 스킬 획득
		EventService_NextTime_Message	=	30024	,	// 다음 이벤트 텍스트
		EventService_Term_Message	=	30025	,	// 이벤트 기간

		// 로컬 푸시 90000 ~
		LocalPush_DailyEvent_Title = 90000,
		/// <summary>
		/// The 90000-range block is declared ahead of the 40000 and 50000 blocks. Order alone
		/// changes nothing, but these values are larger than Count.
		/// </summary>
		LocalPush_DailyEvent_Message = 90001,
		Menu_Main_Option_LocalPush = 90002,
		
		//보상으로 스킬 등록완료
		EventService_Reward_Title	=	90003,
		EventService_Reward_Message	=	90004,
		
		//CPI 보상
		CPI_Reward_Title = 90005,
		CPI_Reward_Message = 90006,

		// 40000 ~ 라인메시지
		LineMessage_CertFailed_Title               =   40000,
		LineMessage_CertFailed_Message             =   40001,
		LineMessage_CertInfo_Message               =   40002,
		LineMessage_InviteFriend_Title             =   40003,
		LineMessage_InviteFriend_Message           =   40004,
		LineMessage_RequestFailed_FriendList = 40005,
		LineMessage_Failed_RequestRanking_Message = 40006,
		LineMessage_Find_JailBreak = 40007,
		LineMessage_Use_NickName_Info = 40008,
		LineMessage_Failed_SendAppLink = 40009,
		LineMessage_NetworkError_AppStart = 40010,
		LineMessage_NetworkError_General = 40011,
		LineMessage_NetworkError_Resume = 40012,
		LineMessage_SendInvite_Title = 40013,
		LineMessage_SendInvite_Text = 40014,
		LineMessage_SendInvite_Progress = 40015,
		LineMessage_SendInvite_Complete = 40016,
		LineMessage_SendInvite_Failed = 40017,
		LineMessage_SendInvite_AppLink_Text = 40018,
		
		LineMessage_SendFriendPower_Title    = 40019,
		LineMessage_SendFriendPower_Text     = 40020,
		LineMessage_SendFriendPower_Progress = 40021,
		LineMessage_SendFriendPower_Complete = 40022,
		LineMessage_SendFriendPower_Failed   = 40023,
		LineMessage_SendFriendPower_AppLink_Text = 40024,
		
		LineMessage_RankupMessage_Title = 40025,
		LineMessage_RankupMessage_Text = 40026,
		LineMessage_RankupMessage_Progress = 40027,
		LineMessage_RankupMessage_Complete = 40028,
		LineMessage_RankupMessage_Failed = 40029,
		LineMessage_RankupMessage_AppLink_Text = 40030,

		LineMessage_ParticipateLeague_Title = 40031,
		LineMessage_ParticipateLeague_Text = 40032,
		LineMessage_ParticipateLeague_Progress = 40033,
		LineMessage_ParticipateLeague_Complete = 40034,
		LineMessage_ParticipateLeague_Failed = 40035,
		LineMessage_ParticipateLeague_AppLink_Text = 40036,

		//StatusPanel Rankup 시 라인에 자랑하기
		LineMessage_RankUp_Button					= 40037	,
		LineMessage_RankUp_Title					=	40038	,
		Menu_Main_NewBoxer_FillID_LINE				=   40039  ,
		Menu_LINE_Invite_Friend						=	40040,

		// 파워 충전 성공/실패
		LineMessage_RecvFriendPower_Title        = 40041,
		LineMessage_RecvFriendPower_Complete     = 40042,
		LineMessage_RecvFriendPower_Failed       = 40043,

		LineMessage_Brag_Friend_Title				=	40044,
		LineMessage_AppLink_URL						=	40045,
				
		LineMessage_NotFound_FriendList_Message     =   40046,
		LineMessage_LineUpdate_URL     =   40047,
		// 50000 ~ 적 이름

		UIText_Enemy_ACOSTA				=	50000	,
		UIText_Enemy_LUIS				=	50001	,
		UIText_Enemy_JONES				=	50002	,
		UIText_Enemy_MIGUEL				=	50003	,
		UIText_Enemy_HAYE				=	50004	,
		UIText_Enemy_TTOO				=	50005	,
		UIText_Enemy_PHOENIX				=	50006	,
		UIText_Enemy_NAKAMURA				=	50007	,
		UIText_Enemy_JUNGGU				=	50008	,
		UIText_Enemy_BRIAN				=	50009	,
		UIText_Enemy_MIKE				=	50010	,
		UIText_Enemy_ALABAMA				=	50011	,
		UIText_Enemy_KNIGHT				=	50012	,
		UIText_Enemy_TIGER				=	50013	,
		UIText_Enemy_GHOST_PIRATE				=	50014	,
		UIText_Enemy_ROBO				=	50015	,
		UIText_Enemy_JACK				=	50016	,
		UIText_Enemy_BROOKLYN				=	50017	,
		UIText_Enemy_PIERRE				=	50018	,
		UIText_Enemy_RAEN				=	50019	,
		UIText_Enemy_PO_YUAN				=	50020	,
		UIText_Enemy_JANGKANG				=	50021	,
		UIText_Enemy_JACOB				=	50022	,
		UIText_Enemy_YORIMOTO				=	50023	,
		UIText_Enemy_LEE				=	50024	,
		UIText_Enemy_MUSCLE_ROTTEN				=	50025	,
		UIText_Enemy_ANDROID				=	50026	,
		UIText_Enemy_RED				=	50027	,
		
		//Zombie Story 55000 ~ 
		UIText_Zombie_00	=	55000	,
		/// <summary>
		/// The Zombie entries are 64 consecutive values, 55000 for _00 through 55063 for _63, so
		/// _NN equals 55000 + NN.
		/// </summary>
		UIText_Zombie_01	=	55001	,
		UIText_Zombie_02	=	55002	,
		UIText_Zombie_03	=	55003	,
		UIText_Zombie_04	=	55004	,
		UIText_Zombie_05	=	55005	,
		UIText_Zombie_06	=	55006	,
		UIText_Zombie_07	=	55007	,
		UIText_Zombie_08	=	55008	,
		UIText_Zombie_09	=	55009	,
		UIText_Zombie_10	=	55010	,
		UIText_Zombie_11	=	55011	,
		UIText_Zombie_12	=	55012	,
		UIText_Zombie_13	=	55013	,
		UIText_Zombie_14	=	55014	,
		UIText_Zombie_15	=	55015	,
		UIText_Zombie_16	=	55016	,
		UIText_Zombie_17	=	55017	,
		UIText_Zombie_18	=	55018	,
		UIText_Zombie_19	=	55019	,
		UIText_Zombie_20	=	55020	,
		UIText_Zombie_21	=	55021	,
		UIText_Zombie_22	=	55022	,
		UIText_Zombie_23	=	55023	,
		UIText_Zombie_24	=	55024	,
		UIText_Zombie_25	=	55025	,
		UIText_Zombie_26	=	55026	,
		UIText_Zombie_27	=	55027	,
		UIText_Zombie_28	=	55028	,
		UIText_Zombie_29	=	55029	,
		UIText_Zombie_30	=	55030	,
		UIText_Zombie_31	=	55031	,
		UIText_Zombie_32	=	55032	,
		UIText_Zombie_33	=	55033	,
		UIText_Zombie_34	=	55034	,
		UIText_Zombie_35	=	55035	,
		UIText_Zombie_36	=	55036	,
		UIText_Zombie_37	=	55037	,
		UIText_Zombie_38	=	55038	,
		UIText_Zombie_39	=	55039	,
		UIText_Zombie_40	=	55040	,
		UIText_Zombie_41	=	55041	,
		UIText_Zombie_42	=	55042	,
		UIText_Zombie_43	=	55043	,
		UIText_Zombie_44	=	55044	,
		UIText_Zombie_45	=	55045	,
		UIText_Zombie_46	=	55046	,
		UIText_Zombie_47	=	55047	,
		UIText_Zombie_48	=	55048	,
		UIText_Zombie_49	=	55049	,
		UIText_Zombie_50	=	55050	,
		UIText_Zombie_51	=	55051	,
		UIText_Zombie_52	=	55052	,
		UIText_Zombie_53	=	55053	,
		UIText_Zombie_54	=	55054	,
		UIText_Zombie_55	=	55055	,
		UIText_Zombie_56	=	55056	,
		UIText_Zombie_57	=	55057	,
		UIText_Zombie_58	=	55058	,
		UIText_Zombie_59	=	55059	,
		UIText_Zombie_60	=	55060	,
		UIText_Zombie_61	=	55061	,
		UIText_Zombie_62	=	55062	,
		UIText_Zombie_63	=	55063	,

		// HSP 60000 ~
		HSP_LAUNCHINGSTATE_GAME_INFO_FAIL	=	60000	,
		HSP_LAUNCHINGSTATE_RESOURCE_UPDATE_FAIL	=	60001	,
		HSP_LAUNCHINGSTATE_BLOCKED_DEVICE	=	60002	,
		HSP_LAUNCHINGSTATE_NOT_USABLE_DEVICE	=	60003	,
		HSP_LAUNCHINGSTATE_SERVICE_CLOSED	=	60004	,
		HSP_LAUNCHINGSTATE_INTERNAL_ERROR	=	60005	,
		HSP_LAUNCHINGSTATE_ACCESS_DENIED	=	60006	,
		HSP_RESULT_CODE_UNKNOWN_ERROR	=	60007	,
		HSP_RESULT_CODE_CONNECTION_FAIL	=	60008	,
		HSP_RESULT_CODE_TIMEOUT	=	60009	,
		HSP_RESULT_CODE_NETWORK_RESTORING	=	60010	,
		HSP_RESULT_CODE_USER_CANCELED	=	60011	,
		HSP_LAUNCHINGSTATE_GAME_INSPECTION	=	60012	,
		HSP_RESULT_CODE_GAME_INSPECTION		=	60013	,
		HSP_RESULT_CODE_PURCHASE_ERROR		=	60014	,

		/// <summary>
		/// The play-analytics ids 65000 to 65009 are the last members declared before Count, which
		/// is why Count follows 65009.
		/// </summary>
		Result_PlayAnalytics_ClearTime = 65000,
		Result_PlayAnalytics_FirstHit = 65001,
		Result_PlayAnalytics_AttackSuccess = 65002,
		Result_PlayAnalytics_GuardSuccess = 65003,
		Result_PlayAnalytics_WeavingSuccess = 65004,
		Result_PlayAnalytics_KOWin = 65005,
		Result_PlayAnalytics_MaxCombo = 65006,
		Result_PlayAnalytics_MegaFinish = 65007,
		Result_PlayAnalytics_PerpectWin	= 65008 ,
		Result_PlayAnalytics_MissionClear = 65009 ,
		
		/// <summary>
		/// Count gets the value after the member declared just before it, 65009 + 1 = 65010, not
		/// the largest value. ParseStringTags loops from Null up to Count - 1, so ids in the 90000
		/// range are outside that loop.
		/// </summary>
		Count
	}
		
	// 파싱.
	public static bool Parse( ref StringId id , string value )
	{
		// Only a member name passes, matched case-sensitively. For a string argument IsDefined
		// checks names alone, so a numeric string such as "1000" returns false here. On failure id
		// is left unchanged, and a null value makes IsDefined throw.
		if( System.Enum.IsDefined( typeof(StringId) , value ) == false ) {
			return false;
		}
			
		id = (StringId)System.Enum.Parse( typeof(StringId) , value );
		return true;
	}
	// instance 에 관련된 

	public static StringTable _instance;
	/// <summary>
	/// The instance is set in Awake and OnDrawGizmos, and stays null until one of them has run; OnDestroy
	/// clears it.
	/// </summary>
	public static StringTable instance
	{
		get {
			return _instance;
		}
	}
	
	public LangId curLangId{ get { return _currLangId; } }
	
	/// <summary>
	/// In the editor its whole text is parsed as XML. In a player only its name is used, as the
	/// folder under Resources/Strings that holds one binary file per language, e.g.
	/// Strings/&lt;name&gt;/en_US.
	/// </summary>
	public TextAsset _stringTableText;

	public List<LangId> _ignoreLangId = new List<LangId>();
	/// <summary>
	/// Holds one string per StringId for the current language only. It is emptied by every Refresh
	/// and Clear, so it never mixes entries from two languages.
	/// </summary>
	protected Dictionary<StringId, string> _items = new Dictionary<StringId, string>();
	/// <summary>
	/// Set only by the binary loader; Refresh treats a non-null value as a failed load. Exceptions
	/// thrown on the XML path are not caught and never reach this field.
	/// </summary>
	protected Exception lastError = null;
		
	/// <summary>
	/// Starts at Count, so the table reports not loaded until the first successful Refresh.
	/// </summary>
	protected LangId _currLangId = LangId.Count;

	// file problem after build
	public string relativePath {
		get {
			// A path relative to a Resources folder, which is the form Resources.Load expects.
			// GetFilePathName therefore builds on this value rather than on fullPath.
			return "Strings";
		}
	}
	
	// directory path
	public string fullPath {
		// Absolute path to Resources/Strings under Application.dataPath, with backslashes from
		// Path.Combine turned into slashes. For example, a dataPath of C:/Game/Assets gives
		// C:/Game/Assets/Resources/Strings.
		get {
			// application data path in Unity3D ...
			return Path.Combine(Application.dataPath, Path.Combine("Resources", relativePath)).Replace('\\','/');;
		}
	}
	
	// 언어는 기준을 무엇으로 할것인가? 일단 가장 많은 영어가 기본
	public LangId defaultLangId { get { return LangId.en_US; } }

	// 파일
	// full path name
	public string GetExportPathName( string org , LangId lang )
	{
		// Path for writing one language's binary table, e.g. org "StringTable" and ja_JP give
		// fullPath + "/StringTable/ja_JP.bytes". GetFilePathName names the same file in the form
		// Resources.Load takes.
		return Path.Combine( fullPath , string.Format("{0}/{1}.bytes",org , lang.ToString() ) ).Replace('\\','/');
	}	
	
	public string GetFilePathName( string org , LangId lang )
	{
		// Resources.Load path for one language, relative and without extension, e.g. org
		// "StringTable" and en_US give "Strings/StringTable/en_US".
		return Path.Combine( relativePath , string.Format("{0}/{1}",org , lang.ToString() ) ).Replace('\\','/');
	}
	
	// 일단 파서는
	private void LoadFromBinary()
	{
		// Reset first so that Refresh sees only the outcome of this load.
		lastError = null;
		
		try
		{
			// The TextAsset's name picks the folder and the current language picks the file, so
			// _currLangId must already be set; Refresh does this before calling.
			string assetPathAndName = GetFilePathName(_stringTableText.name, _currLangId);
			
			// Resources.Load returns null when no such asset exists. The .bytes access below then
			// throws, the catch records the error, and Refresh clears the table.
			TextAsset textAsset = (TextAsset)Resources.Load(assetPathAndName , typeof(TextAsset) );

			// The using blocks dispose the reader and stream even when reading throws partway.
			using( MemoryStream input = new MemoryStream(textAsset.bytes) )
			{
				using( BinaryReader reader = new BinaryReader( input ))
				{
					// Layout: an Int32 entry count, then that many pairs of Int32 id and a
					// BinaryReader string (7-bit encoded length prefix, then UTF-8 bytes), all
					// little-endian. A truncated stream throws EndOfStreamException inside the
					// try.
					int count = reader.ReadInt32();

					for( int i = 0; i < count; i++)
					{
						// The cast does not check the number against the enum, so ids with no
						// member are stored too.
						StringId id = (StringId)reader.ReadInt32();
						string value = reader.ReadString();

						// Add throws on a repeated id, which fails the whole load. Entries added
						// before the throw are removed by the Clear that Refresh then calls.
						_items.Add( id , value );
					}										
				}
			}
		}
		catch( Exception e )
		{
			lastError = e;
			// The failure is only logged; callers see it as loaded turning false.
			Debug.Log( e.ToString() );
		}		
	}

	/// <summary>
	/// Reads every Item element of the XML TextAsset, keeps the text for _currLangId, then expands
	/// [Name] tags across the whole table. Exceptions from malformed XML, unknown StringId names or
	/// duplicate keys are not caught here and propagate out of Refresh.
	/// </summary>
	private void LoadFromXml()
	{
		// Substring(1) drops the first character of the text, so the asset must have one extra
		// character before the XML starts. An empty text makes Substring throw.
		using( StringReader streamReader = new StringReader(_stringTableText.text.Substring(1)) )
		{
			using( XmlReader reader = XmlReader.Create(streamReader) )
			{
				// Only start tags named Item are acted on. ParserItem consumes everything up to
				// that Item's end tag, so this loop resumes after it; whitespace and other nodes
				// pass through.
				while( reader.Read() )
				{
					switch( reader.NodeType )
					{
					case XmlNodeType.Element:
						if( "Item" == reader.Name ) {
							ParserItem( reader );
							// SubItems 의 언어별 번역값이 있다면 그것을 우선 사용
						}
						break;					
					}
				}
				// Runs after every item is stored, so a tag may name an item that appears later in
				// the file.
				ParseStringTags();
			}
		}
	}
	
	/// <summary>
	/// Loads the table for langId, replacing whatever was loaded before.
	/// </summary>
	public void Refresh( LangId langId  )
	{
		// Set before loading for three reasons. ParserItem selects texts by this value,
		// LoadFromBinary builds its path from it, and GetItem calls made while expanding tags see
		// loaded as true, so they do not start a nested Refresh.
		_currLangId = langId;
		// Old entries must go first, since both loaders use Add, which throws on keys already
		// present.
		_items.Clear();
					
		// The editor reads the multi-language XML directly; anything else reads the per-language
		// binary resource. Tag expansion happens only on the XML path.
		if( Application.isEditor )
		{
			LoadFromXml();
		}
		else
		{
			LoadFromBinary();
		}
		
		// Only the binary loader sets lastError; on failure Clear puts _currLangId back to Count
		// so loaded turns false. Passing LangId.Count itself also leaves loaded false, whatever
		// the loader does.
		if( lastError != null )
			Clear();
	}

	/// <summary>
	/// True once Refresh has set a real language without failing. It says nothing about how many
	/// items were read, so an XML file with no Item elements still counts as loaded.
	/// </summary>
	public bool loaded{ 
		get { 
			return (curLangId != LangId.Count);	
		}
	}

	/// <summary>
	/// Called after a failed binary load. Resetting the language to Count is what makes GetItem try
	/// a load again on its next call.
	/// </summary>
	private void Clear()
	{
		_currLangId = LangId.Count;
		_items.Clear();
	}
	
	/// <summary>
	/// Reads one Item's children from the reader's current position to the matching end tag and
	/// stores one string for its StringId. Text directly inside Item is the default text, and text
	/// inside a SubItem is filed under that SubItem's LangId attribute. Text for _currLangId wins,
	/// then the default text, then an empty string.
	/// </summary>
	private void ParserItem( XmlReader reader)
	{
		string itemId = reader.GetAttribute("StringId");
		// Without a StringId the Item is skipped without reading ahead. The caller's loop then
		// walks its children and ignores them, since none is named Item.
		if( string.IsNullOrEmpty(itemId) ) {
			return;
		}		
		
		// Enum.Parse also accepts a numeric string such as "1000", including numbers with no
		// member. An unknown name throws ArgumentException, which aborts the whole XML load.
		StringId key = (StringId)System.Enum.Parse ( typeof(StringId) , itemId);
		
		Dictionary<string, string> texts = new Dictionary<string, string>();		
		
		// Starts empty so that text placed directly inside Item, before any SubItem, is filed
		// under the empty key as the default.
		string langId = string.Empty;
		while( reader.Read() )
		{
			switch( reader.NodeType )
			{	
			case XmlNodeType.Element:
				if( "SubItem" == reader.Name )  {
					// This value applies to every text node until the next SubItem. A SubItem
					// without a LangId attribute gives null, and the following Add then throws
					// ArgumentNullException.
					langId = reader.GetAttribute( "LangId" );
				}
				break;			
			// Only plain text nodes count; CDATA sections and whitespace are other node types and
			// are dropped.
			case XmlNodeType.Text:
				// A literal backslash followed by n in the XML becomes a real newline. Add throws
				// when two text nodes land on the same key, e.g. text after a closing SubItem
				// inside the same Item, which reuses the last LangId.
				texts.Add( langId , reader.Value.Replace("\\n","\n") );
				break;
			case XmlNodeType.EndElement:
				// Each Item needs a closing tag. A self-closing Item yields no end element, so
				// this loop runs on into the next Item and stores that Item's text under this key.
				if( "Item" == reader.Name ) {
					
					string text = string.Empty;
					// 해당언어의 데이터를 가져오고..
					if( texts.TryGetValue( _currLangId.ToString() , out text ) )
					{
						// items에 넣어 준다
						
						string tryStr;
						// On a repeated StringId with text in the current language, the first text
						// is kept and the clash is logged. The two fallback branches below use
						// Add, so a repeated StringId that reaches them throws instead.
						if( _items.TryGetValue( key, out tryStr ) )
						{
							Debug.Log ( "Key 충돌 key=" + key );							
						}
						else
						{
							_items.Add( key , text );
						}
						
					}
					// 해당언어가 없으면 기본텍스트를 쓰던가..
					else if( texts.TryGetValue( string.Empty , out text ) )
					{
						// Example: texts {"": "Play", "ja_JP": ...} loaded as en_US has no en_US
						// key, so "Play" is stored.
						_items.Add( key , text );
					}
					// 그것도 없으면 빈 스트링
					else
					{
						// Even with neither the current language nor default text, the key gets an
						// entry, so GetItem returns an empty string for it rather than
						// errorString.
						_items.Add( key , string.Empty );
					}
					
					// Returning here leaves the reader on the Item end tag, so LoadFromXml's next
					// Read moves past this item.
					return ;
				}
				break;
			}
		}
		
	}		
	
	/// <summary>
	/// Replaces [Name] tags in every loaded value, visiting ids in ascending numeric order.
	/// </summary>
	protected void ParseStringTags()
	{
		// Steps through every integer from 0 to Count - 1 (65010 values), defined or not, and
		// skips values absent from _items. Order does not change results, because ParseStringTag
		// also expands tags inside inserted text.
		for( StringId strId = StringId.Null; strId < StringId.Count ; ++strId )
		{
			string text;
			if( _items.TryGetValue( strId , out text ) == false ) {
				continue;
			}
			// Writing to an existing key is allowed here because the loop walks integers, not the
			// dictionary itself.
			_items[strId] = ParseStringTag( text , 0 );
		}
	}
	
	// 스트링테이블의 내용을 읽어서 스트링을 가져오는데
	//index로부터 '['를 찾아서 이것이 없으면 src 를 가져오기
	//이것이 있으면 ']' 까지의 태그 이름을 해당 스트링으로 바꾸고 재귀호출
	protected string ParseStringTag( string src , int index )
	{
		// 태그를 찾아본다. 처음부터.. dx
		int begin = src.IndexOf( "[", index );
		// No '[' at or after index means nothing is left to expand, so the string is returned as
		// built so far.
		if( begin == -1 ) {
			return src;
		}
		
		int end = src.IndexOf( "]", begin );
		// An unmatched '[' ends the scan, and the text from it onward is kept verbatim.
		if( end == -1 ) {
			return src;
		}

		string result = src;

		// Example: in "Go to [Menu_Main_Shop]!" begin is 6 and end is 21, so the length is 21 - 6
		// - 1 = 14 and tagName is "Menu_Main_Shop".
		string tagName = src.Substring( begin+1 , end-begin-1 );
	
		// Only exact enum member names count as tags, so "[]" or "[x2]" are left in place.
		if( System.Enum.IsDefined( typeof(StringId) , tagName ) )
		{
			StringId strId = (StringId)System.Enum.Parse ( typeof(StringId) , tagName );
			// GetItem returns errorString for a defined id missing from the table, so the tag
			// becomes "[ERROR]". ERROR is not a member name, so the rescan leaves it alone.
			string tagString = this.GetItem( strId );
								
			// Replace swaps every occurrence of this tag in the string, not only the one found at
			// begin.
			result = src.Replace( string.Format( "[{0}]" , tagName ) , tagString );
			// Rescanning from begin, rather than after the inserted text, expands tags that the
			// inserted text itself carries. An item that reaches its own tag, directly or through
			// other items, recurses without end until the stack overflows.
			return ParseStringTag( result , begin );			
		}
		// id에 없으면 그 태그는 두고 다음으로 넘어간다
		else
		{
			// Skips past this unknown tag's ']' and keeps scanning the rest.
			return ParseStringTag( result , end + 1 );
			
		}
	}

	public string GetItem(string stringId)
	{
		// Unknown names, and numeric strings, which IsDefined does not treat as names, return the
		// literal "[ERROR]" rather than errorString, so reassigning errorString does not affect
		// this overload.
		if( System.Enum.IsDefined(typeof(StringId), stringId ) )
		{
			StringId id = (StringId)System.Enum.Parse (typeof(StringId), stringId);
			return GetItem(id);
		}
		else 
		{
			return "[ERROR]";
		}
		
	}
	
	public string GetItem( StringId stringId )
	{
		// The first lookup before any successful load loads the default language. If that load
		// fails, loaded stays false and every later call repeats the attempt.
		if( loaded == false  )
		{
			//경고 메세지. ... 로딩은 하되  한번만 해야한다.
			this.Refresh( defaultLangId );
		}

		string text;
		// An entry stored with an empty value returns "", not errorString.
		if( _items.TryGetValue( stringId  , out text ) ) {
			return text;
		}

		return errorString;
	}

	private LangId GetSystemLanguage()
	{
		LangId systemLangId = defaultLangId;
		// The string must equal a LangId name exactly, e.g. "ja_JP"; any other value keeps en_US.
		// IsDefined accepts "Count" as well, which yields the not-loaded marker, and a null string
		// makes IsDefined throw.
		string languageString = MaldivesBinding.systemLanguage;
		
		if( System.Enum.IsDefined(typeof(LangId), languageString) == true )
		{
			systemLangId = (LangId)System.Enum.Parse (typeof(LangId), languageString);
		}
		
		return systemLangId;
	}
	
	void Awake()
	{
		// With ExecuteInEditMode this runs in edit mode too, so instance is available there. A
		// later Awake on a second StringTable replaces the reference.
		_instance = this;
		
		// 초기화 부분에.. 현재 일본일때 나오면 애러.. 뭐 이런식으로 로그를 남기고 있다 .. system language = en 일때 수정
		Refresh( GetSystemLanguage() );
		
		// Falls back when the first load failed (missing or bad binary data) or the language
		// resolved to Count. On the XML path, loaded is false here only for Count.
		if( !loaded )
		{
			Refresh(defaultLangId);
		}
	}
	
	void OnDrawGizmos()
	{
		// Returns when either Application.isPlaying or Application.isEditor is true; the rest runs
		// only when both are false.
		if( Application.isPlaying || Application.isEditor ) {
			return;
		}
						
		_instance = this;

		LangId systemLangId = GetSystemLanguage();

		// Reloads only when the system language differs from the loaded one, so repeated calls do
		// not rebuild the table each time.
		if( curLangId != systemLangId ) {	
			Refresh ( systemLangId );
		}
	}

	void OnDestroy()
	{
		// Clears the static reference unconditionally, even if another StringTable set it after
		// this one. The dictionary held by this object is not cleared.
		_instance = null;
	}
	
}
