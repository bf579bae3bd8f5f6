using UnityEngine;

public class UIStatusButton : UIButton
{
	public StatUpgradeInfo.Type _UpgradeType;
	protected Vector3 orgScale;

    public StatUpgradeInfo.Type upgradeType
	{
		get
		{
			return _UpgradeType;
		}
	}

	protected override void OnEnable ()
	{		
		base.OnEnable();
		
		// Before Start the refresh is retried shortly after through Invoke, since state is not
		// ready yet.
		if( m_started )
			   UpdateScale();
		else
		    Invoke("OnEnable", 0.01f);
		      
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

	protected override void Awake ()
	{
        base.Awake();
		
		// Saved in Awake because UpdateScale sets scale to zero to hide the button and needs the
		// original to restore.
		orgScale = transform.localScale;
	}
	
	void UpdateScale()
	{
		Vector3 scale = orgScale;
		
		int leftPoints = GameEventHandler.GetLeftStatusPoint();		
		// Hidden by zero scale when no points remain, the status limit is hit, or a stat type
		// below TOTAL_COUNT reached its maximum.
		if( 0 == leftPoints || GameManager.instance.isStatusLimit)
		{
			scale = Vector3.zero;
		}
		else
		{
			if( upgradeType < StatUpgradeInfo.Type.TOTAL_COUNT )
			{
				int value = GameManager.instance.player.upgrades.GetValue(upgradeType);
				if( value >= Constants.instance._statusPointMax )
				{
					scale = Vector3.zero;
				}
			}
		}

		transform.localScale = scale;		
	}
	
	public void Upgrade()
	{
		// Types from TOTAL_COUNT upward are never upgraded here.
		if( upgradeType >=  StatUpgradeInfo.Type.TOTAL_COUNT )
			return;
		
		GameManager.instance.UpgradeLevelStatus(upgradeType, 1);
	}

	void OnPurchaseLevelUpSuccess()
	{
		UpdateScale();
	}
	
	void OnStatusUpgrade()
	{
		UpdateScale();
	}
}
