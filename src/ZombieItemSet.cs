using UnityEngine;
using System;

[System.Serializable]
public class ZombieItemSet
{
	public int _skin;
	public int[] _head = null;
	public int[] _hair = null;
	public int[] _face = null;
	public int[] _shirts = null;
	public int[] _pants = null;
	public int[] _gloves = null;
	public int[] _shoes = null;
	public int[] _acc = null;

	/// <summary>
	/// Builds an array indexed by ShopItemInfo.ItemType; types without a field stay null, and HAIR is
	/// set twice to the same value.
	/// </summary>
	public int[][] ToArray()
	{
		int[][] items = new int[(int)ShopItemInfo.ItemType.TOTAL_COUNT][];
		items[(int)ShopItemInfo.ItemType.HEAD     ] = _head  ;
		items[(int)ShopItemInfo.ItemType.FACE] = _face  ;
		items[(int)ShopItemInfo.ItemType.HAIR     ] = _hair  ;
		items[(int)ShopItemInfo.ItemType.SHIRT   ] = _shirts;
		items[(int)ShopItemInfo.ItemType.PANTS    ] = _pants ;
		items[(int)ShopItemInfo.ItemType.GLOVES    ] = _gloves;
		items[(int)ShopItemInfo.ItemType.SHOES    ] = _shoes ;
		items[(int)ShopItemInfo.ItemType.ACC] = _acc   ;
		items[(int)ShopItemInfo.ItemType.HAIR     ] = _hair  ;

		return items;
	}
}
