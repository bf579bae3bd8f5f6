/*
 * Popup that hosts tab buttons and their panels. Init, run on each enable once the panel has
 * started, gives every button its index, resets _tabIndex to -1 and clicks tab 0. setTab shows and
 * activates the chosen panel and calls its OnEnablePanel, and disables all others; OnTabClick
 * skips setTab for a negative or current index but always refreshes every button's highlight,
 * while ForceTabClick always calls setTab.
 */
using UnityEngine;
using System;

public class UIPopupTabMenu : UIPanel 
{
	[Serializable]
	public class TabMenu
	{
		public string name;
		public UITabButton _tabButton;
		public UITabPanel _tabPanel;

		public TabMenu( string _name, GameObject btn, GameObject panel )
		{
			name = _name;
			_tabButton = btn.GetComponent<UITabButton>();
			_tabPanel = panel.GetComponent<UITabPanel>();
		}
	}
	
	protected int _tabIndex;
	public TabMenu[] _tabPages;
	public Transform _tabBtnRoot;
	public Transform _tabPanelRoot;
	
	public int TabIndex { get	{ return _tabIndex; } }
	
	public TabMenu curTab 
	{ 
		get
		{
			try
			{
				// An index outside the array, such as -1, returns null through the caught
				// exception.
				return _tabPages[ _tabIndex ];
			}catch(Exception)
			{
				return null;
			}
		} 
	}
	
	protected virtual void OnEnable()
	{
		if (m_started)
			Init();
		else
			Invoke("OnEnable", 0.01f );
	}
    
    protected virtual void OnDisable()
    {
        curTab._tabPanel.OnDisablePanel();
    }

    protected virtual void setTab(int index)
	{
		_tabIndex = index;
		
		for(int i=0; i<_tabPages.Length; i++)
		{
			if(i==_tabIndex)
			{
				_tabPages[i]._tabPanel.transform.localScale = Vector3.one;
				_tabPages[i]._tabPanel.gameObject. SetActiveRecursively( true );
				// The panel is scaled up and activated before OnEnablePanel is called.
				_tabPages[i]._tabPanel.OnEnablePanel();
			}
			else
			{
				// Every other panel gets OnDisablePanel on each tab change, even when it was
				// already hidden.
				_tabPages[i]._tabPanel.OnDisablePanel();
				_tabPages[i]._tabPanel.transform.localScale = Vector3.zero;
				_tabPages[i]._tabPanel.gameObject. SetActiveRecursively( false );
			}
		}
	}
	
	protected virtual void OnTabClick(int index)
	{
		if( index > -1 )
			if( index != _tabIndex )
				setTab(index);
		
		foreach(TabMenu pages in _tabPages)
			pages._tabButton.SetClickStatus(index);
	}

	public virtual void ForceTabClick(int index)
	{
		setTab (index);

		foreach(TabMenu pages in _tabPages)
			pages._tabButton.SetClickStatus(index);
	}
	
	protected virtual void Init()
	{
		for(int i=0; i<_tabPages.Length; i++)
			_tabPages[i]._tabButton.setTabData(i, this);
		
		// Setting -1 makes OnTabClick(0) see a new index, so tab 0 is reloaded each time the popup
		// opens.
		_tabIndex = -1;
		OnTabClick(0);
	}
	
	
	protected virtual void Close()
	{
		GUIEventHandler.instance.EndPopup();
	}
}
