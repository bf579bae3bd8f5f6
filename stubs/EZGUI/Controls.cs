// Stand-in for the EZGUI UI library: the controls (AutoSpriteControlBase, UIButton, UIBtnChangePanel,
// UIListItem, UIStateToggleBtn, UITextField, UIProgressBar, UISlider), POINTER_INFO and the input and
// value-changed delegates. A touch reaches a control as OnInput(POINTER_INFO) events; the start feeds
// them through the host hooks Tap(), Press(), Release() and UITextField.Type(string).
using UnityEngine;

/// <summary>
/// One pointer event as a control receives it.
/// </summary>
public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		MOVE,
		MOVE_OFF,
		RELEASE_OFF,
		RELEASE_OUTSIDE,
		DRAG,
		DRAG_END,
		HOLD,
		PRESS_DOWN,
		PRESS_UP,
		PRESS_CANCEL
	}

	public INPUT_EVENT evt;
	/// <summary>How far the pointer moved since the last event.</summary>
	public Vector3 inputDelta;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void EZValueChangedDelegate(AutoSpriteControlBase obj);

/// <summary>
/// The control base: enabled state, label text, the method to invoke and the delegates, and the
/// input entry point OnInput.
/// </summary>
public class AutoSpriteControlBase : AutoSpriteBase
{
	public string text = "";
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public float delay;
	/// <summary>Invoke on every event while held down (ACTIVE) rather than at whenToInvoke.</summary>
	public bool repeat;
	public AudioSource soundOnOver;
	public AudioSource soundOnClick;
	/// <summary>Any payload the code attaches to the control.</summary>
	public object data;

	[SerializeField]
	protected bool m_controlIsEnabled = true;
	protected int m_stateIndex;
	protected EZInputDelegate inputDelegate;
	protected EZValueChangedDelegate changeDelegate;

	public virtual bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set { m_controlIsEnabled = value; }
	}

	public virtual string Text
	{
		get { return text; }
		set { text = value; }
	}

	/// <summary>Shows the look of the state with this index.</summary>
	public virtual void SetState(int index)
	{
		m_stateIndex = index;
	}

	public virtual void OnInput(POINTER_INFO ptr)
	{
		if (!m_controlIsEnabled)
			return;

		if (null != inputDelegate)
			inputDelegate(ref ptr);
	}

	/// <summary>
	/// Calls methodToInvoke on scriptWithMethodToInvoke after delay seconds (through the engine's
	/// Invoke, which finds non-public methods too), then the change delegate.
	/// </summary>
	protected void InvokeMethod()
	{
		if (null != scriptWithMethodToInvoke)
			scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);

		if (null != changeDelegate)
			changeDelegate(this);
	}

	/// <summary>
	/// An inactive control cannot be touched, and no control can while the UI manager blocks input.
	/// </summary>
	protected bool CanBeTouched()
	{
		return gameObject.activeInHierarchy && !UIManager.instance.blockInput;
	}

	/// <summary>
	/// Host hook: a player's tap on this control, a Press and at once its Release. What the tap does
	/// is the control's own OnInput (and its whenToInvoke); an invoked method runs through the
	/// engine's Invoke, so at the next frame.
	/// </summary>
	public void Tap()
	{
		if (Press())
			Release();
	}

	/// <summary>
	/// Host hook: a finger goes down on this control (PRESS) and stays until Release; false, and no
	/// event, when the control cannot be touched.
	/// </summary>
	public bool Press()
	{
		if (!CanBeTouched())
			return false;

		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
		OnInput(ptr);
		return true;
	}

	/// <summary>
	/// Host hook: the finger of a Press lifts over the control, as this library reports it: TAP and
	/// then RELEASE (the press-and-hold buttons of the game end a press on RELEASE, and tap handlers
	/// listen for TAP).
	/// </summary>
	public void Release()
	{
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		OnInput(ptr);
		ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
		OnInput(ptr);
	}
}

/// <summary>
/// A push button: its look follows the pointer (CONTROL_STATE), and at whenToInvoke it invokes
/// methodToInvoke on scriptWithMethodToInvoke and calls the change delegate.
/// </summary>
public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED,
		HIGHLIGHT
	}

	protected CONTROL_STATE m_ctrlState = CONTROL_STATE.NORMAL;

	/// <summary>A disabled button takes no input and shows DISABLED; enabling it shows NORMAL.</summary>
	public override bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set
		{
			m_controlIsEnabled = value;
			SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED);
		}
	}

	/// <summary>Only a change of state changes the look.</summary>
	public virtual void SetControlState(CONTROL_STATE s)
	{
		if (m_ctrlState == s)
			return;

		m_ctrlState = s;
		SetState((int)s);
	}

	public override void OnInput(POINTER_INFO ptr)
	{
		if (!m_controlIsEnabled)
			return;

		if (null != inputDelegate)
			inputDelegate(ref ptr);

		switch (ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS:
			case POINTER_INFO.INPUT_EVENT.DRAG:
				SetControlState(CONTROL_STATE.ACTIVE);
				break;
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.RELEASE:
				// A mouse still hovers over the button after the release; a finger has left it.
				if (UIManager.instance.pointerType != UIManager.POINTER_TYPE.TOUCHPAD)
					SetControlState(CONTROL_STATE.OVER);
				else
					SetControlState(CONTROL_STATE.NORMAL);
				break;
			case POINTER_INFO.INPUT_EVENT.MOVE:
				if (m_ctrlState != CONTROL_STATE.OVER)
				{
					SetControlState(CONTROL_STATE.OVER);
					if (null != soundOnOver)
						soundOnOver.PlayOneShot(soundOnOver.clip);
				}
				break;
			case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE:
				SetControlState(CONTROL_STATE.NORMAL);
				break;
		}

		if (repeat ? (m_ctrlState == CONTROL_STATE.ACTIVE) : (ptr.evt == whenToInvoke))
		{
			if (ptr.evt == whenToInvoke && null != soundOnClick)
				soundOnClick.PlayOneShot(soundOnClick.clip);

			InvokeMethod();
		}
	}
}

