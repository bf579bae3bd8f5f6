/*
 * Shows exactly one of four popup states (loading, message, list, login) by toggling the matching
 * object on and the other three off. setPopupStatus builds the lookup array on its first call.
 * setPopupStatusMessage writes text into the message label when one is assigned. The class is
 * Serializable, so a panel can hold it as an inspector field.
 */
using UnityEngine;
using System;

[Serializable]
public class PopupStatus
{
	/// <summary>
	/// The values double as indexes into _popupStatus, and COUNT_OF_STATUS is the array size.
	/// </summary>
	public enum ePopupStatus
	{
		SHOW_LOADING = 0,
		SHOW_MESSAGE,
		SHOW_LIST,
		SHOW_LOGIN,
		COUNT_OF_STATUS
	}
	
	public GameObject _loadingStatus;		
	public GameObject _messageStatus;		
	public GameObject _showListStatus;		
	public GameObject _needLoginStatus;		
	/// <summary>
	/// Built once on the first setPopupStatus call, so later changes to the four public fields are
	/// not picked up.
	/// </summary>
	protected GameObject[] _popupStatus;
	public SpriteText _statusMessage;
	
	virtual public void Load()
	{
	}
	
	public String indicator = "------ status ------";
	
	public String indicator2 = "--------------------";
	
	public void setPopupStatus(ePopupStatus status)
	{
		System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace(true);
		string stackT = t.ToString();
		if(_popupStatus == null)// initialize!
		{
			// The slot order must match the enum values, because the loop below compares each
			// index with the requested status.
			_popupStatus = new GameObject[(int)ePopupStatus.COUNT_OF_STATUS];
			_popupStatus[0] = _loadingStatus;
			_popupStatus[1] = _messageStatus;
			_popupStatus[2] = _showListStatus;
			_popupStatus[3] = _needLoginStatus;
		}
		for(int i =0 ; i< (int)ePopupStatus.COUNT_OF_STATUS; ++i)
		{
			if(status == (ePopupStatus)i){
				CommonAction.Show(_popupStatus[i].transform, true);
			}
			else{
				CommonAction.Show(_popupStatus[i].transform, false);
			}
		}
	}
	
	public void setPopupStatusMessage(string msg)
	{
		if(_statusMessage != null)
		{
			_statusMessage.Text = msg;
		}
	}
}
