/*
 * A single modal message box that shows a title and message in sprite or system-font labels.
 * Depending on its MessageType, it also shows a yes/no pair, a close button or a waiting icon.
 * Begin stores the callbacks for the type, refreshes the labels and buttons, and moves the box
 * into view. Each button handler hides the box and then runs its stored callback. The close button
 * leads to the OK, cancel or no handler according to the type. Awake registers the component as
 * the static instance and leaves it hidden.
 */
using UnityEngine;

public class UnManagedMessageBox : MonoBehaviour
{
	public delegate void Callback();

	public enum MessageType
	{
		NONE,
		OK,
		CANCEL,
		YESNO
	}

	/// <summary>
	/// Set in Awake, so it is null until a box has woken. If several boxes wake, the last one wins.
	/// </summary>
	protected static UnManagedMessageBox _instance = null;
	public SpriteText[] _spriteTitle;
	public SpriteText[] _spriteMessage;
	public SysFontText[] _txtTitle;
	public SysFontText[] _txtMessage;
	public UIButton _btnYes;
	public UIButton _btnNo;
	public UIButton _btnClose;
	public PackedSprite _iconWaiting;
	protected Vector3 _posYes;
	protected Vector3 _posNo;
	protected UnManagedMessageBox.Callback _funcOK;
	protected UnManagedMessageBox.Callback _funcCancel;
	protected UnManagedMessageBox.Callback _funcYes;
	protected UnManagedMessageBox.Callback _funcNo;
	protected UnManagedMessageBox.MessageType _type = UnManagedMessageBox.MessageType.OK;
	protected Vector3 _posOK = new Vector3(-13f, -63f, 195f);
	/// <summary>
	/// Yes and no buttons that are not in use are parked at this local position, 1000 units down.
	/// </summary>
	private static Vector3 offsetDisable = new Vector3(0f, -1000f, 0f);
	/// <summary>
	/// Holds only the yes and no buttons that exist. The close button is left out, so UpdateButtons
	/// never parks it.
	/// </summary>
	protected UIButton[] _buttons;

	public static UnManagedMessageBox instance
	{
		get
		{
			return UnManagedMessageBox._instance;
		}
	}

	public Vector3 posOK
	{
		get
		{
			return this._posOK;
		}
	}

	public static bool IsActive
	{
		get
		{
			// Also reads the legacy active flag, so a box that is hidden but registered reports
			// false.
			return UnManagedMessageBox._instance != null && UnManagedMessageBox._instance.gameObject != null && UnManagedMessageBox._instance.gameObject.active;
		}
	}

	private void Awake()
	{
		UnManagedMessageBox._instance = this;
		int count = 0;
		int index = 0;
		// Sizes _buttons to the yes/no buttons actually assigned. For example, with only a no
		// button the array has one slot, and it holds that button.
		count = null != this._btnYes ? count + 1 : count;
		count = null != this._btnNo ? count + 1 : count;
		this._buttons = new UIButton[count];
		if (null != this._btnYes)
		{
			this._btnYes.scriptWithMethodToInvoke = this;
			this._btnYes.methodToInvoke = "OnBtnYes";
			this._buttons[index++] = this._btnYes;
			// The designed position is remembered so that UpdateButtons can put the button back
			// after parking it.
			this._posYes = this._btnYes.transform.localPosition;
		}
		if (null != this._btnNo)
		{
			this._btnNo.scriptWithMethodToInvoke = this;
			this._btnNo.methodToInvoke = "OnBtnNo";
			this._buttons[index++] = this._btnNo;
			this._posNo = this._btnNo.transform.localPosition;
		}
		if (null != this._btnClose)
		{
			this._btnClose.scriptWithMethodToInvoke = this;
			this._btnClose.methodToInvoke = "OnBtnClose";
		}
		this.TurnOffPopup();
	}

	private void TurnOnPopup()
	{
		base.gameObject.SetActiveRecursively(true);
		// When shown, the box sits at the origin at z -800. When hidden, it is moved to x 5500 as
		// well as deactivated.
		base.gameObject.transform.localPosition = new Vector3(0f, 0f, -800f);
	}

	private void TurnOffPopup()
	{
		base.gameObject.SetActiveRecursively(false);
		base.gameObject.transform.localPosition = new Vector3(5500f, 0f, 0f);
	}

	public void Begin(UnManagedMessageBox.Callback func1, UnManagedMessageBox.Callback func2, string msgTitle, string msgText, UnManagedMessageBox.MessageType type)
	{
		this.Begin(func1, func2, msgTitle, msgText, type, false);
	}

	/// <summary>
	/// Only the callbacks for the given type are replaced. For OK, func2 is ignored; for CANCEL,
	/// func1 is ignored; NONE stores neither. Callbacks from an earlier Begin of another type stay
	/// stored.
	/// </summary>
	public void Begin(UnManagedMessageBox.Callback func1, UnManagedMessageBox.Callback func2, string msgTitle, string msgText, UnManagedMessageBox.MessageType type, bool sysfont)
	{
		this._type = type;
		this.SetTitle(msgTitle, sysfont);
		this.SetMessage(msgText, sysfont);
		switch (type)
		{
		case UnManagedMessageBox.MessageType.OK:
			this._funcOK = func1;
			break;
		case UnManagedMessageBox.MessageType.CANCEL:
			this._funcCancel = func2;
			break;
		case UnManagedMessageBox.MessageType.YESNO:
			this._funcYes = func1;
			this._funcNo = func2;
			break;
		}
		this.UpdateButtons();
		this.TurnOnPopup();
	}

	public void EndPopup()
	{
		this.TurnOffPopup();
	}

