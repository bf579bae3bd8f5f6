using UnityEngine;

/// <summary>
/// The overlay prefabs of shop and skill icons. The indexer reads the state icon table, whose
/// order follows UIShopItem.IconState.
/// </summary>
[System.Serializable]
public class ShopItemIconPrefab
{
	public GameObject[] _stateIcons = new GameObject[(int)UIShopItem.IconState.TOTAL_COUNT];
	public GameObject _locked;
	public GameObject _gift;
	public GameObject _grayed;
	public GameObject _level;
	public GameObject _new;
	public GameObject discount;
	public Vector3 _offset;

	/// <summary>
	/// A state past the table has no icon.
	/// </summary>
	public GameObject this[int state]
	{
		get { return (state < _stateIcons.Length) ? _stateIcons[state] : null; }
	}
}
