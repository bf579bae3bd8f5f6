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
	/// Builds an array indexed by ShopItemInfo.Type; types without a field stay null, and HAIR is
	/// set twice to the same value.
	/// </summary>
	public int[][] ToArray()
	{
		int[][] items = new int[(int)ShopItemInfo.Type.MAX][];
		items[(int)ShopItemInfo.Type.HEAD     ] = _head  ;
		items[(int)ShopItemInfo.Type.FACE_COVER] = _face  ;
		items[(int)ShopItemInfo.Type.HAIR     ] = _hair  ;
		items[(int)ShopItemInfo.Type.SHIRTS   ] = _shirts;
		items[(int)ShopItemInfo.Type.PANTS    ] = _pants ;
		items[(int)ShopItemInfo.Type.GLOVE    ] = _gloves;
		items[(int)ShopItemInfo.Type.BOOTS    ] = _shoes ;
		items[(int)ShopItemInfo.Type.ACCESSORY] = _acc   ;
		items[(int)ShopItemInfo.Type.HAIR     ] = _hair  ;

		return items;
	}
}
