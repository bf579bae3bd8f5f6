// The start: a fresh run of the game on the stand-ins, from the scene behind the licence check.
using System.IO;
using UnityEngine;

public static class Boot
{
	/// <summary>The weekly event server stand-in this run talks to.</summary>
	public static EventServer eventServer;

	/// <summary>Resets the engine, points saves at dataPath, serves the resources and loads the first scene.</summary>
	public static void Start(string dataPath)
	{
		Directory.CreateDirectory(dataPath);
		Engine.Reset();
		Engine.dataPath = Path.GetFullPath(dataPath);
		HSPStandIn.dataFolder = Engine.dataPath;
		HSPStandIn.Reset();
		eventServer = GameData.MakeEventServer();
		eventServer.Start(0, Engine.dataPath);
		HSPStandIn.eventServerAddress = eventServer.baseAddress;
		GameData.RegisterResources();
		Engine.sceneBuilder = Scenes.Build;
		Application.LoadLevel(Scenes.First);
		// The boot chain (splash, login) runs until the game scene is up, which then settles.
		while ((null == GameManager.instance || !GameManager.instance.started) && !Engine.quitRequested && Time.realtimeSinceStartup < 30f)
			Engine.Frame();
		Engine.Run(Commands.settle);
	}

	public static void Stop()
	{
		if (null != eventServer)
			eventServer.Stop();
		eventServer = null;
	}
}
