using UnityEngine;

/// <summary>
/// ui reward boost icon.
/// </summary>
public class UIRewardBoostIcon : PackedSprite
{
    #region public variables
	/// <summary>
	/// Used to baost tpye.
	/// </summary>
    public eBoosterType _BoostType = eBoosterType.INVALID;
	
	/// <summary>
	/// Gets the type of the boost.
	/// </summary>
	/// <value><c>eBoosterType</c>.</value>
	public eBoosterType boostType
	{
		get
		{
			return _BoostType;
		}	
	}
    #endregion

    #region protected functions
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	protected override void OnEnable ()
	{
		base.OnEnable ();
		
		if( null != GameManager.instance )
		{
			// Hidden unless the current game mode is boosted for this type.
			bool boosted = GameManager.instance.curGameMode.IsBoosted(boostType);
            
            this.Hide(!boosted);
		}
	}
    #endregion
}
