/*
 * Status popup showing the player's stats in three sets: level stats, the total with upgrades and
 * friend power added, and that total with worn items applied. OnEnable sets the dirty flag and,
 * after startup, resets the status bar; Update then calls Refresh once. Close pushes the same
 * three sets straight into every status updater on the current panel, ends the popup, and may
 * invoke a named method on a configured script. OnStatusUpgrade refreshes the popup when that
 * message arrives.
 */
using UnityEngine;

public class UIPopupStatus : UIPanel
{

	protected UIStatusUpdater	_status;
	protected UITextUpdater[]	_texts;

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;

	protected bool dirty = false;
	//==========================================================
	// Use this for initialization
	//==========================================================
	void Awake()
	{
		// Children are looked up once in Awake, so updaters added later are not included.
		_status = GetComponentInChildren(typeof(UIStatusUpdater)) as UIStatusUpdater;
		_texts = GetComponentsInChildren<UITextUpdater>();
	}

	void OnEnable()
	{
		// refresh status info.
		dirty = true;

		if(false == m_started)
		{
			return;
		}

		// reset bar.
		if(null != _status)
		{
			_status.Reset();
		}
	}
	
	void Update()
	{
		if(dirty)
		{
			Refresh();
			dirty = false;
		}
	}

	public void	Refresh()
	{
		StatUpgradeInfo levelStatus		= SaveData.GetLevelStatus();
		foreach(UITextUpdater text in _texts)
		{
			text.SendMessage("Refresh");
		}

		if(null != _status)
		{
			StatUpgradeInfo upgradeValue	= SaveData.GetUpgrade();
			StatUpgradeInfo friendPower		= SaveData.GetFriendPower();

			// upgradeValue becomes upgrades plus level stats plus friend power. It is cloned
			// before item effects apply, so the total without items stays unchanged for the
			// updater.
			upgradeValue.Add(levelStatus);
			upgradeValue.Add(friendPower);

			StatUpgradeInfo applied			= upgradeValue.Clone();
			ShopData.ApplyItemEffect(applied, SaveData.GetWearingItems());

			_status.Refresh(levelStatus, upgradeValue, applied);
		}
	}

	//==========================================================
	// Interface for UI
	//==========================================================
	public void	Close()
	{
		UIPanelBase curPanel	= UIPanelManager.instance.CurrentPanel;
		if(null != curPanel)
		{
			UIStatusUpdater[]	updaters	= curPanel.GetComponentsInChildren<UIStatusUpdater>();

			StatUpgradeInfo levelStatus		= SaveData.GetLevelStatus();
			StatUpgradeInfo upgradeValue	= SaveData.GetUpgrade();
			StatUpgradeInfo friendPower		= SaveData.GetFriendPower();
			upgradeValue.Add(levelStatus);
			upgradeValue.Add(friendPower);

			StatUpgradeInfo applied			= upgradeValue.Clone();
			ShopData.ApplyItemEffect(applied, SaveData.GetWearingItems());

			foreach(UIStatusUpdater updater in updaters)
			{
				updater.RefreshImmediately(levelStatus, upgradeValue, applied);
			}
		}
		GUIEventHandler.instance.EndPopup();

		// The follow-up call needs both an assigned script and a non-empty method name, and it
		// runs after the popup has ended.
		if (null != scriptWithMethodToInvoke && 0 < methodToInvoke.Length)
		{
			scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
		}
	}

	//==========================================================
	// Interface for EventHandler
	//==========================================================
	private void	OnStatusUpgrade()
	{
		Refresh();
	}
}
