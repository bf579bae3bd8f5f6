/*
 * Shows one friend row with thumbnail and display name, plus a send or receive button built from a
 * prefab. A click closes the current popup and begins a UILineMessage for sending or receiving
 * friend power.
 */
using UnityEngine;

public class FriendPowerListItem : UIListItem 
{
	public class FriendPowerData
	{
		public SerialzableHSPMessage _power;
        public PHUserData			 _user;

		public FriendPowerData(SerialzableHSPMessage power, PHUserData user)
		{
			_power = power;
			_user = user;
		}

		public FriendPowerData(){}
	}

	public GameObject _sendBtnPrefab;
	public GameObject _recvBtnPrefab;
	public Renderer _icon;
	public SpriteTextHelper _name;
	
	protected FriendPowerData _data;
	protected bool _isSend;
	/// <summary>
	/// Local offset at which the button prefab is attached inside the row.
	/// </summary>
	protected Vector3 _btnPosition = new Vector3(51f, 0f, -5f);
	
	protected override void OnEnable ()
	{
		base.OnEnable ();
		// GUIEventHandler is the default target; SetListItem later points the spawned buttons at
		// this row instead.
		scriptWithMethodToInvoke = GUIEventHandler.instance;
	}
	
	public void SetListItem(FriendPowerData data, bool isSend)
	{
		_data = data;
		_isSend = isSend;
		
		GameObject btn;

		if(isSend)
		{
			btn = CommonAction.CreateGameObjectAndAttachCustomPosition(_sendBtnPrefab, transform, _btnPosition);
		}
		else 
		{
			btn = CommonAction.CreateGameObjectAndAttachCustomPosition(_recvBtnPrefab, transform, _btnPosition);
		}
		
		// Every UIButton under the spawned button is routed to OnButtonDown, which reads _isSend
		// to pick the message type.
		foreach(UIButton button in btn.GetComponentsInChildren<UIButton>())
		{
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = "OnButtonDown";
		}
		
		_icon.material.mainTexture = _data._user.thumbnail;
		_name.setText(_data._user._displayName);

	}
	
	protected void OnButtonDown()
	{
		GUIEventHandler.instance.EndPopup();

		if(_isSend)
		{
			UILineMessage.Instance.Begin(new LineMessageSendFriendPower(HSPHelper.Instance.myProfile, _data._user, LineMessage.eLineMessageType.SEND_FRIENDPOWER_MESSAGE), 
			                             GUIEventHandler.instance.PopupSendFriendPower);
		}
		else 
		{
			// Receiving passes along the stored _power message that came with this row.
			UILineMessage.Instance.Begin(new LineMessageReceiveFriendPower(_data._power, null, _data._user, LineMessage.eLineMessageType.RECV_FRIENDPOWER_MESSAGE), 
			                             GUIEventHandler.instance.PopupReceiveFriendPower);
		}
	}
}
