using UnityEngine;

/// <summary>
/// The menus, outside a match. The machine starts here and every match ends here.
/// </summary>
public class MenuState : GameState
{
	public MenuState(int ID)
		: base(ID)
	{
	}

	/// <summary>
	/// Back in the menus goes through the exit prompt, which quits from the main menu and returns
	/// to it from elsewhere.
	/// </summary>
	public override void OnBackButton()
	{
		GUIEventHandler.instance.PopupExit();
	}
}
