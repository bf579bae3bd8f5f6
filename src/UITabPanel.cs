/*
 * Base panel that gives tab pages a shared PopupStatus and empty enable and disable hooks to
 * override.
 */
using UnityEngine;

public class UITabPanel : UIPanel
{
	public PopupStatus _status;

	public UITabPanel()
	{
	}

	public virtual void OnEnablePanel()
	{
	}

	public virtual void OnDisablePanel()
	{
	}
}
