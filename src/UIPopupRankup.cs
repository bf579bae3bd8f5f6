/*
 * Popup that shows the player's ranking entry and the friend just overtaken. Begin fills both
 * rows, opens the popup and hides the close button; OnAnimationEnd refills the rows and reveals
 * the button once; Close sends a rank-up line message between the two users.
 */
using UnityEngine;

public class UIPopupRankup : UIPanel 
{
	public RankListItem _lowerRank;
	public RankListItem _upperRank;

	public UIButton _btnClose;

	private RankingScore me;
	private RankingScore friend;
	protected bool _dirty;

	public void Begin(RankingScore myScore, RankingScore friendScore)
	{
		me = myScore;
		friend = friendScore;
		_lowerRank.SetListItem( me );
		_upperRank.SetListItem( friend );

		GUIEventHandler.instance.BeginPopup(this);
		// The close button stays hidden until the first animation end.
		_btnClose.transform.localScale = Vector3.zero;
		_dirty = false;
	}

	private void OnAnimationEnd()
	{
		// After the first call _dirty is true, so later animation-end events do nothing until
		// Begin resets it.
		if ( _dirty )
			return;

		_lowerRank.SetListItem( me );
		_upperRank.SetListItem( friend );
		_btnClose.transform.localScale = Vector3.one;

		_dirty = true;
	}
	
	private void Close()
	{
		UILineMessage.Instance.Begin( new LineMessageSendAppLink( me._userData, friend._userData, LineMessage.eLineMessageType.SEND_RANKUP_MESSAGE ), null );
	}
}
