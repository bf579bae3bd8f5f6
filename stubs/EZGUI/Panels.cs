// Stand-in for the EZGUI UI library: panels (UIPanelBase, UIPanel), the panel manager UIPanelManager
// and the input manager UIManager. A panel shows by being active: bringing it in activates its
// GameObject (so OnEnable runs), dismissing deactivates it (OnDisable). Transitions take no time here.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A panel: a GameObject with its UI controls, shown by bringing it in and hidden by dismissing it.
/// Start marks it started and runs Init.
/// </summary>
public class UIPanelBase : MonoBehaviour
{
	protected bool m_started;

	protected virtual void Start()
	{
		m_started = true;
		Init();
	}

	protected virtual void Init()
	{
	}

	/// <summary>Brings the panel in (activates it) or dismisses it (deactivates it), at once.</summary>
	public void StartTransition(UIPanelManager.SHOW_MODE mode)
	{
		switch (mode)
		{
			case UIPanelManager.SHOW_MODE.BringInForward:
			case UIPanelManager.SHOW_MODE.BringInBack:
				gameObject.SetActiveRecursively(true);
				break;
			case UIPanelManager.SHOW_MODE.DismissForward:
			case UIPanelManager.SHOW_MODE.DismissBack:
				gameObject.SetActiveRecursively(false);
				break;
		}
	}
}

public class UIPanel : UIPanelBase
{
}

/// <summary>
/// Keeps the panels under it (its child panels and those given to AddChild) and shows one at a time:
/// BringIn dismisses the current panel and brings in the new one, which becomes CurrentPanel.
/// </summary>
public class UIPanelManager : MonoBehaviour
{
	public enum SHOW_MODE
	{
		BringInForward,
		BringInBack,
		DismissForward,
		DismissBack
	}

	protected static UIPanelManager s_instance;

	protected List<UIPanelBase> panels = new List<UIPanelBase>();
	protected UIPanelBase curPanel;

	/// <summary>The last panel manager to wake.</summary>
	public static UIPanelManager instance
	{
		get { return s_instance; }
	}

	public UIPanelBase CurrentPanel
	{
		get { return curPanel; }
	}

	void Awake()
	{
		s_instance = this;
	}

	/// <summary>Brings in the panel whose GameObject has this name; an unknown name changes nothing.</summary>
	public void BringIn(string panelName)
	{
		UIPanelBase panel = FindPanel(panelName);
		if (null == panel)
		{
			Debug.LogWarning("UIPanelManager: no panel named " + panelName);
			return;
		}

		BringIn(panel);
	}

	/// <summary>Bringing in the panel already showing changes nothing.</summary>
	public void BringIn(UIPanelBase panel)
	{
		if (panel == curPanel)
			return;

		UIPanelBase prev = curPanel;
		curPanel = panel;

		if (null != prev)
			prev.StartTransition(SHOW_MODE.DismissForward);

		panel.StartTransition(SHOW_MODE.BringInForward);
	}

	/// <summary>Dismisses the current panel; no panel is current afterwards.</summary>
	public void Dismiss()
	{
		if (null == curPanel)
			return;

		UIPanelBase prev = curPanel;
		curPanel = null;
		prev.StartTransition(SHOW_MODE.DismissForward);
	}

	/// <summary>Puts the panel of go under the manager, so it can be brought in by name.</summary>
	public void AddChild(GameObject go)
	{
		go.transform.parent = transform;

		UIPanelBase panel = go.GetComponent<UIPanelBase>();
		if (null != panel && !panels.Contains(panel))
			panels.Add(panel);
	}

	/// <summary>Takes the panel of go off the manager (and from under it).</summary>
	public void RemoveChild(GameObject go)
	{
		UIPanelBase panel = go.GetComponent<UIPanelBase>();
		if (null != panel)
			panels.Remove(panel);

		go.transform.parent = null;
	}

	/// <summary>
	/// The panel named panelName; the manager's child panels, active or not, are looked up again when
	/// no kept panel has that name.
	/// </summary>
	protected UIPanelBase FindPanel(string panelName)
	{
		UIPanelBase panel = FindKeptPanel(panelName);
		if (null != panel)
			return panel;

		foreach (UIPanelBase child in GetComponentsInChildren<UIPanelBase>(true))
		{
			if (!panels.Contains(child))
				panels.Add(child);
		}

		return FindKeptPanel(panelName);
	}

	protected UIPanelBase FindKeptPanel(string panelName)
	{
		foreach (UIPanelBase panel in panels)
		{
			if (null != panel && panel.name == panelName)
				return panel;
		}

		return null;
	}
}

/// <summary>
/// The UI input manager: the kind of pointer in use (a desktop player uses the mouse) and whether
/// input is blocked.
/// </summary>
public class UIManager : MonoBehaviour
{
	public enum POINTER_TYPE
	{
		MOUSE,
		TOUCHPAD,
		CURSOR,
		AIRMOUSE
	}

	public POINTER_TYPE pointerType = POINTER_TYPE.MOUSE;
	public bool blockInput;

	protected static UIManager s_instance;

	/// <summary>The last UI manager to wake.</summary>
	public static UIManager instance
	{
		get { return s_instance; }
	}

	void Awake()
	{
		s_instance = this;
	}
}
