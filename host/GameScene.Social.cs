// The start: the game scene's social and money part: buying gold/cash, LINE friends (invite, brag),
// friend power, rankings, the weekly attendance event, and the notice/help/law pages.
using UnityEngine;

public partial class GameScene
{
	/// <summary>
	/// Implements a partial method of GameScene, so it runs wherever the other part calls
	/// BuildSocial. Each step builds its own popups or lists. SocialMenuButtons comes last and adds
	/// the main menu buttons, which call gui methods by name.
	/// </summary>
	partial void BuildSocial()
	{
		SocialPurchase();
		SocialLineMessage();
		SocialFriendList();
		SocialFriendPower();
		SocialRanking();
		SocialAttendance();
		SocialMenuButtons();
	}

	// ------------------------------------------------------------------ buying gold and cash (J20)

	/// <summary>PurchaseManager's store (Setting /setting/store/index 0), its coin types and packs.</summary>
	void SocialPurchase()
	{
		// A single CoinType for the Google store. Gold is keyed "GOLD" and cash "CASH". The array
		// holds only this one entry, so no other store is described.
		CoinType coin = new CoinType();
		coin._storeName = "Google Play";
		coin._store = eStoreType.Google;
		coin._goldName = "Gold";
		coin._starName = "Cash";
		coin._goldType = "GOLD";
		coin._starType = "CASH";
		purchaseManager._coinType = new CoinType[] { coin };

		// The pack list for the same store type. Each pack name (coin1, coin2, coco1, coco2) is
		// what SocialBuyPopup later sets as a button's _ItemName, so renaming a pack means
		// changing both places.
		PurchaseItems store = new PurchaseItems();
		store.name = "Google Play";
		store.type = eStoreType.Google;
		// The arguments are name, store identifier, price, discount, cash flag, paid amount and
		// free amount. For example, coin2 costs 4.99 and gives 5000 paid plus 500 free gold
		// (gold_5500) at discount 0.1, while coco2 gives 50 paid plus 5 free cash (cash_55).
		store.items = new PurchaseItemData[]
		{
			SocialPack("coin1", "gold_1000", 0.99f, 0f, false, 1000, 0),
			SocialPack("coin2", "gold_5500", 4.99f, 0.1f, false, 5000, 500),
			SocialPack("coco1", "cash_10", 0.99f, 0f, true, 10, 0),
			SocialPack("coco2", "cash_55", 4.99f, 0.1f, true, 50, 5),
		};
		purchaseManager.data = new PurchaseItems[] { store };

		// The same name is passed both to SocialBuyPopup and to Tagged. The flag false builds the
		// gold popup and true builds the cash popup.
		Tagged("Panel_PopUp_GetCoin", SocialBuyPopup("Panel_PopUp_GetCoin", false, StringTable.StringId.Menu_Title_BuyCoins));
		Tagged("Panel_PopUp_GetCash", SocialBuyPopup("Panel_PopUp_GetCash", true, StringTable.StringId.Menu_Title_BuyCashCoins));
	}

	/// <summary>A pack of gold (coco false) or cash; its prefab carries the PurchaseGameMoney that pays it.</summary>
	PurchaseItemData SocialPack(string name, string identifier, float price, float discount, bool coco, int paid, int free)
	{
		// The PurchaseGameMoney is made with no parent and stored by Make.Prefab under "Purchase/"
		// + name. item._prefab below uses the same string, so the two must stay equal.
		PurchaseGameMoney money = Make.Comp<PurchaseGameMoney>(name, null);
		money._coco = coco;
		money._money = paid;
		money._freeMoney = free;
		Make.Prefab("Purchase/" + name, money.gameObject);

		PurchaseItemData item = new PurchaseItemData();
		item._name = name;
		item._identifier = identifier;
		item._price = price;
		item._discountRate = discount;
		item._prefab = "Purchase/" + name;
		return item;
	}

