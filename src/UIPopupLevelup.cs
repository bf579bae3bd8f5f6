/*
 * Level-up purchase popup that shows the next level's cost, the level, and an experience bar that
 * animates after a purchase. Init sets the dirty flag for a first refresh in Update, and OnEnable
 * records the level at opening and resets the buttons. Training checks service availability and,
 * if available, asks yes or no; both answers call PopupLevelUp, and Yes also sets a reserve flag.
 * The next OnEnable sees that flag and asks GameManager to run the purchase.
 * OnPurchaseLevelUpSuccess starts the bar animation, which Update counts down until OnAnimEnd.
 * OnClosed refreshes bars and texts on the current panel and broadcasts OnLevelChanged when the
 * level has changed.
 */
using UnityEngine;

public class UIPopupLevelup : UIPanel
{
	protected UIExpBarUpdater _exp;
	protected UITextUpdater _level;

	protected bool _playing = false;
	protected float _timeAnim = 0f;
	/// <summary>
	/// Holds -1 until OnEnable first records the level.
	/// </summary>
	protected int _prevLV = -1;

	protected bool dirty = false;
	//==========================================================
	// Use this for initialization
	//==========================================================
	override protected void Init()
	{
		base.Init();

		_exp = GetComponentInChildren(typeof(UIExpBarUpdater)) as UIExpBarUpdater;
		_level = GetComponentInChildren(typeof(UITextUpdater)) as UITextUpdater;

		dirty = true;
	}

	void Update()
	{
		if(dirty)
		{
			RefreshFeeText();
			RefreshLevel();
			dirty = false;
		}

		if(false == _playing)
		{
			return;
		}

		// The remaining time is clamped at zero, and on the frame it reaches zero the animation is
		// treated as finished.
		_timeAnim = Mathf.Max(0, _timeAnim - Time.deltaTime);
		if(0f < _timeAnim)
		{
			return;
		}

		OnAnimEnd();
	}

	void	OnEnable()
	{
		_prevLV	= SaveData.GetLevel();

		RefreshFeeText();

		// Only the training button shows when the popup opens; OK and Cancel are hidden by zero
		// scale.
		_btnTraining.transform.localScale = Vector3.one;
		_btnOK.transform.localScale = Vector3.zero;
		_btnCancel.transform.localScale = Vector3.zero;

		if (SaveData.IsReserveLevelUp() == true)
		{
			// The purchase is deferred 0.1 seconds through Invoke, and the reserve flag is cleared
			// straight after scheduling, so each reservation triggers one purchase.
			GameManager.instance.Invoke("PurchaseLevelUp", 0.1f);
			SaveData.ReserveLevelUp(false);
		}
	}

	void	OnDisable()
	{
		OnClosed();
	}

	//==========================================================
	// Interface for UI
	//==========================================================

	public GameObject _btnTraining = null;
	public GameObject _btnOK = null;
	public GameObject _btnCancel = null;

	public void	Training()
	{
		// Any running bar animation is finished before the confirmation starts.
		OnAnimEnd();


		HSPHelper.Instance.CheckServiceProperties(
			delegate (HSPServiceProperties.HSPLaunchingState? service_state)
			{
				// The confirmation only appears when the service reports Available; a missing or
				// other state sends the player to the main menu.
				if (service_state.HasValue && service_state.Value == HSPServiceProperties.HSPLaunchingState.Available)
				{
					string message = StringTable.instance.GetItem(StringTable.StringId.UIText_LevelUp_Check_Message);
					int		curLevel	= SaveData.GetLevel();
					int		nextCost	= Constants.instance.GetLevelUpCost(curLevel);
					message = string.Format(message, curLevel, nextCost);

					UIMessageBox.instance.Begin(OnBuy, OnCancel, string.Empty, message, UIMessageBox.MessageType.YESNO);
				}

				else
				{
					UIMessageBox.instance.Begin(GUIEventHandler.instance.GotoMainMenu, GUIEventHandler.instance.GotoMainMenu, string.Empty, StringTable.instance.GetItem(StringTable.StringId.EventService_Common_Failed_Connect_Message), UIMessageBox.MessageType.OK);
				}
			}
		);
	}

	private	void	OnBuy()
	{
		SaveData.ReserveLevelUp(true);
		GUIEventHandler.instance.PopupLevelUp();
	}

	private void	OnCancel()
	{
		GUIEventHandler.instance.PopupLevelUp();
	}

	public void	Close()
	{
		GUIEventHandler.instance.EndPopup();
		OnClosed();
	}

	//==========================================================
	// Interface for EventHandler
	//==========================================================
	public void	OnPurchaseLevelUpSuccess()
	{
		RefreshFeeText();

		if(null != _exp)
		{
			_timeAnim = _exp.LevelUp();
			// A returned duration of zero or less means there is nothing to animate, so OnAnimEnd
			// runs at once below.
			_playing = (0f < _timeAnim) ? true : false;
		}

		if(false == _playing)
		{
			OnAnimEnd();
		}
	}

	private void	RefreshLevel()
	{
		if(null == _level)
		{
			return;
		}

		_level.Refresh();
	}

	public SpriteTextHelper	_fee = null;
	private	void	RefreshFeeText()
	{
		if( null == _fee )
		{
			return;
		}

		int curLevel	= SaveData.GetLevel();
		int nextCost	= Constants.instance.GetLevelUpCost(curLevel);

		_fee.Refresh(new object[]{nextCost});
	}

	private	void	OnAnimEnd()
	{
		RefreshLevel();

		// The bar is reset only while the saved level is at or below maxLevel.
		if(null != _exp && SaveData.GetLevel() <= Constants.instance.maxLevel)
		{
			_exp.Reset();
		}

		_playing = false;
	}

	//==========================================================
	// Protected methods
	//==========================================================
	protected void	OnClosed()
	{
		UIPanelBase	curPanel	= UIPanelManager.instance.CurrentPanel;
		if(null != curPanel)
		{
			UIExpBarUpdater[]	exps	= curPanel.GetComponentsInChildren<UIExpBarUpdater>();
			foreach(UIExpBarUpdater exp in exps)
			{
				exp.RefreshImmediately();
			}

			UITextUpdater[]	texts	= curPanel.GetComponentsInChildren<UITextUpdater>();
			foreach(UITextUpdater text in texts)
			{
				text.Refresh();
			}
		}

		// OnLevelChanged is broadcast only when the saved level differs from the one recorded when
		// the popup was enabled.
		if(_prevLV != SaveData.GetLevel())
		{
			GUIEventHandler.instance.BroadcastMessageToCurrentPanel("OnLevelChanged");
		}
	}
}
