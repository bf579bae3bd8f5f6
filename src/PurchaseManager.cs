/*
 * Runs in-app purchases for the store chosen in settings and keeps local coin balances in line
 * with the platform service. Awake keeps a single persistent instance, and Start selects the
 * product group, subscribes to purchase results and queries both coin balances. A purchase by name
 * looks up the item and records it as in flight. The item is then granted at once in the editor or
 * test mode, or after onPurchase reports back. The outcome applies the item's effect and raises
 * the static success, failure or cancel events.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CoinType
{
	public string 		_storeName;
	public eStoreType 	_store;
	public string 		_goldName;
	public string 		_starName;
	public string 		_goldType;
	public string 		_starType;

	public string ToString()
	{
		return string.Format("GoldName : {0}, GoldType : {1}, StarName : {2}, StarType : {3}" , _goldName , _goldType , _starName , _starType);
	}
}

public class PurchaseManager : MonoBehaviour
{
	/// <summary>
	/// Coin names and types per store; Select takes the first entry matching the selected store.
	/// </summary>
	public CoinType[]		_coinType;
	public PurchaseItems[] 	data;
	public static bool		isTesting = false;
	
	protected PurchaseItems curItems;
	/// <summary>
	/// The item most recently sent to purchase; platform results are applied to it because
	/// onPurchase receives no item.
	/// </summary>
	protected PurchaseItemData purchasingItem;
	
	/// <summary>
	/// Lookups rebuilt by Select; when names or identifiers repeat, the first item wins.
	/// </summary>
	protected Dictionary<string, PurchaseItemData>	 itemsByName = new Dictionary<string, PurchaseItemData>();
	protected Dictionary<string, PurchaseItemData>	 itemsById = new Dictionary<string, PurchaseItemData>();
	protected Dictionary<PurchaseItemData, int>		 itemsByIndex = new Dictionary<PurchaseItemData, int>();
		
	protected int _selected = -1;
	
	public delegate void PurchaseEventHandler(PurchaseItemData item);
	public delegate void PurchaseStringEventHandler(string msg);
	public delegate void PurchaseEmptyEventHandler();
	
	public static event PurchaseEventHandler sPurchaseSuccessful;
	public static event PurchaseStringEventHandler sPurchaseFailed;
	public static event PurchaseEmptyEventHandler sPurchaseCancelled;
	 
	protected static PurchaseManager _instance = null;
	public static PurchaseManager instance { get { return _instance; } }

	public eStoreType storeType { get { return curItems.type; } }
	
	public bool IsPurchasing { get; set; }
	
	void Start()
	{
		// The store index saved in settings picks which group in data is used; an index past the
		// end of data leaves nothing selected.
		int index = Setting.instance.GetIntValue("/setting/store/index");
		Select(index);
		AddEventHandler();
		BalanceCoin ();
	}
	
	void Awake()
	{
		// The first instance survives scene loads, and any later copy destroys its own GameObject.
		if(null == instance)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}	
		else
		{
			Destroy(gameObject);
		}
	}

	void AddEventHandler()
	{
		HSPListener.onPurchase += onPurchase;
	}
	
	void RemoveEventHandler()
	{
		HSPListener.onPurchase -= onPurchase;
	}

	public string GetCoinName (bool isCoco)
	{
		if(isCoco)
		{
			return curCoinType._starName;
		}
		else
		{
			return curCoinType._goldName;
		}
	}

	public string GetCoinType (bool isCoco)
	{
		if(isCoco)
		{
			return curCoinType._starType;
		}
		else
		{
			return curCoinType._goldType;
		}
	}

	public void BalanceCoin ()
	{
		// Both queries answer asynchronously through the nested callback classes. Each callback
		// writes its balance, refreshes the current panel and sets its flag.
		HSPCoin.QueryCoinBalance (GetCoinType (false), new GoldBalance ());
		HSPCoin.QueryCoinBalance (GetCoinType (true), new StarBalance ());
	}

	private class GoldBalance : HSPCoin.HSPQueryCoinBalanceCB
	{
		public void OnQueryCoinBalance (long freeCoinBalance, long paidCoinBalance, long totalCoinBalance, HSPResult result)
		{
			if(result.IsSuccess())
			{
				// A successful query overwrites the local gold balance with the service total.
				SaveData.SetMoney(false, (int)totalCoinBalance);
				GUIEventHandler.instance.BroadcastMessageToCurrentPanel("Refresh");
				PurchaseManager.instance.isBalanceGold = true;
				PurchaseManager.instance.GiveInitialMoney();
			}
		}
	}

	private class StarBalance : HSPCoin.HSPQueryCoinBalanceCB
	{
		public void OnQueryCoinBalance (long freeCoinBalance, long paidCoinBalance, long totalCoinBalance, HSPResult result)
		{
			if(result.IsSuccess())
			{
				SaveData.SetMoney(true, (int)totalCoinBalance);
				GUIEventHandler.instance.BroadcastMessageToCurrentPanel("Refresh");
				PurchaseManager.instance.isBalanceStar = true;
				PurchaseManager.instance.GiveInitialMoney();
			}
		}
	}

	public bool isBalanceStar = false;
	public bool isBalanceGold = false;

	public void GiveInitialMoney ()
	{
		// Acts only after both gold and star balances have arrived, then clears the flags so a
		// later BalanceCoin pair repeats the check. Starting amounts are added only when both
		// balances are zero.
		if(isBalanceGold && isBalanceStar)
		{
			isBalanceStar = isBalanceGold = false;
			if(SaveData.GetMoney(false) == 0 && SaveData.GetMoney(true) == 0)
			{
				int initPay = SaveData.GetInitialPay(false);
				SaveData.AddMoney (false, initPay);
				int initStarPay = SaveData.GetInitialPay(true);
				SaveData.AddMoney (true, initStarPay);
			}
		}
	}
	
	void OnDisable()
	{
		RemoveEventHandler();
	}

	bool GetItemIndex(PurchaseItemData item, out int index)
	{
		return itemsByIndex.TryGetValue(item, out index);
	}
	
	void Select(int index)
	{
		if(null == data || index >= data.Length)
		{
			return;
		}
		
		// Clearing first drops the previous group's items before the new group is indexed.
		itemsByName.Clear();
		itemsById.Clear();
		
		curItems = data[index];

		string bundleID = Constants.bundleID;
		
		foreach(PurchaseItemData item in curItems.items)
		{
			item.Init(bundleID);
			if(itemsByName.ContainsKey(item.name) == false)
			{
				itemsByName.Add(item.name, item);
			}	
			
			if(itemsById.ContainsKey(item.identifier) == false)
			{
				itemsById.Add(item.identifier, item);
			}
		}
		
		_selected = index;

		// Without a matching entry curCoinType keeps its earlier value, which is null on the first
		// selection.
		foreach(CoinType type in _coinType)
		{
			if(type._store == curItems.type)
			{
				curCoinType = type;
				break;
			}
		}
	}
	
	protected PurchaseItemData	itemToPurchase;
	protected int quantityToPurchase;
	protected CoinType curCoinType;
	
	/// <summary>
	/// Target of the delayed Invoke: it uses the item and quantity stored by the timed overload,
	/// then clears the item. A later timed call made before it fires overwrites those fields.
	/// </summary>
	protected void Purchase()
	{
		Purchase(itemToPurchase, quantityToPurchase);
		itemToPurchase = null;
	}
	
	protected void Purchase(PurchaseItemData item, int quantity)
	{
		if(item == null)
		{
			Debug.Log("Nothing To Purchase");
			return;
		}

		purchasingItem = item;

		// In the editor or test mode the item is granted at once with the requested quantity.
		// Otherwise the platform helper takes over, and the result returns through onPurchase with
		// quantity 1.
		bool editorOrTest = Application.isEditor || isTesting;

		if (editorOrTest)
		{
			OnPurchaseSuccessful (item, quantity);
		}
		else
		{
			HSPHelper.Instance.Purchase(item);
		}
	}

	public void Purchase(string name)
	{
		Purchase(name, 1, 0);
	}

	public void Purchase(string name, int quantity, float delayTime)
	{
		PurchaseItemData item = null;

		if(itemsByName.TryGetValue(name, out item) == false)
		{	
			Debug.Log("PurchaseManager : Can't find item(" + name + ")");
			return;
		}
		
		// A positive delay stores the item and quantity and defers the purchase through Invoke,
		// which calls the parameterless Purchase by name.
		if(delayTime > 0)
		{
			itemToPurchase = item;
			quantityToPurchase = quantity;
			Invoke("Purchase", delayTime);
			return;
		}
		
		Purchase(item, quantity);
	}

	public PurchaseItemData FindByName(string name)
	{
		PurchaseItemData item = null;
		
		itemsByName.TryGetValue(name, out item);
		
		return item;
	}
	
	protected void OnPurchaseCheatSuccesful()
	{
		OnPurchaseSuccessful(purchasingItem, 1);
	}

	protected void OnPurchaseSuccessful(PurchaseItemData item, int quantity)
	{
		// Clears IsPurchasing even for a null item, then applies the item's effect, counts the
		// purchase and notifies listeners.
		IsPurchasing = false;
		
		if(item == null)
		{
			return;
		}

		item.purchaseSuccessful(quantity);
		SaveData.AddEventCount("InAppPurchase",1);

		if(sPurchaseSuccessful != null)
		{
			sPurchaseSuccessful(item);
		}
	}

	public void OnPurchaseCracked()
	{
		IsPurchasing = false;
		
		string msg = StringTable.instance.GetItem(StringTable.StringId.Common_PurchaseCracked);
		if(sPurchaseFailed != null)
		{
			sPurchaseFailed(msg);
		}
	}
	
	protected void OnPurchaseFailed(string msg)
	{
		IsPurchasing = false;
		if(sPurchaseFailed != null)
		{
			sPurchaseFailed(msg);
		}
	}
	
	protected void OnPurchaseCancelled()
	{
		IsPurchasing = false;
		if(sPurchaseCancelled != null)
		{
			sPurchaseCancelled();
		}
	}
	
	public void onPurchase(HSPResult result)
	{
		// Every unsuccessful result, whatever its cause, is reported as a cancellation rather than
		// a failure.
		if (result.IsSuccess())
		{
			OnPurchaseSuccessful(purchasingItem, 1);
		}
		else
		{
			OnPurchaseCancelled();
		}
	}

	public static string GetPurchaseItemCode (bool isCoco, eItemCode code)
	{
		// Maps an item category to a label plus a currency suffix, "_S" for the coco currency and
		// "_G" otherwise. For example, BOOST with isCoco true gives "Boost_S", and an unlisted
		// code gives just "_S" or "_G".
		string itemCode = string.Empty;

		switch (code)
		{
		case eItemCode.PACKAGE_ITEM:
			itemCode = "Package item";
			break;

		case eItemCode.ITEM:
			itemCode = "Item";
			break;

		case eItemCode.BOOST:
			itemCode = "Boost";
			break;

		case eItemCode.SKILL:
			itemCode = "Skill";
			break;

		case eItemCode.TRAINING:
			itemCode = "Training";
			break;

		case eItemCode.LEVEL_UP:
			itemCode = "level up";
			break;

		case eItemCode.CHALLENGER:
			itemCode = "Challenger";
			break;

		case eItemCode.HOSPITAL:
			itemCode = "Hospital";
			break;

		default:
			break;
		}

		if(isCoco)
		{
			itemCode += "_S";
		}
		else
		{
			itemCode += "_G";
		}

		return itemCode;
	}

}