	/// <summary>Tabs: the packs to buy, and the balance (paid and free) of the ledger.</summary>
	GameObject SocialBuyPopup(string name, bool coco, StringTable.StringId title)
	{
		// Builds a two-tab popup. The buy page holds two pack buttons and the balance page shows
		// paid and free amounts; both are wired into _tabPages.
		UIPopupTabMenu popup = Make.Comp<UIPopupTabMenu>(name, null);
		Transform root = popup.transform;
		CoreLabel(root, "Title", title);

		UITabPanel buy = Make.Comp<UITabPanel>("Page_Buy", root);
		// prefix + i gives coin1/coin2 for gold or coco1/coco2 for cash, matching the pack names
		// set in SocialPurchase. The loop stops at 2 because there are exactly two packs of each
		// kind.
		string prefix = coco ? "coco" : "coin";
		for (int i = 1; i <= 2; i++)
		{
			UIBuyCoinButton b = Make.Button<UIBuyCoinButton>(buy.transform, "Btn_Buy_" + prefix + i, null, null);
			b._ItemName = prefix + i;
			// Amount, Price and Bonus start as empty texts. The button is given their GameObjects,
			// not their text components.
			b._NameTextRoot = Make.Text(b.transform, "Amount", "").gameObject;
			b._PriceTextRoot = Make.Text(b.transform, "Price", "").gameObject;
			b._DiscountTextRoot = Make.Text(b.transform, "Bonus", "").gameObject;
		}

		UITabPanelStarDetail balance = Make.Comp<UITabPanelStarDetail>("Page_Balance", root);
		// isCoco chooses which ledger this page reads: false for gold, true for cash.
		balance.isCoco = coco;
		Make.Text(balance.transform, "Label_Paid", "Paid:");
		balance._paidValue = Make.Text(balance.transform, "Txt_Paid", "");
		Make.Text(balance.transform, "Label_Free", "Free:");
		balance._freeValue = Make.Text(balance.transform, "Txt_Free", "");

		// Each TabMenu pairs a key with its tab button and its page object. The pages are the ones
		// built above, and they are already children of root.
		popup._tabPages = new UIPopupTabMenu.TabMenu[]
		{
			new UIPopupTabMenu.TabMenu("buy", SocialTab(root, "Tab_Buy", "Buy"), buy.gameObject),
			new UIPopupTabMenu.TabMenu("balance", SocialTab(root, "Tab_Balance", "Balance"), balance.gameObject),
		};
		// The two law buttons call methods on gui rather than on the popup, so both the gold and
		// cash popups open the same pages.
		Make.Button(root, "Btn_PurchaseLaw", gui, "OnLaunchLaw").Text = "Purchase law";
		Make.Button(root, "Btn_MoneyLaw", gui, "OnLaunchPolicy").Text = "Payment law";
		Make.Button(root, "Btn_Close", popup, "Close").Text = "Close";
		return popup.gameObject;
	}

	GameObject SocialTab(Transform parent, string name, string text)
	{
		UITabButton tab = Make.Comp<UITabButton>(name, parent);
		tab.Text = text;
		return tab.gameObject;
	}

	/// <summary>The four states a list popup shows (loading, a message, the list, log in first).</summary>
	PopupStatus SocialStatus(Transform parent)
	{
		// All four state objects are children of parent. Callers build their UIScrollList under
		// _showListStatus, so the list lives inside that state. The loading label uses the
		// ranking's loading string even when the popup is a friend list.
		PopupStatus status = new PopupStatus();
		status._loadingStatus = CoreLabel(parent, "Status_Loading", StringTable.StringId.UIText_Loading_Ranking).gameObject;
		status._messageStatus = Make.Obj("Status_Message", parent);
		status._statusMessage = Make.Text(status._messageStatus.transform, "Txt_Message", "");
		status._showListStatus = Make.Obj("Status_List", parent);
		status._needLoginStatus = CoreLabel(parent, "Status_Login", StringTable.StringId.LineMessage_CertInfo_Message).gameObject;
		return status;
	}

	/// <summary>A friend's face: a renderer whose material shows the picture.</summary>
	static MeshRenderer SocialFace(Transform parent, string name)
	{
		// Each call makes a new Material, so every face has its own. Setting one friend's picture
		// on it does not touch another face.
		MeshRenderer face = Make.Comp<MeshRenderer>(name, parent);
		face.sharedMaterial = new Material("Face");
		return face;
	}

	// ------------------------------------------------------------------ LINE messages and friends (J21)

