/*
 * Popup that shows the GameManager's enemy athlete at playerPos, dressed in the player's saved
 * items. Begin remembers the previous panel, opens the popup, moves and resets the athlete under
 * playerPos and tells rotation handlers there to target it; EndPopup detaches and hides the
 * athlete before closing.
 */
using UnityEngine;

public class UIPopupFriendDetail : UIPanel 
{
	protected static UIPopupFriendDetail _instance = null;
	public static UIPopupFriendDetail instance
	{
		get
		{
			// Looked up by panel name on first access and cached in _instance.
			if( _instance == null)
				_instance = (UIPopupFriendDetail) GUIEventHandler.instance.GetRuntimePanel( "Panel_PopUp_FriendDetail" );
			return _instance;
		}
	}
	
	protected UIPanelBase _prevPanel;
	public Transform playerPos;
	protected UIStatusUpdater statusUpdater;

	void Awake()
	{
		statusUpdater = GetComponentInChildren<UIStatusUpdater>();
	}

	public void Begin( string json )
	{
		// Only updated when this popup is not already current, so reopening it keeps the panel it
		// was first opened from.
		if (this != UIPanelManager.instance.CurrentPanel)
			_prevPanel =  UIPanelManager.instance.CurrentPanel;

		GUIEventHandler.instance.BeginPopup(instance);
		statusUpdater.Refresh ();

		Athlete TRAINEE = GameManager.instance.enemy;
		
		TRAINEE.transform.parent = playerPos;
		TRAINEE.transform.localPosition = Vector3.zero;
		TRAINEE.transform.localEulerAngles = Vector3.zero;
		
		ShopData.instance.DressUp(TRAINEE, SaveData.GetWearingItems());
		TRAINEE.Show(true);
		TRAINEE.Ceremony();
		// DontRequireReceiver means no error when nothing under playerPos handles setRotateTarget.
		playerPos.gameObject.BroadcastMessage("setRotateTarget", TRAINEE.transform, SendMessageOptions.DontRequireReceiver);
	}
	
	public void EndPopup()
	{
		// Undoes the reparenting done in Begin before the athlete is hidden.
		GameManager.instance.enemy.TM.parent = null;
		GameManager.instance.enemy.Show(false);
		GUIEventHandler.instance.EndPopup();
	}
}
