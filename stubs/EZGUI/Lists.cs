// Stand-in for the EZGUI UI library: the item list UIScrollList (and UIAreaList, used by the code
// with exactly the same members, so taken as a kind of it) and PrefabListItem. A list holds its
// UIListItems in order, creates them from prefabs, selects and clears them; the scroll position is
// state only.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item the list creates from a prefab when it starts.
/// </summary>
[Serializable]
public class PrefabListItem
{
	public GameObject item;
}

/// <summary>
/// A list of UIListItems. A tapped item becomes the selected one and the list then invokes
/// methodToInvokeOnSelect on scriptWithMethodToInvoke. The scroll position (0 at the top, 1 at the
/// bottom) is kept in slider.Value when the list has a slider.
/// </summary>
public class UIScrollList : MonoBehaviour
{
	public PrefabListItem[] prefabItems = new PrefabListItem[0];
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvokeOnSelect = "";
	public UISlider slider;

	protected List<UIListItem> items = new List<UIListItem>();
	protected UIListItem selectedItem;
	protected float scrollPos;

	public int Count
	{
		get { return items.Count; }
	}

	public UIListItem SelectedItem
	{
		get { return selectedItem; }
	}

	/// <summary>Creates the items of prefabItems, in order.</summary>
	protected virtual void Start()
	{
		foreach (PrefabListItem prefabItem in prefabItems)
		{
			if (null != prefabItem && null != prefabItem.item)
				CreateItem(prefabItem.item);
		}
	}

	/// <summary>
	/// Lays the items out again; nothing is drawn here, so only the scroll position is applied again.
	/// </summary>
	public virtual void OnEnable()
	{
		ScrollListTo(scrollPos);
	}

	/// <summary>
	/// Instantiates the prefab, adds its UIListItem at the end of the list and returns it; a prefab
	/// without a UIListItem gives null.
	/// </summary>
	public UIListItem CreateItem(GameObject prefab)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		UIListItem item = go.GetComponent<UIListItem>();
		if (null == item)
			return null;

		AddItem(item);
		return item;
	}

	/// <summary>Puts the item at the end of the list, under the list's transform.</summary>
	public void AddItem(UIListItem item)
	{
		item.transform.parent = transform;
		item.m_list = this;
		items.Add(item);
	}

	public void RemoveItem(UIListItem item, bool destroy)
	{
		if (!items.Remove(item))
			return;

		if (selectedItem == item)
			selectedItem = null;

		item.m_list = null;
		if (destroy)
			Destroy(item.gameObject);
		else
			item.transform.parent = null;
	}

	public void ClearList(bool destroy)
	{
		for (int i = items.Count - 1; i >= 0; --i)
			RemoveItem(items[i], destroy);
	}

	public UIListItem GetItem(int index)
	{
		return items[index];
	}

	/// <summary>
	/// Selects the item at index without raising the select event; an index outside the list selects
	/// nothing new.
	/// </summary>
	public void SetSelectedItem(int index)
	{
		if (index < 0 || index >= items.Count)
			return;

		Select(items[index]);
	}

	/// <summary>Scrolls so that pos (0 = top, 1 = bottom) of the list shows.</summary>
	public void ScrollListTo(float pos)
	{
		scrollPos = Mathf.Clamp01(pos);
		if (null != slider)
			slider.Value = scrollPos;
	}

	/// <summary>Ends a drag of the list; the list never scrolls by itself here, so nothing goes on.</summary>
	public void PointerReleased()
	{
	}

	/// <summary>A tapped item: selects it, then raises the select event.</summary>
	internal void DidSelect(UIListItem item)
	{
		Select(item);

		if (null != scriptWithMethodToInvoke)
			scriptWithMethodToInvoke.Invoke(methodToInvokeOnSelect, 0f);
	}

	protected void Select(UIListItem item)
	{
		if (null != selectedItem)
			selectedItem.selected = false;

		selectedItem = item;
		item.selected = true;
	}
}

/// <summary>
/// The list the code calls UIAreaList; it uses it with exactly the members of UIScrollList.
/// </summary>
public class UIAreaList : UIScrollList
{
}