	/// <summary>The LINE message popup the LineMessage* classes drive; a scene panel (its Awake makes it Instance).</summary>
	void SocialLineMessage()
	{
		// Shown at load so that its Awake makes it Instance, and hidden before anything starts.
		UILineMessage line = Make.Comp<UILineMessage>("Panel_Popup_LineMessage", panels);
		hiddenAtStart.Add(line.gameObject);
		Transform root = line.transform;
		// StringId.Null gives the title label no fixed string.
		line._popupTitle = CoreLabel(root, "Title", StringTable.StringId.Null);
		line._descText = Make.Text(root, "Desc", "");
		line._statusIcon = SocialFace(root, "Face");
		line._progress = Make.Comp<UIProgressBar>("Progress", root);
		// OK and Close call the line popup's own OnOK and Close, not gui.
		line._btnOK = Make.Button(root, "Btn_LineOK", line, "OnOK");
		line._btnOK.Text = "OK";
		line._btnClose = Make.Button(root, "Btn_LineClose", line, "Close");
		line._btnClose.Text = "Close";
		// A friend with no picture shows the placeholder face.
		if (null == constants._dummyFriendFace)
			constants._dummyFriendFace = new Texture2D(51, 51);
	}

	/// <summary>"Popup_FriendList": LINE friends to invite, or friends who play to brag to.</summary>
	void SocialFriendList()
	{
		// The row sends its click to its own OnButtonDown through scriptWithMethodToInvoke and
		// methodToInvoke.
		UIInviteListItem item = Make.Comp<UIInviteListItem>("FriendItem", null);
		item._name = CoreLabel(item.transform, "Name", StringTable.StringId.Null);
		item._face = SocialFace(item.transform, "Face");
		item.scriptWithMethodToInvoke = item;
		item.methodToInvoke = "OnButtonDown";
		Make.Prefab("Social/FriendItem", item.gameObject);

		// A bare UIListItem saved as its own prefab. The popup receives it below as
		// _LoadingItemPrefab.
		UIListItem loading = Make.Comp<UIListItem>("LoadingItem", null);
		Make.Prefab("Social/LoadingItem", loading.gameObject);

		UIFriendPopup popup = Make.Comp<UIFriendPopup>("Popup_FriendList", null);
		Transform root = popup.transform;
		popup._title = CoreLabel(root, "Title", StringTable.StringId.LineMessage_InviteFriend_Title);
		popup._status = SocialStatus(root);
		// The list sits under the list state, while the slider sits under root, outside that
		// state.
		popup._listView = Make.Comp<UIScrollList>("FriendList", popup._status._showListStatus.transform);
		popup._listView.slider = Make.Comp<UISlider>("Scroll", root);
		// The popup is given the same objects that were just saved as prefabs.
		popup._listItemPrefab = item.gameObject;
		popup._LoadingItemPrefab = loading.gameObject;
		Make.Button(root, "Btn_CloseFriends", popup, "Close").Text = "Close";
		Tagged("Popup_FriendList", popup.gameObject);
	}

	// ------------------------------------------------------------------ friend power (J22)

