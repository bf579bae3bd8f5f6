/*
 * Next hands the name field's text to the game manager unchanged.
 */
using UnityEngine;

public class UIPanelPlayerName : UIPanel 
{
	public UITextField nameInput;
	
	public void OnNext()
	{
		GameManager.instance.RegisterPlayerName(nameInput.Text);
	}
}
