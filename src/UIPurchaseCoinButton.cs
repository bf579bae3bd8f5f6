/// <summary>
/// A button that always calls PopupBuyCoins on the GUI event handler.
/// </summary>
public class UIPurchaseCoinButton : UIButton
{
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		// These are set after base.Start, so they replace any values set in the inspector.
		scriptWithMethodToInvoke = GUIEventHandler.instance;
		methodToInvoke = "PopupBuyCoins";
	}
}