	/// <summary>"Panel_Popup_GetFriendPower" (tabs: use, send, receive) and "Panel_Popup_FriendPower" (use).</summary>
	void SocialFriendPower()
	{
		// The send and receive buttons are made with no parent and no target, then saved as
		// prefabs. The row keeps them only as prefab objects.
		UIButton sendBtn = Make.Button(null, "Btn_SendPower", null, null);
		sendBtn.Text = "Send";
		Make.Prefab("Social/SendPowerButton", sendBtn.gameObject);
		UIButton recvBtn = Make.Button(null, "Btn_ReceivePower", null, null);
		recvBtn.Text = "Receive";
		Make.Prefab("Social/ReceivePowerButton", recvBtn.gameObject);

		// One row prefab serves both the send page and the receive page, since both are given this
		// same item.
		FriendPowerListItem item = Make.Comp<FriendPowerListItem>("FriendPowerItem", null);
		item._name = CoreLabel(item.transform, "Name", StringTable.StringId.Null);
		item._icon = SocialFace(item.transform, "Face");
		item._sendBtnPrefab = sendBtn.gameObject;
		item._recvBtnPrefab = recvBtn.gameObject;
		Make.Prefab("Social/FriendPowerItem", item.gameObject);

		UIPopupTabMenu popup = Make.Comp<UIPopupTabMenu>("Panel_Popup_GetFriendPower", null);
		Transform root = popup.transform;
		CoreLabel(root, "Title", StringTable.StringId.UIText_FriendPower_Title);

		UITabPanel use = Make.Comp<UITabPanel>("Page_Use", root);
		CoreLabel(use.transform, "Tip", StringTable.StringId.UIText_FriendPower_Text);
		// The text object also carries a UITextUpdater, which is set to the
		// FriendPower_NOW_AND_MAX text type.
		UITextUpdater power = Make.Text(use.transform, "Txt_FriendPower", "").gameObject.AddComponent<UITextUpdater>();
		power._type = UITextUpdater.eTextType.FriendPower_NOW_AND_MAX;
		Make.Button(use.transform, "Btn_UsePower", gui, "OnUseFriendPower").Text = "Use";

		UIPanelSendList send = Make.Comp<UIPanelSendList>("Page_Send", root);
		CoreLabel(send.transform, "Tip", StringTable.StringId.UIText_FriendPower_Send_TIP);
		send._status = SocialStatus(send.transform);
		send._listView = Make.Comp<UIScrollList>("SendList", send._status._showListStatus.transform);
		send._listItemPrefab = item.gameObject;

		UIPanelReceivedList received = Make.Comp<UIPanelReceivedList>("Page_Receive", root);
		CoreLabel(received.transform, "Tip", StringTable.StringId.UIText_FriendPower_Recv_TIP);
		received._status = SocialStatus(received.transform);
		received._listView = Make.Comp<UIScrollList>("ReceiveList", received._status._showListStatus.transform);
		received._listItemPrefab = item.gameObject;
		// Only the receive page gets a receive-all button, and it calls the page's own
		// OnReceiveAll.
		CoreButton(received.transform, "Btn_ReceiveAll", received, "OnReceiveAll", StringTable.StringId.UIText_FriendPower_Receive_All);

		popup._tabPages = new UIPopupTabMenu.TabMenu[]
		{
			new UIPopupTabMenu.TabMenu("use", SocialTab(root, "Tab_Use", "Use"), use.gameObject),
			new UIPopupTabMenu.TabMenu("send", SocialTab(root, "Tab_Send", "Send"), send.gameObject),
			new UIPopupTabMenu.TabMenu("receive", SocialTab(root, "Tab_Receive", "Receive"), received.gameObject),
		};
		Make.Button(root, "Btn_CloseFriendPower", popup, "Close").Text = "Close";
		Tagged("Panel_Popup_GetFriendPower", popup.gameObject);

		// A separate popup from the tabbed one above. Its use button calls usePopup.OnUsePower,
		// and the popup keeps only that button's GameObject.
		UIPopupFriendPower usePopup = Make.Comp<UIPopupFriendPower>("Panel_Popup_FriendPower", null);
		usePopup._popupTitle = CoreLabel(usePopup.transform, "Title", StringTable.StringId.UIText_FriendPower_Use_Title);
		usePopup._descText = Make.Text(usePopup.transform, "Desc", "");
		usePopup._useBtn = Make.Button(usePopup.transform, "Btn_UseAgain", usePopup, "OnUsePower").gameObject;
		Make.Button(usePopup.transform, "Btn_CloseUse", usePopup, "Close").Text = "Close";
		Tagged("Panel_Popup_FriendPower", usePopup.gameObject);
	}

	// ------------------------------------------------------------------ rankings (J23)

