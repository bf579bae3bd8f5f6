using UnityEngine;

/// <summary>
/// The LINE message popup. A LineMessage drives it: its states (MessageState) lay out the buttons, title and
/// text, and the buttons and the delayed progress calls (OnProgressStart/Success/Failed) come back here by
/// name and are handed on to the message. The end handler given to Begin runs once, when the popup is done or
/// closed.
/// </summary>
public class UILineMessage : UIPanel
{
	public delegate void EndHandler();

	public UIButton _btnOK;
	public UIButton _btnClose;
	public SpriteText _descText;
	public SpriteTextHelper _popupTitle;
	/// <summary>
	/// Shows the face of the friend the message goes to or comes from.
	/// </summary>
	public Renderer _statusIcon;
	public UIProgressBar _progress;

	protected LineMessage _message;
	protected EndHandler _onEnd;

	protected static UILineMessage _instance = null;
	public static UILineMessage Instance { get { return _instance; } }

	void Awake()
	{
		_instance = this;
	}

	public void Begin(LineMessage message, EndHandler onEnd)
	{
		_message = message;
		_onEnd = onEnd;
		GUIEventHandler.instance.BeginPopup(this);
		_message.Begin();
	}

	public void setSendTarget(PHUserData target)
	{
		_statusIcon.material.mainTexture = target.thumbnail;
	}

	void OnProgressStart()
	{
		_progress.Value = 0f;
	}

	void OnProgressSuccess()
	{
		_progress.Value = 1f;
		_message.OnProgressSuccess();
	}

	void OnProgressFailed()
	{
		_progress.Value = 1f;
		_message.OnProgressFailed();
	}

	void OnOK()
	{
		_message.OnOK();
	}

	void OnDone()
	{
		_message.OnDone();
		End();
	}

	void Close()
	{
		_message.OnClose();
		End();
	}

	protected void End()
	{
		EndHandler onEnd = _onEnd;
		_onEnd = null;
		if (null != onEnd)
			onEnd();
	}
}
