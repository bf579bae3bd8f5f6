/*
 * One ranking row in a scroll list, with a button for sending friend power to that row's player.
 * SetListItem replaces the medal, sets the icon and texts, and stores the row's member number.
 * RefreshSendButton then shows the button only when SaveData allows sending to that member, and it
 * runs again whenever the row is enabled.
 */
using System;
using UnityEngine;

public class RankListItem : UIListItem
{
	public SpriteTextHelper    _rank;
	public SpriteTextHelper    _name;
	public SpriteTextHelper    _score;
	public Renderer   _icon;
	public bool		_isSmallMedal = false;
	public GameObject _BtnSend;
	
	protected RankingScore _scoreData;
	/// <summary>
	/// Local position where the medal is attached inside the row.
	/// </summary>
	protected readonly Vector3 _medalPoint = new Vector3(-70.31f, 5.935f, -20);
	protected GameObject _medal;

	protected long _curMemberNo;

	public void SetListItem(RankingScore score)
	{
		if(score == null)
			return;

		_scoreData = score;
		try{
			// The old medal is destroyed first so that a reused row never stacks medals.
			if(_medal != null) 
			{
				CommonAction.SafeDestroy(_medal);
				_medal = null;
			}
			_icon.material.mainTexture = _scoreData.thumbnail;
			_rank.setText( _scoreData.rank.ToString() );
			_name.setText( _scoreData.name );
			_score.setText( _scoreData.scoreText );
			_medal = CommonAction.CreateGameObjectAndAttachCustomPosition(Constants.instance.GetMedal(_scoreData.rank, _isSmallMedal), this.transform, _medalPoint);
			
			// A row without user data uses member number 0 for the send check.
			_curMemberNo = null == _scoreData._userData ? 0L : _scoreData._userData.MemberNo;
			RefreshSendButton();
			
		}
		catch (System.Exception) { }
	}

	public void OnEnable()
	{
		RefreshSendButton();
	}
	
	public void RefreshSendButton()
	{
		try{
			if (_BtnSend != null)
			{
				CommonAction.Show(_BtnSend.transform, SaveData.GetSendAvailable(_curMemberNo));
			}
		}
		catch(Exception e){ print(e.ToString());}
	}

	/// <summary>
	/// Sends from the player's profile to this row's user.
	/// </summary>
	public void SendFriendPower()
	{
		UILineMessage.Instance.Begin(new LineMessageSendFriendPower(HSPHelper.Instance.myProfile, this._scoreData._userData, LineMessage.eLineMessageType.SEND_FRIENDPOWER_MESSAGE), null);
	}
	
}