	/// <summary>The quick match's friends' ranking tabs, the rank-up and the friend's detail popups.</summary>
	void SocialRanking()
	{
		// Both rows are made once and shared by the weekly and all-time lists. Only the friend row
		// has the send-friend-power button.
		RankListItem friendRow = SocialRankRow("FriendRankItem", true);
		RankListItem myRow = SocialRankRow("MyRankItem", false);

		// In the quick match panel, in place of the fight part's slot; it reads the quick match's board.
		MatchInfoUI exhibition = gui._matchExhibition;
		// The tab must be parented beside the current exhibition.totalRank before that field is
		// overwritten. Moving the assignment at the end above this line would place the tab under
		// its own parent.
		UIRankingTab tab = Make.Comp<UIRankingTab>("TotalRanking", exhibition.totalRank.transform.parent);
		// The tab gets a GameObjAnimator plus Show and Hide clips of 0.5 s each, neither with an
		// end event.
		tab.gameObject.AddComponent<GameObjAnimator>();
		Make.Clip(tab.gameObject, "Show", 0.5f, null);
		Make.Clip(tab.gameObject, "Hide", 0.5f, null);
		tab._rankBoard = rankData;
		CoreLabel(tab.transform, "Title", StringTable.StringId.UIText_TotalRanking_Title);
		// The two pages differ only in period. Both use the friend scope and the same shared row
		// prefabs.
		UIRankListPanel weekly = SocialRankList(tab.transform, "Page_Weekly", HSPRanking.HSPRankingPeriod.WEEKLY, friendRow, myRow);
		UIRankListPanel total = SocialRankList(tab.transform, "Page_AllTime", HSPRanking.HSPRankingPeriod.ALLTIME, friendRow, myRow);
		tab._tabPages = new UIPopupTabMenu.TabMenu[]
		{
			new UIPopupTabMenu.TabMenu("weekly", SocialTab(tab.transform, "Tab_Weekly", "Weekly"), weekly.gameObject),
			new UIPopupTabMenu.TabMenu("total", SocialTab(tab.transform, "Tab_AllTime", "All time"), total.gameObject),
		};
		// Close calls gui.OnTotalRankingHide, not a Close method on the tab.
		Make.Button(tab.transform, "Btn_RankingClose", gui, "OnTotalRankingHide").Text = "Close";
		exhibition.totalRank = tab;

		UIPopupRankup rankup = Make.Comp<UIPopupRankup>("Panel_Popup_Rankup", null);
		CoreLabel(rankup.transform, "Title", StringTable.StringId.LineMessage_RankUp_Title);
		// These rows use the overload with a parent, so they become children of the popup and are
		// not saved as prefabs. Neither row has a send button.
		rankup._lowerRank = SocialRankRow(rankup.transform, "Row_Me", false);
		rankup._upperRank = SocialRankRow(rankup.transform, "Row_Friend", false);
		// The button labelled with the rank-up send text is stored as _btnClose and calls the
		// popup's Close.
		rankup._btnClose = CoreButton(rankup.transform, "Btn_RankupSend", rankup, "Close", StringTable.StringId.LineMessage_RankUp_Button);
		// its animation plays as it comes in; the close button shows at its end
		AnimationClip rankupClip = Make.Clip(rankup.gameObject, "Rankup", 1f, "OnAnimationEnd");
		// The 1 s Rankup clip becomes the default clip of the popup's Animation. Unlike Show and
		// Hide, it passes "OnAnimationEnd" to Make.Clip.
		rankup.GetComponent<Animation>().clip = rankupClip;
		Tagged("Panel_Popup_Rankup", rankup.gameObject);

		UIPopupFriendDetail detail = Make.Comp<UIPopupFriendDetail>("Panel_PopUp_FriendDetail", null);
		CoreLabel(detail.transform, "Title", StringTable.StringId.UIText_Friend_DetailView_Title);
		// The Status child carries a UIStatusUpdater, and playerPos marks an empty spot under the
		// popup.
		Make.Obj("Status", detail.transform).AddComponent<UIStatusUpdater>();
		detail.playerPos = Make.Obj("PlayerPos", detail.transform).transform;
		Make.Button(detail.transform, "Btn_CloseDetail", detail, "EndPopup").Text = "Close";
		Tagged("Panel_PopUp_FriendDetail", detail.gameObject);
	}

	/// <summary>A ranking row prefab (a friend's row has the send-friend-power button).</summary>
	RankListItem SocialRankRow(string name, bool sendButton)
	{
		// Builds the row with no parent through the overload below, then saves it under "Social/"
		// + name. For example, "FriendRankItem" is saved as "Social/FriendRankItem".
		RankListItem row = SocialRankRow(null, name, sendButton);
		Make.Prefab("Social/" + name, row.gameObject);
		return row;
	}

	RankListItem SocialRankRow(Transform parent, string name, bool sendButton)
	{
		RankListItem row = Make.Comp<RankListItem>(name, parent);
		row._rank = CoreLabel(row.transform, "Rank", StringTable.StringId.Null);
		row._name = CoreLabel(row.transform, "Name", StringTable.StringId.Null);
		row._score = CoreLabel(row.transform, "Score", StringTable.StringId.Null);
		row._icon = SocialFace(row.transform, "Face");
		// Only rows built with sendButton true get _BtnSend; every other row leaves it null.
		if (sendButton)
			row._BtnSend = Make.Button(row.transform, "Btn_RankSendPower", row, "SendFriendPower").gameObject;
		return row;
	}

