/*
 * Base for the popup display states. Each subclass fixes stateId in its constructor and overrides
 * OnEnterState to choose which of the OK button, close button, status icon and progress bar are
 * shown, and which controller methods the buttons call.
 */
using UnityEngine;

//프로그래스바 있고없을 때의 차이가 있어서 추가한다.
public class MessageState
{
    public enum eLineMessage
    {
        NORMAL, OK, OKCANCEL, PROGRESS
    }

    protected eLineMessage stateId;
    
    protected UILineMessage _uiController;

    protected Vector3 normalDescPos     = new Vector3(-12.0f, 0.0f, 80.0f);
    protected Vector3 bottomDescPos     = new Vector3(-12.0f, -55.0f, 80.0f);
    
    protected MessageState(UILineMessage controller)
    {
        _uiController = controller;
    }
    
    /// <summary>
    /// If a subclass never sets stateId, it reads as NORMAL, the enum's default.
    /// </summary>
    public virtual eLineMessage StateID { get { return stateId; } }

    public virtual void OnEnterState() {}
	public virtual void SetText(string title, string body)
	{		
		_uiController._popupTitle.setText(title);
		_uiController._descText.Text = body;
	}
    
    /// <summary>
    /// This overload resolves both ids through StringTable, while the string overload sets the
    /// texts as given.
    /// </summary>
    public virtual void SetText(StringTable.StringId title, StringTable.StringId body)
    {
        _uiController._popupTitle.setText(StringTable.instance.GetItem(title));
        _uiController._descText.Text = StringTable.instance.GetItem(body);
    }

    public virtual void showHideUI(bool ok_btn, bool close_btn, bool status_icon, bool progress)
    {
        CommonAction.Show(_uiController._btnOK.transform, ok_btn);
        CommonAction.Show(_uiController._btnClose.transform, close_btn);
        CommonAction.Show(_uiController._statusIcon.transform, status_icon);
        CommonAction.Show(_uiController._progress.transform, progress);
    }
}