	/// <summary>
	/// Shows the entry with an empty title as an OK box that has no callback.
	/// </summary>
	public void Begin(StringTable.StringId type)
	{
		string msg = StringTable.instance.GetItem(type);
		this.Begin(string.Empty, msg);
	}

	public void Begin(StringTable.StringId title, StringTable.StringId msg)
	{
		string msgTitle = StringTable.instance.GetItem(title);
		string msgText = StringTable.instance.GetItem(msg);
		this.Begin(msgTitle, msgText);
	}

	public void Begin(string msgTitle, string msgText)
	{
		this.Begin(null, null, msgTitle, msgText, UnManagedMessageBox.MessageType.OK);
	}

	public void SetTitle(string title)
	{
		this.SetTitle(title, false);
	}

	/// <summary>
	/// Writes the title to one set of labels and blanks the other, so only the sprite labels or
	/// only the system-font labels show text.
	/// </summary>
	public void SetTitle(string title, bool sysfont)
	{
		string text = (!sysfont) ? title : string.Empty;
		for (int i = 0; i < this._spriteTitle.Length; i++)
		{
			this._spriteTitle[i].Text = text;
		}
		text = ((!sysfont) ? string.Empty : title);
		for (int j = 0; j < this._txtTitle.Length; j++)
		{
			this._txtTitle[j].Text = text;
		}
	}

	public void SetMessage(string msg)
	{
		this.SetMessage(msg, false);
	}

	public void SetMessage(string msg, bool sysfont)
	{
		string text = (!sysfont) ? msg : string.Empty;
		for (int i = 0; i < this._spriteMessage.Length; i++)
		{
			this._spriteMessage[i].Text = text;
		}
		text = ((!sysfont) ? string.Empty : msg);
		for (int j = 0; j < this._txtMessage.Length; j++)
		{
			this._txtMessage[j].Text = text;
		}
	}

	/// <summary>
	/// Every yes/no button is parked first, and both are restored only for YESNO. Close is shown
	/// for every type except NONE, which shows the waiting icon instead. Example: for OK, yes and
	/// no sit at offsetDisable, close is shown, and the icon is scaled to zero.
	/// </summary>
	protected void UpdateButtons()
	{
		for (int i = 0; i < this._buttons.Length; i++)
		{
			this.EnableButton(this._buttons[i], false, UnManagedMessageBox.offsetDisable);
		}
		bool show = true;
		switch (this._type)
		{
		case UnManagedMessageBox.MessageType.OK:
			break;
		case UnManagedMessageBox.MessageType.CANCEL:
			break;
		case UnManagedMessageBox.MessageType.YESNO:
			this.EnableButton(this._btnYes, true, this._posYes);
			this.EnableButton(this._btnNo, true, this._posNo);
			break;
		case UnManagedMessageBox.MessageType.NONE:
			show = false;
			break;
		}
		this.EnableButton(this._btnClose, show);
		this.ShowWaitingIcon(!show);
	}

	/// <summary>
	/// The icon is shown or hidden by scale rather than activation. A box without an icon skips
	/// this.
	/// </summary>
	protected void ShowWaitingIcon(bool show)
	{
		if (null == this._iconWaiting)
		{
			return;
		}
		this._iconWaiting.transform.localScale = ((!show) ? Vector3.zero : Vector3.one);
	}

	/// <summary>
	/// Disabling before setting the wanted state forces the control to re-apply its state even when
	/// it is unchanged. A button the popup lacks is skipped.
	/// </summary>
	protected void EnableButton(UIButton btn, bool enable)
	{
		if (null == btn)
		{
			return;
		}
		btn.controlIsEnabled = false;
		btn.controlIsEnabled = enable;
		btn.Hide(!enable);
	}

	/// <summary>
	/// The position is applied even when the button is disabled, which is how parking works.
	/// </summary>
	protected void EnableButton(UIButton btn, bool enable, Vector3 position)
	{
		if (null == btn)
		{
			return;
		}
		this.EnableButton(btn, enable);
		btn.transform.localPosition = position;
	}

	/// <summary>
	/// The box is hidden only when GUIEventHandler.instance exists. The callback runs after hiding,
	/// so it can call Begin again and leave a new box showing. The cancel, yes and no handlers
	/// follow the same order.
	/// </summary>
	public void OnBtnOK()
	{
		if (GUIEventHandler.instance != null)
		{
			this.EndPopup();
		}
		if (this._funcOK != null)
		{
			this._funcOK();
		}
	}

	public void OnBtnCancel()
	{
		if (GUIEventHandler.instance != null)
		{
			this.EndPopup();
		}
		if (this._funcCancel != null)
		{
			this._funcCancel();
		}
	}

	public void OnBtnYes()
	{
		if (GUIEventHandler.instance != null)
		{
			this.EndPopup();
		}
		if (this._funcYes != null)
		{
			this._funcYes();
		}
	}

	public void OnBtnNo()
	{
		if (GUIEventHandler.instance != null)
		{
			this.EndPopup();
		}
		if (this._funcNo != null)
		{
			this._funcNo();
		}
	}

	/// <summary>
	/// Behaves exactly like pressing the close button.
	/// </summary>
	public void Close()
	{
		this.OnBtnClose();
	}

	public void OnBtnClose()
	{
		// NONE does nothing, so a waiting box cannot be dismissed this way.
		switch (this._type)
		{
		case UnManagedMessageBox.MessageType.OK:
			this.OnBtnOK();
			break;
		case UnManagedMessageBox.MessageType.CANCEL:
			this.OnBtnCancel();
			break;
		case UnManagedMessageBox.MessageType.YESNO:
			this.OnBtnNo();
			break;
		case UnManagedMessageBox.MessageType.NONE:
			break;
		}
	}
}
