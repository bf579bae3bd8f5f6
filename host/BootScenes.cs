// The start: the boot scenes behind the licence check: the splash, then the login.
using UnityEngine;

public static class BootScenes
{
	/// <summary>Seconds the splash shows before the login scene loads.</summary>
	public const float SplashTime = 1f;

	/// <summary>The splash: shown a moment, then it loads the login scene.</summary>
	public static void BuildSplash()
	{
		CI_New splash = Make.Comp<CI_New>("Splash", null);
		splash._showTime = SplashTime;
		splash._sceneNameToLoad = Scenes.Login;
	}

	/// <summary>
	/// The login: Certificate logs in to the platform and loads the game scene; a failure shows its
	/// popup, whose button quits.
	/// </summary>
	public static void BuildLogin()
	{
		Make.Comp<StringTable>("StringTable", null)._stringTableText = GameScene.CoreStringAsset();
		GameObject gui = Make.Obj("GUI Camera", null);
		gui.AddComponent<Camera>();
		gui.AddComponent<UIManager>();
		UIMessageBox popup = GameScene.CoreMessageBox(gui.transform, "Popup_Login", "");
		GameScene.CoreFill(popup.gameObject);

		Certificate certificate = Make.Comp<Certificate>("Certificate", null);
		certificate.next_scene = Scenes.Game;
		certificate.popupDialog = popup;
	}
}
