/*
 * Runs a singleton popup for OK, CANCEL, YES/NO and waiting (NONE) messages. Awake registers the
 * instance, wires the yes, no and close buttons to its own handlers and records the yes/no layout
 * positions. Begin writes the title and message, stores the callbacks that fit the type, lays out
 * the buttons, remembers the previous panel and asks GUIEventHandler to show the popup. Each
 * button handler ends the popup first and then runs its callback. The close button maps to OK,
 * Cancel or No by type. begin_without_guieventhandler instead shows the popup by activating its
 * GameObject directly.
 */
using UnityEngine;

public class UIMessageBox : UIPanel
{
	public enum MessageType
	{
		NONE,
		OK,
		CANCEL,
		YESNO
	}
	
	public delegate void Callback();

	public SpriteText[] _spriteTitle;
	public SpriteText[] _spriteMessage;

	public SysFontText[] _txtTitle;
	public SysFontText[] _txtMessage;

	public UIButton _btnYes;
	public UIButton _btnNo;
	public UIButton _btnClose;
	public PackedSprite _iconWaiting;

    protected UIPanelBase _prevPanel;
	protected Vector3 _posYes;
	protected Vector3 _posNo;
	protected Callback _funcOK;
	protected Callback _funcCancel;
	protected Callback _funcYes;
	protected Callback _funcNo;
	protected UIButton[] _buttons;
	/// <summary>
	/// Hidden yes/no buttons are parked this far below their layout position.
	/// </summary>
	private static Vector3 offsetDisable = new Vector3(0, -1000.0f, 0);
	
	protected MessageType _type = MessageType.OK;
	public MessageType type { get { return _type; } }
	
	protected static UIMessageBox _instance = null;
	public static UIMessageBox instance { get { return _instance; } }	
	
	public Vector3 posOK { get { return _posOK; } }
	protected Vector3 _posOK = new Vector3(-13.0f, -63f, 195f);	
	
	void Awake()
	{
		// The most recent Awake wins; the static accessor returns that box.
		_instance = this;
		
		int count = 0;
		int index = 0;

		// The array holds only the buttons that are assigned, so its length is 0, 1 or 2.
		count = null != _btnYes ? count + 1 : count;
		count = null != _btnNo ? count + 1 : count;
		
		_buttons = new UIButton[count];
		
		if (null != _btnYes)
		{
			_btnYes.scriptWithMethodToInvoke = this;
			_btnYes.methodToInvoke = "OnBtnYes";			
			_buttons[index++] = _btnYes;
			_posYes = _btnYes.transform.localPosition;
		}
		
		if (null != _btnNo)
		{
			_btnNo.scriptWithMethodToInvoke = this;
			_btnNo.methodToInvoke = "OnBtnNo";
			_buttons[index++] = _btnNo;
			_posNo = _btnNo.transform.localPosition;
		}

		if (null != _btnClose)
		{
			_btnClose.scriptWithMethodToInvoke = this;
			_btnClose.methodToInvoke = "OnBtnClose";
		}
	}

	public void begin_without_guieventhandler(Callback func1, Callback func2, string msgTitle, string msgText, MessageType type)
	{
		_type = type;

		SetTitle(msgTitle);
		SetMessage(msgText);

		switch(type)
		{
			case MessageType.OK:
				// Only the callbacks for this type are stored; the other slots keep whatever an
				// earlier call left.
				_funcOK = func1;
				break;
			case MessageType.CANCEL:
				_funcCancel = func2;
				break;
			case MessageType.YESNO:
				_funcYes = func1;
				_funcNo = func2;
				break;
		}

		UpdateButtons();

		gameObject.SetActiveRecursively(true);
	}

	public void endpopup_without_guieventhandler()
	{
		gameObject.SetActiveRecursively(false);
	}

	public void Begin(Callback func1, Callback func2, string msgTitle, string msgText, MessageType type)
	{
		Begin(func1, func2, msgTitle, msgText, type, false);
	}

	public void Begin(Callback func1, Callback func2, string msgTitle, string msgText, MessageType type, bool sysfont)
	{
		_type = type;
		
		SetTitle(msgTitle, sysfont);
		SetMessage(msgText, sysfont);
		
		switch(type)
		{
			case MessageType.OK:
				_funcOK = func1;
				break;
			case MessageType.CANCEL:
				_funcCancel = func2;
				break;
			case MessageType.YESNO:
				_funcYes = func1;
				_funcNo = func2;
				break;
			// NONE keeps func1 in the OK slot.
			case MessageType.NONE:
				_funcOK = func1;
				break;
		}

		UpdateButtons();

        // Only a different panel is recorded, so re-opening the box does not record the box
        // itself.
        if (this != UIPanelManager.instance.CurrentPanel)
        {
            _prevPanel = UIPanelManager.instance.CurrentPanel;
        }
        GUIEventHandler.instance.BeginPopup(this);
	}

