/*
 * A friend row that shows a profile's name and thumbnail on child objects found in Awake, and
 * alternates between two backgrounds by row number. SendInviteMessage opens a LINE invite message
 * to that friend.
 */
using UnityEngine;

public class UIFriendItem : UIListItem
{
	protected GameObject _gameObj;
	protected string displayName;
	protected long user_code;
	protected Texture2D friendIcon;
	protected PHUserData profile;
	protected Material iconObj; 		
	protected SpriteText nameObj; 		
	protected HSPResult _dummy;
	protected bool _sendComplete = false;
	
	protected override void Awake ()
	{
		base.Awake ();
		_gameObj = gameObject;
		// Children named "icon" and "name" must exist, or Awake fails before the fields are set.
		iconObj = transform.FindChild("icon").renderer.material;
		nameObj = transform.FindChild("name").GetComponent<SpriteText>();
	}
	
	/// <summary>
	/// Both backgrounds are hidden by zero scale, then the one matching the parity is restored: an
	/// even num shows BG01 and an odd num shows BG02.
	/// </summary>
	public void setBackground(int num)
	{
		Transform layout1bg = this.transform.FindChild("PH_Line_FrdBox_BG01");
		Transform layout2bg = this.transform.FindChild("PH_Line_FrdBox_BG02");
		
		layout1bg.transform.localScale = Vector3.zero;
		layout2bg.transform.localScale = Vector3.zero;
		
		switch(num%2){
		case 0:
			layout1bg.transform.localScale = Vector3.one;
			break;
		case 1:
			layout2bg.transform.localScale = Vector3.one;
			break;
		}
	}
	
	public void setProfile(PHUserData _profile, int backgroundNo){
		// The +1 shifts the parity, so row 0 gets BG02 and row 1 gets BG01.
		setBackground(backgroundNo+1);
		
		profile = _profile;
		user_code = profile.MemberNo;
		nameObj.Text = profile._displayName;
		iconObj.mainTexture = profile.thumbnail;
		
	}
	
	void SendInviteMessage() {
		UILineMessage.Instance.Begin(new LineMessageSendAppLink(HSPHelper.Instance.myProfile, profile, LineMessage.eLineMessageType.SEND_INVITE_MESSAGE), null);
	}
	
}
