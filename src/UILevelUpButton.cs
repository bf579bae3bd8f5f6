/*
 * Disables the level-up button once the saved level reaches Constants' max level. The check
 * repeats on enable after start and after a level-up purchase message.
 */
using UnityEngine;

public class UILevelUpButton : UIButton 
{	
	protected override void OnEnable ()
	{
		base.OnEnable();
		if( m_started )
			UpdateButtonState();
	}
	
	void UpdateButtonState()
	{
		if( null == Constants.instance ) return;
		
		int curLevel =  SaveData.GetLevel();
		int maxLevel = Constants.instance.maxLevel;
		
		if(  curLevel >= maxLevel ) 
		   controlIsEnabled = false;
		else 
			controlIsEnabled = true;
	}
	
	void OnPurchaseLevelUpSuccess()
	{
		UpdateButtonState();
	}
}
