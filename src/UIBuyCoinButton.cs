/*
 * A shop button for one game-money package. It looks up its purchase item by name, fills in price,
 * description and bonus text, and runs the purchase flow when clicked. The text refresh is
 * deferred to Update behind a dirty flag that Init and OnEnable set, so it runs again each time
 * the button is enabled. A click marks PurchaseManager as purchasing and logs in through
 * HSPHelper. On success, it checks that the new balance stays under the money cap before buying,
 * showing a confirmation first on some stores. A failed login shows an error whose buttons call
 * CommonAction.Quit.
 */
using System;
using UnityEngine;

public class UIBuyCoinButton : UIButton
{
	public string _ItemName;
	public GameObject _NameTextRoot;
	public GameObject _PriceTextRoot;
	public GameObject _DiscountTextRoot;
	
	public string itemName { get { return _ItemName; } }
	
	/// <summary>
	/// Set by Init and OnEnable and cleared by Update after one refresh, so the lookup and text
	/// writes happen once per enable.
	/// </summary>
	protected bool dirty;
	
	protected override void Init()
	{
		base.Init();
		
		dirty = true;
	}
	private void UpdateText(GameObject parent, string str)
	{
		if (null == parent)
			return;
		
		SpriteText[] texts = parent.GetComponentsInChildren<SpriteText>();
		foreach (SpriteText txt in texts)
		{
			txt.Text = str;
		}
	}
	
	private void Update()
	{
		// Skips frames until the base control has started, so the refresh runs after Init.
		if (!m_started)
			return;
		
		if (!dirty)
			return;
		
		dirty = false;
		
		PurchaseItemData item = PurchaseManager.instance.FindByName(itemName);
		
		// A name with no purchase entry removes the button entirely.
		if (item == null)
		{
			CommonAction.SafeDestroy(gameObject);
			return;
		}
		
        // The cast throws if the item's base object is not a PurchaseGameMoney; the result is used
        // only for the bonus text.
        PurchaseGameMoney purchase = (PurchaseGameMoney)item.baseObject;		
		
		// Kept for CheckItemPurchase, which parses the bonus from its second word, and for the
		// confirmation popup.
		displayName = item.displayName;
        
        // display price
        UpdateText(_PriceTextRoot, exchange(item));
		// display item name
		UpdateText(_NameTextRoot, item.desc);
		// display free if this item has free money
		bool hasDiscount = (item.discountRate > 0.0f);
		// A discountRate above zero shows the free money, so 1500 becomes "+1,500".
		if (hasDiscount)
        {
            UpdateText(_DiscountTextRoot, "+" + purchase.freeMoney.ToString("#,#"));
        }

		// Shows or hides the whole discount subtree to match, so a bonus line from an earlier
		// refresh does not stay visible.
		if (null != _DiscountTextRoot)
			_DiscountTextRoot.SetActiveRecursively(hasDiscount);
	}