	UIRankListPanel SocialRankList(Transform parent, string name, HSPRanking.HSPRankingPeriod period, RankListItem friendRow, RankListItem myRow)
	{
		UIRankListPanel list = Make.Comp<UIRankListPanel>(name, parent);
		list._period = period;
		// The scope is always friends. Only the period passed in varies.
		list._scope = HSPRanking.HSPRankingScope.SCOPE_FRIENDS;
		list._status = SocialStatus(list.transform);
		list._rankListView = Make.Comp<UIScrollList>("RankList", list._status._showListStatus.transform);
		list._friendRankItemPrefab = friendRow.gameObject;
		list._myRankItemPrefab = myRow.gameObject;
		return list;
	}

	// ------------------------------------------------------------------ weekly attendance event (J24)

	/// <summary>AttendanceUIGroup's calendar panel and icons, and the reward popup.</summary>
	void SocialAttendance()
	{
		// The event's message box writes in the system font (WeekEventManager.WeekAtten_EventPopUP).
		if (0 == messageBox._txtMessage.Length)
		{
			// Runs only when the message box has no system-font texts yet, so calling this twice
			// does not add a second pair.
			messageBox._txtTitle = new SysFontText[] { Make.Comp<SysFontText>("SysTitle", messageBox.transform) };
			messageBox._txtMessage = new SysFontText[] { Make.Comp<SysFontText>("SysMessage", messageBox.transform) };
		}

		UIPanel panel = Make.Panel<UIPanel>(panels, "Panel_Popup_DailyEvent");
		Transform root = panel.transform;
		AttendanceUIGroup ui = attendanceUI;
		ui._panel = panel;
		// Slot 1 starts null and is filled after NextTime exists, because its label is a child of
		// NextTime. The slot order is term, next time, title.
		ui._gui_MsgText = new SpriteTextHelper[]
		{
			CoreLabel(root, "Txt_Term", StringTable.StringId.EventService_Term_Message),
			null,
			CoreLabel(root, "Txt_EventTitle", StringTable.StringId.Menu_PopUp_DailyEvent_Title),
		};
		ui._gui_NextTimeObject = Make.Obj("NextTime", root);
		ui._gui_MsgText[1] = CoreLabel(ui._gui_NextTimeObject.transform, "Txt_NextTime", StringTable.StringId.EventService_NextTime_Message);

		// There is one entry per day of the week in each array. _gui_Complete holds two per day:
		// index 2i is the stamp and 2i+1 its shadow. For example, day 3 (i = 2) uses indices 4 and
		// 5.
		ui._itemButtons = new UIDailyItemInfoButton[7];
		ui._gui_DayReward_Position = new Transform[7];
		ui._gui_DayRewardText = new SpriteText[7];
		ui._gui_TodayCheck = new GameObject[7];
		ui._gui_Complete = new GameObject[14];
		for (int i = 0; i < 7; i++)
		{
			Transform day = Make.Obj("Day" + (i + 1), root).transform;
			Make.Text(day, "Txt_Day", "Day " + (i + 1));
			ui._gui_DayReward_Position[i] = Make.Obj("RewardIcon", day).transform;
			ui._gui_DayRewardText[i] = Make.Text(day, "Txt_Reward", "");
			ui._gui_TodayCheck[i] = Make.Text(day, "Today", "<today>").gameObject;
			ui._gui_Complete[2 * i] = Make.Text(day, "Stamp", "[stamped]").gameObject;
			ui._gui_Complete[2 * i + 1] = Make.Obj("StampShadow", day);
			ui._itemButtons[i] = Make.Button<UIDailyItemInfoButton>(day, "Btn_Day" + (i + 1), null, null);
			ui._itemButtons[i].Text = "Info";
		}
		ui._attendOKButton = CoreButton(root, "Btn_Attend", null, null, StringTable.StringId.Menu_PopUp_DailyEvent_Entry);
		ui._attendCloseButton = Make.Button(root, "Btn_CloseEvent", null, null);
		ui._attendCloseButton.Text = "Close";
		// The panel is built active and then switched off as a whole. SetActiveRecursively also
		// clears each child's own flag.
		panel.gameObject.SetActiveRecursively(false);

		// The calendar and the reward popup show the picture ("IconImage") of a rewarded item's or skill's icon.
		SocialIconImage(shopData._items[EventRewardItem]._iconFileName);
		// The indices come from EventRewardItem (1) and EventRewardSkill (0). Each call gives that
		// icon prefab an IconImage child if it lacks one.
		SocialIconImage(skillManager._skills[EventRewardSkill]._IconName);
		// Make.Prefab's return value is what the field keeps. Each icon is an empty object saved
		// under "Social/".
		ui._GoldIconPrefab = Make.Prefab("Social/Icon_Gold", Make.Obj("Icon_Gold", null));
		ui._CashIconPrefab = Make.Prefab("Social/Icon_Cash", Make.Obj("Icon_Cash", null));
		ui._GoldBoostIconPrefab = Make.Prefab("Social/Icon_CoinBoost", Make.Obj("Icon_CoinBoost", null));
		ui._XpBoostIconPrefab = Make.Prefab("Social/Icon_XpBoost", Make.Obj("Icon_XpBoost", null));

		UIPopupDailyEventReward reward = Make.Comp<UIPopupDailyEventReward>("Panel_Popup_DailyEvent_Reward", null);
		Transform r = reward.transform;
		// None of these children is stored in a field; of the popup's parts, only iconParent is
		// kept.
		CoreLabel(Make.Obj("SP2_BG_Title", r).transform, "STH_Credit", StringTable.StringId.Null);
		CoreLabel(r, "Reward_Text", StringTable.StringId.Null);
		Transform info = Make.Obj("ItemInformation", r).transform;
		Make.Obj("Icon_New", info);
		CoreLabel(info, "info_text", StringTable.StringId.Null);
		reward.iconParent = Make.Obj("Icon", r).transform;
		Make.Button(r, "Btn_RewardOK", reward, "Close").Text = "OK";
		Tagged("Panel_Popup_DailyEvent_Reward", reward.gameObject);
	}

