// The start: the scenes the code loads by name, built in code (Engine.sceneBuilder).
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>The scene CheckARM loads once the licence check passes: the run begins here.</summary>
	public const string First = "Splash";
	public const string Login = "Login";
	public const string Game = "Game";

	public static void Build(string name)
	{
		switch (name)
		{
		case First:
			BootScenes.BuildSplash();
			break;
		case Login:
			BootScenes.BuildLogin();
			break;
		case Game:
			new GameScene().Build();
			break;
		default:
			throw new ArgumentException("no scene " + name);
		}
	}
}