/// <summary>
/// A button that, at whenToInvoke, also brings in the panel named by panel through the panel manager.
/// </summary>
public class UIBtnChangePanel : UIButton
{
	public string panel = "";

	public override void OnInput(POINTER_INFO ptr)
	{
		base.OnInput(ptr);

		if (m_controlIsEnabled && ptr.evt == whenToInvoke)
			UIPanelManager.instance.BringIn(panel);
	}
}

/// <summary>
/// An item of a UIScrollList: a button that, when tapped, becomes its list's selected item.
/// </summary>
public class UIListItem : UIButton
{
	protected bool m_selected;
	/// <summary>The list that holds the item, or null.</summary>
	internal UIScrollList m_list;

	/// <summary>Whether the item shows its selected look.</summary>
	public bool selected
	{
		get { return m_selected; }
		set { m_selected = value; }
	}

	/// <summary>The texts inside the item.</summary>
	protected virtual SpriteText[] childTexts
	{
		get { return GetComponentsInChildren<SpriteText>(true); }
	}

	public override void OnInput(POINTER_INFO ptr)
	{
		base.OnInput(ptr);

		if (m_controlIsEnabled && ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && null != m_list)
			m_list.DidSelect(this);
	}
}

/// <summary>
/// A button with several states (states.Length, two by default): at whenToInvoke it steps to the next
/// state, then invokes its method and the change delegate.
/// </summary>
public class UIStateToggleBtn : AutoSpriteControlBase
{
	/// <summary>The names of the states; their number is what counts.</summary>
	public string[] states = new string[] { "On", "Off" };

	protected int curStateIndex;

	public int StateNum
	{
		get { return curStateIndex; }
	}

	public virtual void SetToggleState(int s)
	{
		curStateIndex = s % states.Length;
		SetState(curStateIndex);
	}

	protected void ToggleState()
	{
		SetToggleState(curStateIndex + 1);
	}

	public override void OnInput(POINTER_INFO ptr)
	{
		if (!m_controlIsEnabled)
			return;

		if (null != inputDelegate)
			inputDelegate(ref ptr);

		if (ptr.evt != whenToInvoke)
			return;

		ToggleState();

		if (null != soundOnClick)
			soundOnClick.PlayOneShot(soundOnClick.clip);

		InvokeMethod();
	}
}

/// <summary>
/// A text entry field. Each edit (a keystroke) passes the whole new text through SetInputText, which
/// keeps it and calls the change delegate when it changed.
/// </summary>
public class UITextField : AutoSpriteControlBase
{
	public virtual string SetInputText(string inputText, ref int insertPt)
	{
		string old = Text;
		Text = inputText;

		if (insertPt > Text.Length)
			insertPt = Text.Length;

		if (old != Text && null != changeDelegate)
			changeDelegate(this);

		return Text;
	}

	/// <summary>
	/// Host hook: the player clears the field and types text into it, one character at a time at the
	/// end of the text, each edit going through SetInputText. A disabled or untouchable field takes none.
	/// </summary>
	public void Type(string typed)
	{
		if (!CanBeTouched() || !m_controlIsEnabled)
			return;

		int insertPt = 0;
		SetInputText(string.Empty, ref insertPt);
		foreach (char c in typed)
		{
			string current = null == Text ? string.Empty : Text;
			insertPt = current.Length + 1;
			SetInputText(current + c, ref insertPt);
		}
	}
}

/// <summary>
/// A bar showing a fill Value from 0 to 1.
/// </summary>
public class UIProgressBar : AutoSpriteControlBase
{
	protected float m_value;

	public float Value
	{
		get { return m_value; }
		set { m_value = Mathf.Clamp01(value); }
	}
}

/// <summary>
/// A slider with a Value from 0 to 1 (a scroll list keeps its scroll position in one).
/// </summary>
public class UISlider : AutoSpriteControlBase
{
	protected float m_value;

	public float Value
	{
		get { return m_value; }
		set { m_value = Mathf.Clamp01(value); }
	}
}
