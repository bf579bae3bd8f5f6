/*
 * A row in UIFriendPopup's list showing one friend's name and thumbnail. Pressing it opens a LINE
 * message to that friend whose type depends on the popup's Phase.
 */
using UnityEngine;

public class UIInviteListItem : UIListItem
{
	public SpriteTextHelper _name;
	public Renderer _face;
	protected PHUserData _friend;

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	
	public void SetListItem(PHUserData _profile)
	{
		_friend = _profile;
		_face.material.mainTexture = _friend.thumbnail;
		_name.setText( _friend._displayName );
	}
	
	protected void OnButtonDown()
	{
		// The popup is found by type on each press, not stored.
		var parent = GameObject.FindObjectOfType(typeof(UIFriendPopup)) as UIFriendPopup;

		switch(parent.Phase)
		{
		case UIFriendPopup.FriendPopupPhase.INVITE_FRIEND:
			// The invite case passes PopupFriendList as the follow-up; the brag case passes null.
			UILineMessage.Instance.Begin(new LineMessageSendAppLink(HSPHelper.Instance.myProfile, _friend, LineMessage.eLineMessageType.SEND_INVITE_MESSAGE), GUIEventHandler.instance.PopupFriendList);
			break;
		case UIFriendPopup.FriendPopupPhase.BRAG_FRIEND:
			UILineMessage.Instance.Begin(new LineMessageSendAppLink(HSPHelper.Instance.myProfile, _friend, LineMessage.eLineMessageType.SEND_PARTICIPATE_LEAGUE_MESSAGE), null);
			break;
		}
	}
	
}
