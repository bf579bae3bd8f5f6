/*
 * Popup listing the shop items unlocked at the current level. Begin stores a script and method
 * name, opens the popup, and fills the list with one non-interactive icon per item that has an
 * icon prefab. Close clears the list, ends the popup, and then invokes the stored method by name
 * when both a script and a name were given. GotoStore passes control to the event handler's
 * store-on-result navigation.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPopupUnlockedItems : UIPanel
{
	protected MonoBehaviour scriptWithMethodToInvoke;
	protected string methodToInvoke;

	protected UIAreaList listItems;

	//==========================================================
	// Use this for initialization
	//==========================================================
	void Awake ()
	{
		listItems = GetComponentInChildren(typeof(UIAreaList)) as UIAreaList;

	}

	//==========================================================
	// Interface for EventHandler
	//==========================================================
	public void	Begin(MonoBehaviour script, string method)
	{
		scriptWithMethodToInvoke = script;
		methodToInvoke = method;

		GUIEventHandler.instance.BeginPopup(this);

		CreateItems();
	}

	public void	Close()
	{
		if(null != listItems)
		{
			listItems.ClearList(true);
		}
		
		GUIEventHandler.instance.EndPopup();

		// The named method is invoked only after EndPopup, and only when both the script and a
		// non-empty method name are present.
		if (null != scriptWithMethodToInvoke && 0 < methodToInvoke.Length)
		{
			scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
		}
	}

	public void GotoStore()
	{
		GUIEventHandler evtHandler = GUIEventHandler.instance;
		evtHandler.GotoStoreOnResult();
	}

	//==========================================================
	// Private methods
	//==========================================================
	void	CreateItems()
	{
		if(null == listItems)
		{
			return;
		}

		// Clearing first means a repeated Begin does not add duplicate icons.
		listItems.ClearList(true);

		int	curLevel	= SaveData.GetLevel();
		List<ShopItemInfo>	unlockedItems	= ShopData.instance.GetUnlockedItems(curLevel);

		foreach(ShopItemInfo item in unlockedItems)
		{
			GameObject prefab	= item.GetIconPrefab();
			if(null == prefab)
			{
				continue;
			}

			UIListItem	listInfo	= listItems.CreateItem(prefab);
			// The icons are for display only; disabling the control stops them responding to
			// input.
			listInfo.controlIsEnabled	= false;
		}
	}
}
