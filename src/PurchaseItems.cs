/*
 * Serializable group of products offered by one store type; PurchaseManager selects one group at
 * start.
 */
using UnityEngine;

[System.Serializable]
public class PurchaseItems
{
	public string 					name;
	public eStoreType 				type;
	public PurchaseItemData[] 		items;
}
