/*
 * Holds the scene references for the weekly attendance popup and sends its three buttons to
 * handlers that pass the work to WeekEventManager and WeekEventService. Awake publishes the
 * component as the static instance and wires each button by method name, so the handler names must
 * match those strings exactly.
 */
using UnityEngine;

public class AttendanceUIGroup : MonoBehaviour
{
    public static AttendanceUIGroup instance;
    public UIPanel _panel;
    public UIButton _attendButton;
    public UIButton _attendCloseButton;
    public UIButton _attendOKButton;
    public GameObject _WeeklyEventWindow;
    public UIDailyItemInfoButton[] _itemButtons;
    public Transform[] _gui_DayReward_Position = new Transform[7];
    public SpriteText[] _gui_DayRewardText = new SpriteText[7];
    public GameObject[] _gui_TodayCheck = new GameObject[7];
    public GameObject[] _gui_Complete = new GameObject[14];
    public SpriteTextHelper[] _gui_MsgText = new SpriteTextHelper[2];
    public GameObject _gui_NextTimeObject;
    public GameObject _GoldIconPrefab;
    public GameObject _CashIconPrefab;
    public GameObject _GoldBoostIconPrefab;
    public GameObject _XpBoostIconPrefab;

    public AttendanceUIGroup()
    {
    }

    private void Awake()
    {
        AttendanceUIGroup.instance = this;
        this._attendButton.scriptWithMethodToInvoke = this;
        this._attendButton.methodToInvoke = "AttendButton_OnTab";
        this._attendCloseButton.scriptWithMethodToInvoke = this;
        this._attendCloseButton.methodToInvoke = "AttendCloseBtn_OnTab";
        this._attendOKButton.scriptWithMethodToInvoke = this;
        this._attendOKButton.methodToInvoke = "AttendButton_OKTab";
    }

    private void AttendButton_OnTab()
    {
        WeekEventManager.instance.AttendButton_OnTab();
    }

    /// <summary>
    /// Closing dismisses the popup through GUIEventHandler and also clears the week-event state,
    /// whereas the OK path moves it forward.
    /// </summary>
    private void AttendCloseBtn_OnTab()
    {
        GUIEventHandler.instance.EndPopup();
        WeekEventManager.instance.weekEventState = WeekEventManager.WeekEventState.NONE;
    }

    /// <summary>
    /// The OK button is deactivated so it cannot be pressed again. The state is switched to
    /// attendance before WeekEventService.Init is called.
    /// </summary>
    private void AttendButton_OKTab()
    {
        this._attendOKButton.gameObject.SetActiveRecursively(false);
        WeekEventManager.instance.weekEventState = WeekEventManager.WeekEventState.EVENT_ATTENDANCE;
        WeekEventService.instance.Init();
    }
}