	/// <summary>The shop item and the skill the event rewards (GameData.MakeEventServer's "I" and "S" days).</summary>
	public const int EventRewardItem = 1, EventRewardSkill = 0;

	/// <summary>Gives the icon prefab at path its picture child, if it has none.</summary>
	static void SocialIconImage(string path)
	{
		// Loads the prefab as stored. If IconImage is missing, the child is added and the prefab
		// is saved back under the same path, so a later call for that path returns early.
		GameObject icon = (GameObject)Resources.Load(path, typeof(GameObject));
		if (null != icon.transform.FindChild("IconImage"))
			return;
		Make.Obj("IconImage", icon.transform);
		Make.Prefab(path, icon);
	}

	// ------------------------------------------------------------------ the main menu's buttons (J20-J24, J27)

	void SocialMenuButtons()
	{
		Transform menu = mainMenu.transform;
		MetaMoney(menu);
		CoreButton(menu, "Btn_GetCoins", gui, "PopupBuyCoins", StringTable.StringId.Menu_Title_BuyCoins);
		CoreButton(menu, "Btn_GetCash", gui, "PopupBuyCash", StringTable.StringId.Menu_Title_BuyCashCoins);
		CoreButton(menu, "Btn_Friends", gui, "PopupFriendList", StringTable.StringId.Menu_LINE_Invite_Friend);
		CoreButton(menu, "Btn_FriendPower", gui, "PopupFriendPower", StringTable.StringId.UIText_FriendPower_Title);
		// The same button object is assigned to both attendanceUI._attendButton and
		// mainMenu._dailyEventButton.
		attendanceUI._attendButton = CoreButton(menu, "Btn_DailyEvent", null, null, StringTable.StringId.Menu_BtnName_DailyEvent);
		mainMenu._dailyEventButton = attendanceUI._attendButton;
		// Its badge shows while attending is possible.
		DailyEventIconNew canAttend = attendanceUI._attendButton.gameObject.AddComponent<DailyEventIconNew>();
		// The badge starts at zero scale, so it is invisible while its object stays active.
		canAttend.newIcon = Make.Obj("NewIcon", attendanceUI._attendButton.transform);
		canAttend.newIcon.transform.localScale = Vector3.zero;
		Make.Button(menu, "Btn_Notice", gui, "OnPopupNotice").Text = "Notice";
		CoreButton(menu, "Btn_Help", gui, "OnMenuHelp", StringTable.StringId.Menu_BtnName_Help);
		// Game Center opens the graveyard's button (asks first, as when it is not signed in).
		Make.Button(menu, "Btn_GameCenter", gui, "OnGameCenterNeedAuthenticating").Text = "Game Center";
	}
}
