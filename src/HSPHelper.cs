using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's helper around the HSP platform SDK: login, the service-state gate, the coin ledger, rankings,
/// LINE friends and messages, and the platform's promotion and web pages. Replies reach the game through
/// HSPListener. Made on first use.
/// </summary>
public class HSPHelper : HelperBase
{
	public const string PURCHASE_LAW_JAPAN = "http://www.example/law/purchase_jp";
	public const string MONEY_LAW_JAPAN = "http://www.example/law/money_jp";

	protected static HSPHelper _instance = null;
	public static HSPHelper Instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = new HSPHelper();
				_instance.Init();
			}
			return _instance;
		}
	}

	protected HSPCore _core;
	protected PHUserData _myProfile;

	public long myMemberNo { get { return _core.GetMemberNo(); } }
	/// <summary>
	/// The logged-in member as a user entry (no LINE mid); null until the first login.
	/// </summary>
	public PHUserData myProfile { get { return _myProfile; } }

	public static bool isAvailableResult(HSPResult result)
	{
		return null != result && result.IsSuccess();
	}

	public override void Init()
	{
		_core = HSPCore.GetInstance();
	}

	public override bool isAvailable()
	{
		return _core.IsLoggedIn();
	}

	#region login
	public void Login()
	{
		_core.Login(OnLogin);
	}

	protected void OnLogin(HSPResult result, bool isPlayable)
	{
		if (result.IsSuccess())
		{
			HSPProfile me = _core.GetMyProfile();
			_myProfile = new PHUserData();
			_myProfile.MemberNo = me.GetMemberNo();
			_myProfile._displayName = me.GetNickname();
			_myProfile._memberMid = string.Empty;
		}
		HSPListener.Instance.OnLogin(result, isPlayable);
	}

	public void requestMappingToAccount()
	{
		_core.RequestMappingToAccount(HSPListener.Instance.OnMappingToAccount);
	}
	#endregion

	#region service state
	/// <summary>
	/// Asks the platform for the launching state; callback gets null when it could not be read.
	/// </summary>
	public void CheckServiceProperties(Action<HSPServiceProperties.HSPLaunchingState?> callback)
	{
		_core.QueryServiceProperties(delegate(HSPServiceProperties properties, HSPResult result)
		{
			if (isAvailableResult(result))
				callback(properties.GetLaunchingState());
			else
				callback(null);
		});
	}

	/// <summary>
	/// The message for a launching state that stops the game; empty for the running state.
	/// </summary>
	public string HSPLaunchingStateHandling(HSPServiceProperties.HSPLaunchingState? state)
	{
		if (false == state.HasValue)
			return StringTable.instance.GetItem(StringTable.StringId.HSP_LAUNCHINGSTATE_GAME_INFO_FAIL);

		switch (state.Value)
		{
		case HSPServiceProperties.HSPLaunchingState.Available:
			return string.Empty;
		case HSPServiceProperties.HSPLaunchingState.HardBlock:
			return StringTable.instance.GetItem(StringTable.StringId.HSP_LAUNCHINGSTATE_SERVICE_CLOSED);
		}
		return StringTable.instance.GetItem(StringTable.StringId.HSP_LAUNCHINGSTATE_INTERNAL_ERROR);
	}

	public string HSPErrorHandling(int code)
	{
		switch (code)
		{
		case HSPResult.COIN_NOT_ENOUGH:
		case HSPResult.PURCHASE_NOT_PAID:
			return StringTable.instance.GetItem(StringTable.StringId.HSP_RESULT_CODE_PURCHASE_ERROR);
		}
		return StringTable.instance.GetItem(StringTable.StringId.HSP_RESULT_CODE_UNKNOWN_ERROR);
	}
	#endregion

	#region coin
	/// <summary>
	/// Gives earned coins; the saved balance follows the ledger's total once it answers.
	/// </summary>
	public void AddMoney(bool coco, int money)
	{
		HSPCoin.AddFreeCoin(PurchaseManager.instance.GetCoinType(coco), money,
			delegate(long freeCoinBalance, long paidCoinBalance, long totalCoinBalance, HSPResult result)
			{
				if (isAvailableResult(result))
				{
					SaveData.SetMoney(coco, (int)totalCoinBalance);
					GUIEventHandler.instance.BroadcastMessageToCurrentPanel("Refresh");
				}
			});
	}

	/// <summary>
	/// Spends coins on an item; callback gets the ledger's total and the result (refused when short).
	/// </summary>
	public void RemoveMoney(bool isCash, int cost, eItemCode code, Action<long, HSPResult> callback)
	{
		HSPCoin.UseCoin(PurchaseManager.instance.GetCoinType(isCash), cost, PurchaseManager.GetPurchaseItemCode(isCash, code),
			delegate(long freeCoinBalance, long paidCoinBalance, long totalCoinBalance, HSPResult result)
			{
				callback(totalCoinBalance, result);
			});
	}

	public void QueryCoin(bool isCoco, HSPListener.CoinBalance callback)
	{
		HSPListener.onCoinBalance += callback;
		HSPCoin.QueryCoinBalance(PurchaseManager.instance.GetCoinType(isCoco), HSPListener.Instance);
	}

	/// <summary>
	/// Buys a coin pack with real money; the answer goes to HSPListener.onPurchase.
	/// </summary>
	public void Purchase(PurchaseItemData item)
	{
		PurchaseGameMoney pack = item.baseObject as PurchaseGameMoney;
		HSPCoin.PurchaseCoin(item.identifier, PurchaseManager.instance.GetCoinType(pack.isCoCo), pack.paidMoney, pack.freeMoney,
			HSPListener.Instance.OnPurchase);
	}

	public void SaveTransactionQueue()
	{
		HSPCoin.SaveTransactionQueue();
	}

	public void ClosePaymentService()
	{
		HSPCoin.ClosePaymentService();
	}
	#endregion

	#region ranking
	public void LoadRanking(int factor)
	{
		HSPRanking.LoadRanking(factor, HSPListener.Instance.OnLoadRanking);
	}

	public void ReportScore(int factor, double score, string extra)
	{
		HSPRanking.ReportScore(factor, score, extra, HSPListener.Instance.OnReportScore);
	}
	#endregion

	#region friends and messages
	public void requestProfile(List<long> memberNos)
	{
		HSPProfile.LoadProfiles(memberNos, HSPListener.Instance.OnLoadProfile);
	}

	/// <summary>
	/// The LINE friends who play this game.
	/// </summary>
	public void LoadPlayedMember()
	{
		HSPLine.QueryPlayedFriends(HSPListener.Instance.OnLoadPlayedMember);
	}

	public void requestLineFriendList(int start, int count)
	{
		HSPLine.RequestFriends(start, count, HSPListener.Instance.OnRequestFriend);
	}

	public void SendFriendPower(long memberNo, string msg)
	{
		HSPMessage.Send(memberNo, msg, HSPListener.Instance.OnSendMessage);
	}

	/// <summary>
	/// The messages friends have sent the player since the last call.
	/// </summary>
	public void ReceiveMessages(HSPMessage.ReceiveCB cb)
	{
		HSPMessage.Receive(cb);
	}

	public void SendAppLinkMessage(long memberNo, string msg)
	{
		HSPLine.SendAppLinkMessage(memberNo, msg, HSPListener.Instance.OnSendApplinkMessage);
	}

	/// <summary>
	/// To a LINE friend who does not play: alternateMsg is what LINE shows where it cannot open the link.
	/// </summary>
	public void SendAppLinkMessage(string mid, string msg, string alternateMsg)
	{
		HSPLine.SendAppLinkMessage(mid, msg, alternateMsg, HSPListener.Instance.OnSendApplinkMessage);
	}
	#endregion

	#region device
	public string getDeviceId()
	{
		return _core.GetDeviceId();
	}

	public override string getDeviceUUID()
	{
		return getDeviceId();
	}

	public override string getCSCode()
	{
		return _core.GetCSCode();
	}

	public override string getAndroidID()
	{
		return string.Empty;
	}

	public override string getPhoneNumber()
	{
		return string.Empty;
	}

	public override string getCurrentLanguage()
	{
		return MaldivesBinding.systemLanguage;
	}

	public override int checkDevice()
	{
		return IsSupportedDevice() ? 1 : 0;
	}
	#endregion

	#region promotion and pages
	public void InitRalratiaModule()
	{
		HSPPromotion.InitModule();
	}

	public void requestRalratiaCPI()
	{
		HSPPromotion.RequestCPI();
	}

	/// <summary>
	/// Asks for the member's gifts, queues them, grants the queue and says what was given (or that the gifts
	/// could not be read), then tells the current panel OnCheckGiftItem and OnCheckGiftItemEnd. A gift code is a
	/// kind and an amount, as the event service's rewards: G500 is 500 gold, C20 is 20 cash; the queue keeps the
	/// kind as an index, 0 gold and 1 cash.
	/// </summary>
	public override void CheckGiftItem()
	{
		HSPPromotion.QueryGifts(delegate(List<string> giftItemCodes, HSPResult result)
		{
			if (isAvailableResult(result))
			{
				foreach (string code in giftItemCodes)
				{
					int kind = "GC".IndexOf(code[0]);
					int amount;
					if (-1 != kind && int.TryParse(code.Substring(1), out amount))
						SaveData.PushGiftItem(kind, amount);
				}
				string message = string.Empty;
				while (0 < SaveData.GetGiftItemCount())
				{
					int itemIndex = -1, itemAmount = -1;
					SaveData.PopGiftItem(ref itemIndex, ref itemAmount);
					if (-1 == itemIndex)
						continue;
					bool cash = 1 == itemIndex;
					SaveData.AddMoney(cash, itemAmount);
					string name = StringTable.instance.GetItem(cash ? StringTable.StringId.Common_GameCashName : StringTable.StringId.Common_GameMoneyName);
					message += string.Format(StringTable.instance.GetItem(StringTable.StringId.Common_GiftMessage), itemAmount, name) + "\n";
				}
				if (0 < message.Length)
					UnManagedMessageBox.instance.Begin(string.Empty, message.TrimEnd());
				GUIEventHandler.instance.BroadcastMessageToCurrentPanel("OnCheckGiftItem");
			}
			else
			{
				UnManagedMessageBox.instance.Begin(string.Empty, StringTable.instance.GetItem(StringTable.StringId.Common_GiftError));
			}
			GUIEventHandler.instance.BroadcastMessageToCurrentPanel("OnCheckGiftItemEnd");
		});
	}

	public override bool getOfferwallEnabled()
	{
		return false;
	}

	public override void showOfferButton(bool show)
	{
	}

	public override void showOfferScreen()
	{
		HSPPromotion.ShowOfferScreen();
	}

	public override void ShowNewsBannerOnStart()
	{
		showNewsBanner(true);
	}

	public override void createNewsBanner()
	{
	}

	public override void showNewsBanner(bool show)
	{
		HSPPromotion.ShowNewsBanner(show);
	}

	public override void destoryNewsBanner()
	{
		HSPPromotion.ShowNewsBanner(false);
	}

	public void ShowNotice()
	{
		HSPPromotion.ShowNotice();
	}

	public void ShowHelp()
	{
		HSPPromotion.ShowHelp();
	}

	public void LaunchWebPage(string url)
	{
		HSPPromotion.LaunchWebPage(url);
	}
	#endregion

	#region not used by this game's platform
	public override void OnDisable()
	{
	}

	public override void OnApplicationResume()
	{
	}

	public override void AddPurchaseItem(int itemSeq, string itemID)
	{
	}

	public override void RequestProductData(int iItem)
	{
	}

	public override void requestRalratiaGift()
	{
	}

	public override Vector2 GetLivePos()
	{
		return Vector2.zero;
	}

	public override void createLive(int liveID, float x, float y)
	{
	}

	public override void showLive(bool show)
	{
	}

	public override void destoryLive()
	{
	}

	public override void sendProfileData(string host, ushort port, int gameID, int salesCode)
	{
	}
	#endregion
}
