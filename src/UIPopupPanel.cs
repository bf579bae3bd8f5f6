/*
 * Base popup whose Begin and End register and end this panel with GUIEventHandler; OnClose routes
 * to End.
 */
using UnityEngine;
 
public class UIPopupPanel : UIPanel 
{
    public virtual void Begin()
    {
        GUIEventHandler.instance.BeginPopup(this);
    }

    public virtual void End()
    {
        GUIEventHandler.instance.EndPopup();
    }

	void OnClose()
	{
		End();
	}
}
