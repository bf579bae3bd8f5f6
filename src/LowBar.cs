/*
 * Refreshes the boost icons and text updaters under this bar after a successful purchase, so the
 * values shown follow the new state.
 */
using UnityEngine;

public class LowBar : MonoBehaviour
{
	void OnPurchaseSuccess()
	{
		UpdateBoostIcons();
		RefreshTextUpdater();
	}

	void RefreshTextUpdater()
	{
		UITextUpdater[] allUpdater = transform.GetComponentsInChildren<UITextUpdater>();
		
		foreach(UITextUpdater updater in allUpdater)
		{
			updater.Refresh();
		}
	}

	void UpdateBoostIcons()
	{
		UIBoostIcon[]	icons = transform.GetComponentsInChildren<UIBoostIcon>();
		foreach(UIBoostIcon i in icons)
		{
			i.Refresh();
		}
	}
}