    // 일본판 시세 적용
    protected string exchange(PurchaseItemData item)
    {
        // For Japanese, the number comes from paidMoney: coco divides by 1.2 and coin by 60,
        // rounded to the nearest integer. For example, paidMoney 1200 for coco gives "1,000" and
        // 6000 for coin gives "100". Other languages use item.price with two decimals, such as
        // "4.99".
        PurchaseGameMoney money = ( PurchaseGameMoney )item.baseObject;

        int _exchangedMoney = 0;
        StringTable.LangId _langId = StringTable.instance.curLangId;
        switch (_langId)
        {
            case StringTable.LangId.ja_JP: // 일본판만.
                if (money.isCoCo)
                {
                    if ( item.identifier == "i_10174_0009" )
                        _exchangedMoney = 85;
                    else
                        _exchangedMoney = Mathf.RoundToInt((float)money.paidMoney / (float)1.2);
                }
                else
                {
                    if ( item.identifier == "i_10174_0001" )
                        _exchangedMoney = 85;
                    else
                        _exchangedMoney = Mathf.RoundToInt((float)money.paidMoney / (float)60);
                }
                return string.Format(StringTable.instance.GetItem(StringTable.StringId.IAP_Price_Dollar), _exchangedMoney.ToString("#,#"));
            default:
               // 그 외에선 원래 값 그대로
                return string.Format(StringTable.instance.GetItem(StringTable.StringId.IAP_Price_Dollar), item.price.ToString( "F2" ));
        }
    }

	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		// Forces a fresh lookup each time the button is re-enabled.
		dirty = true;
	}
	public override void OnInput( POINTER_INFO ptr )
	{
		if( !m_controlIsEnabled ) return;
		if( inputDelegate != null ) inputDelegate(ref ptr);

		switch( ptr.evt )
		{
		case POINTER_INFO.INPUT_EVENT.MOVE :
			if (m_ctrlState != CONTROL_STATE.OVER)
			{
				SetControlState(CONTROL_STATE.OVER);
				if (soundOnOver != null)
					soundOnOver.PlayOneShot(soundOnOver.clip);
			}
			break;
		case POINTER_INFO.INPUT_EVENT.PRESS :
		case POINTER_INFO.INPUT_EVENT.DRAG :
			SetControlState(CONTROL_STATE.ACTIVE);
			break;
		case POINTER_INFO.INPUT_EVENT.RELEASE :
		case POINTER_INFO.INPUT_EVENT.TAP :
			// Touchpad pointers return to NORMAL after a release; other pointer types stay OVER.
			if (UIManager.instance.pointerType != UIManager.POINTER_TYPE.TOUCHPAD)
				SetControlState(CONTROL_STATE.OVER);
			else
				SetControlState(CONTROL_STATE.NORMAL);
			break;
		case POINTER_INFO.INPUT_EVENT.RELEASE_OFF :
			SetControlState(CONTROL_STATE.NORMAL);
			break;
		}

		base.OnInput( ptr );

		// In repeat mode the change delegate fires on every input while the button is ACTIVE, but
		// OnClick and the click sound fire only on whenToInvoke.
		if ( repeat ? (m_ctrlState == CONTROL_STATE.ACTIVE) : (ptr.evt == whenToInvoke) )
		{
			if (ptr.evt == whenToInvoke)
			{
				OnClick();
				if (soundOnClick != null)
					soundOnClick.PlayOneShot(soundOnClick.clip);
			}
			if (changeDelegate != null)
				changeDelegate(this);
		}
	}
	private void OnClick()
	{
		// IsPurchasing stops a second tap from starting another login and purchase; in this class
		// it is cleared only by PopupMoneyOver.
		if (PurchaseManager.instance.IsPurchasing)
			return;
		
		PurchaseManager.instance.IsPurchasing = true;
		// Subscribes before Login so a result raised during Login still reaches OnLogin, which
		// unsubscribes so each click gets one callback.
		HSPListener.onLogin += OnLogin;
		HSPHelper.Instance.Login();
	}
	private void OnLogin(HSPResult result, bool isPlayable)
	{
		HSPListener.onLogin -= OnLogin;
		if (result.IsSuccess())
		{
			CheckItemPurchase();
			return;
		}
		
		if (UIMessageBox.instance == null)
		{
			CommonAction.Quit();
			return;
		}
		
		string message = HSPHelper.Instance.HSPErrorHandling(result.GetCode());
		// Shows an error message mapped from the result code; both paths close through
		// CommonAction.Quit.
		UIMessageBox.instance.Begin(CommonAction.Quit, CommonAction.Quit, string.Empty, message, UIMessageBox.MessageType.OK);
	}
	private void CheckItemPurchase()
	{
		// Drops the last character of a non-empty name, so a name such as "coin3" becomes "coin";
		// only "coco" and "coin" get the balance check.
		string item = itemName.Substring(0, itemName.Length - 1 );

		// Takes the second space-separated word of displayName without commas, so "Coins 1,500"
		// gives 1500; fewer than two words or a non-numeric word throws.
		int _freeMoney = Convert.ToInt32( displayName.Split(new char[]{' '})[1].Replace(",", string.Empty) );
		if( item == "coco" )
		{
			// GetMoney(true) is checked for coco and GetMoney(false) for coin; a balance of 9,000
			// plus 1,500 against a cap of 10,000 reaches the cap, so the purchase is refused.
			if(  SaveData.GetMoney( true ) + _freeMoney >= SaveData.maxMoney )
			{
				PopupMoneyOver();
				return;
			}
		}
		else if( item == "coin" )
		{
			if(  SaveData.GetMoney( false ) + _freeMoney >= SaveData.maxMoney )
			{
				PopupMoneyOver();
				return;
			}

		}

		// These three store types show a yes/no confirmation first; every other store buys at
		// once.
		switch (PurchaseManager.instance.storeType)
		{
		case eStoreType.TStore:
		case eStoreType.OllehMarket:
		case eStoreType.OZStore:
			PopupNotify();
			break;
		default:
			Buy();
			break;
		}
	}

	
	private void PopupMoneyOver()
	{
		// Clears the flag so another click can start a purchase.
		PurchaseManager.instance.IsPurchasing = false;
		UIMessageBox.instance.Begin(StringTable.instance.GetItem(StringTable.StringId.UIText_Money_Over_Title),
									StringTable.instance.GetItem(StringTable.StringId.UIText_Money_Over_Text));
	}
	
	private void PopupNotify()
	{
		// Remembers the open popup so RestorePopup can reopen it when the user answers no.
		prevPopup = GUIEventHandler.instance.currentPopup;
		
		string message = string.Format(StringTable.instance.GetItem(StringTable.StringId.IAP_Popup_Notify), displayName, priceText);
		
		UIMessageBox.instance.Begin(Buy, RestorePopup, string.Empty, message, UIMessageBox.MessageType.YESNO);
	}

	
	private void RestorePopup()
	{
		GUIEventHandler.instance.BeginPopup(prevPopup);
	}

	
	private void Buy()
	{
		// An empty name returns before any message or purchase.
		if (string.IsNullOrEmpty(itemName))
			return;
		
		string message = StringTable.instance.GetItem(StringTable.StringId.Shop_InAppPurchase_Waiting);
		// Shows a waiting message of type NONE with no callbacks while PurchaseManager handles the
		// purchase.
		UIMessageBox.instance.Begin(null, null, string.Empty, message, UIMessageBox.MessageType.NONE);
		
		PurchaseManager.instance.Purchase(itemName);
	}

    
	protected UIPanelBase prevPopup;
	protected string priceText;
	protected string displayName;
}
