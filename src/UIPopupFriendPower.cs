/*
 * Popup that spends one friendship power on a status upgrade as soon as it is shown. OnEnable
 * retries every 0.01 s until the panel has started, then OnUsePower checks the status point cap,
 * calls UseFriendShipPower and shows the result. On success the new upgrades are pushed into the
 * 1P boxer of the quick-match or career screen.
 */
using System;
using UnityEngine;

public class UIPopupFriendPower : UIPanel 
{
	public SpriteText _descText;
	public SpriteTextHelper _popupTitle;

	public GameObject _useBtn;

	protected void OnEnable()
	{
		if (m_started)
		{
			OnUsePower();
		}
		else
			Invoke("OnEnable", 0.01f);
	}

	public void Close()
	{
		GUIEventHandler.instance.PopupFriendPower();
	}

	public void OnUsePower()
	{
		// The use button is hidden by zero scale each time the popup runs.
		_useBtn.transform.localScale = Vector3.zero;

		print ("current Total : " + GameManager.instance.player.upgrades.GetTotalPoint () + " / Limit Total : " + Constants.instance._statusTotalPointMax);
		// At the cap no power is spent; with a total of 100 and a maximum of 100 only the title
		// and the max-status message are set.
		if( GameManager.instance.player.upgrades.GetTotalPoint () >= Constants.instance._statusTotalPointMax )
		{
			_popupTitle.setText(StringTable.instance.GetItem(StringTable.StringId.UIText_FriendPower_Use_Title));
			_descText.Text = StringTable.instance.GetItem(StringTable.StringId.UIText_FriendPower_Max_Status);
			return;
		}

		string[] useResult = GameManager.instance.player.UseFriendShipPower();
		// The broadcast comes before the null check, so panels refresh even when no power was
		// spent.
		GUIEventHandler.instance.BroadcastMessageToCurrentPanel("OnPurchaseSuccess");

		// A null result is shown as not enough power, and the title is left unchanged.
		if( useResult == null )
		{
			_descText.Text = StringTable.instance.GetItem(StringTable.StringId.UIText_FriendPower_NotEnoughPower);
			return;
		}

		// The first two entries of the result fill the two placeholders of the use text.
		_descText.Text = String.Format( StringTable.instance.GetItem(StringTable.StringId.UIText_FriendPower_Use_Text), useResult[0], useResult[1] );
		_popupTitle.setText(StringTable.instance.GetItem(StringTable.StringId.UIText_FriendPower_Use_Title));
		
		SoundManager.instance.PlaySound(SoundManager.SoundType.FX1, (int) SoundManagerFX1.Sound.SFX_RIZIN_UNLOCK);

		// In any other mode no boxer stats are updated.
		switch ( GameManager.instance.curGameMode.modeID )
		{
		case GameModeID.QUICK_MATCH:
			GUIEventHandler.instance.matchExhibition.boxer1P._stats.SetUpgrades( GameManager.instance.player.upgrades );
			break;
		case GameModeID.CAREER:
			GUIEventHandler.instance.matchCareer.boxer1P._stats.SetUpgrades( GameManager.instance.player.upgrades );
			break;
		}
	}
}
