/*
 * Describes one store product and forwards its grant and withdrawal to a PurchaseBase component
 * taken from a prefab. Init must run first: it loads the prefab named by _prefab from Resources
 * and copies the identifier, which stays null until then. Without a found handler the grant and
 * withdrawal calls do nothing, while displayName and an empty-_desc desc still need the handler.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PurchaseItemData
{
	public string 			_name;
	public string 			_desc;
	public string 			_identifier;
	public string			_itemSeq;
	public float 			_price = 0;
	public float 			_discountRate = 0;
	public string			_prefab;

	protected string 		productIdentifier;
	protected PurchaseBase 	eventHandler;

	public string name
	{
		get{ return _name; }
	}

	public string desc
	{
		get
		{ 
			// Falls back to the handler's text, such as a formatted money amount, when no
			// description is set.
			if(string.IsNullOrEmpty (_desc) )
			{
				return eventHandler.desc;
			}
			return _desc;
		}
	}

	public string displayName
	{ 
		get{ return eventHandler.displayName; }
	}

	public string identifier
	{
		get{ return productIdentifier; }
	}

	public string prefab
	{
		get{ return _prefab; } 
	}

	public float price
	{
		get { return _price; }
	}

	public float discountRate
	{
		get { return _discountRate; }
	}

	public int itemSeq
	{
		get {return 0;}
	}

	public string discountText
	{
		get { return GameEventHandler.GetItemDiscountString(_discountRate); }
	}

	public PurchaseBase baseObject
	{
		get{ return eventHandler; } 
	}

	public void Init(string bundleID)
	{
		GameObject prefabObj = Resources.Load(prefab, typeof(GameObject)) as GameObject;
		if( null != prefabObj )
		{
			// The component is read from the loaded prefab asset itself; no instance is created.
			eventHandler = prefabObj.GetComponent<PurchaseBase>();
		}
		productIdentifier = _identifier;
	}

	public void purchaseSuccessful (int quantity)
	{
		if(null == eventHandler)
		{
			return;
		}
		eventHandler.purchaseSuccessful (quantity);
	}

	public void purchaseWithdraw (int quantity)
	{
		if(null == eventHandler)
		{
			return;
		}
		eventHandler.purchaseWithdraw (quantity);
	}

	public string ToString()
	{
		return  String.Format ("Name[{0}], Identifier[{1}], price[{2}]", _name, _identifier, _price);
	}
}
