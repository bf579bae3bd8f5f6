/*
 * Refreshes the stats view once per enable: OnEnable only marks it dirty, and the next Update
 * refreshes the status, re-runs the button's OnEnable and sets the flag from the saved country.
 */
using UnityEngine;

public class UIPanelStats : UIPanel 
{
	public PackedSprite spriteFlag;
	public UIStatusUpdater status;
	public UIStatusButton button;
	
	protected bool dirty;
	
	private void OnEnable()
	{
		dirty = true;
	}
	
	private void Update()
	{
		if (dirty)
		{
			if (null != status)
			{
				status.Refresh();
			}
			
			if (null != button)
			{
				button.SendMessage("OnEnable");
			}

			GUIEventHandler.SetFlagCountry(spriteFlag, SaveData.GetPlayerCountry());
			
			dirty = false;
		}
	}
	
	/// <summary>
	/// Each button handler forwards to one GUIEventHandler action.
	/// </summary>
	private void OnButtonLevelUp()
	{
        GUIEventHandler.instance.PopupLevelUp();
	}
	
	private void OnBack()
	{
		GUIEventHandler.instance.GotoMainMenu();
	}
	
	private void OnButtonStatusUp()
	{
		GUIEventHandler.instance.PopupStatus();
	}
	
	private void OnButtonGameCenter()
	{
		GUIEventHandler.instance.ShowLeaderBoard();
	}
}