	public void Begin(StringTable.StringId type)
	{
		string msg = StringTable.instance.GetItem(type);
		Begin(string.Empty, msg);
	}
	public void Begin(StringTable.StringId title, StringTable.StringId msg)
	{
		string t = StringTable.instance.GetItem(title);
		string m = StringTable.instance.GetItem(msg);
		Begin(t, m);
	}
	
	public void Begin(string msgTitle, string msgText)
	{
		// The string overloads build an OK box whose callback ends the popup.
		Begin(new Callback(BringInPrevPanel), null, msgTitle, msgText, MessageType.OK);
	}
	
	public void BringInPrevPanel()
	{
        GUIEventHandler.instance.EndPopup();
	}
	
	public void SetTitle(string title)
	{
		SetTitle(title, false);
	}
	public void SetTitle(string title, bool sysfont)
	{
		// The text goes to one font set and the other set is blanked; with sysfont true the
		// SpriteTexts are cleared and the SysFontTexts get the title.
		string titleStr = sysfont ? string.Empty : title;
		foreach( SpriteText tx in _spriteTitle )
		{
			tx.Text = titleStr;
		}
		titleStr = sysfont ? title : string.Empty;
		foreach( SysFontText tx in _txtTitle )
		{
			tx.Text = titleStr;
		}
	}

	public void SetMessage(string msg)
	{
		SetMessage(msg, false);
	}
	public void SetMessage(string msg, bool sysfont)
	{
		string titleStr = sysfont ? string.Empty : msg;
		foreach( SpriteText tx in _spriteMessage )
		{
			tx.Text = titleStr;
		}
		titleStr = sysfont ? msg : string.Empty;
		foreach( SysFontText tx in _txtMessage )
		{
			tx.Text = titleStr;
		}
	}
	
	protected void UpdateButtons()
	{
		// disable all		
		foreach(UIButton btn in _buttons)
		{
			// Yes and No are first hidden and moved off-screen; YESNO then restores their recorded
			// positions.
			EnableButton(btn, false, offsetDisable);
		}

		// Every type except NONE shows the close button; NONE shows the waiting icon instead.
		bool showBtnClose = true;
		// activate buttons
		switch(_type)
		{
			case MessageType.YESNO:
				EnableButton(_btnYes, true, _posYes);
				EnableButton(_btnNo, true, _posNo);
				break;
			case MessageType.NONE:
				showBtnClose = false;
				break;
		}

		EnableButton(_btnClose, showBtnClose);

		ShowWaitingIcon(!showBtnClose);
	}

	protected void ShowWaitingIcon(bool show)
	{
		if(null == _iconWaiting)
			return;

		// A zero scale hides the icon without deactivating it.
		_iconWaiting.transform.localScale = (show == true) ? Vector3.one : Vector3.zero;
	}

	protected void EnableButton(UIButton btn, bool enable)
	{
		btn.controlIsEnabled = false;
		btn.controlIsEnabled = enable;
		btn.Hide(!enable);
	}
	protected void EnableButton(UIButton btn, bool enable, Vector3 position)
	{
		EnableButton(btn, enable);
		btn.transform.localPosition = position;
	}

	public void OnBtnOK()
	{
		// The popup is ended before the callback runs.
		if (GUIEventHandler.instance != null) GUIEventHandler.instance.EndPopup();
		if (_funcOK != null) _funcOK();
	}

	public void OnBtnCancel()
	{
		if (GUIEventHandler.instance != null) GUIEventHandler.instance.EndPopup();
		if (_funcCancel != null) _funcCancel();	
	}

	public void OnBtnYes()
	{
		if (GUIEventHandler.instance != null) GUIEventHandler.instance.EndPopup();
		if (_funcYes != null) _funcYes();
	}

	public void OnBtnNo()
	{
		if (GUIEventHandler.instance != null) GUIEventHandler.instance.EndPopup();
		if (_funcNo != null) _funcNo();
	}
	
	public void Close()
	{
		OnBtnClose();
	}
	
	public void OnBtnClose()
	{
		// Close maps to the handler for the type: OK, Cancel, or No for YESNO; NONE does nothing
		// and the box stays open.
		switch(_type)
		{
			case MessageType.OK:
				OnBtnOK();
				break;
			case MessageType.CANCEL:
				OnBtnCancel();
				break;
			case MessageType.YESNO:
				OnBtnNo();
				break;
			case MessageType.NONE:
				break;
		}
	}
}
