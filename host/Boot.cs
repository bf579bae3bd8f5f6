// The start: a fresh run of the game on the stand-ins, from the scene behind the licence check.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class Boot
{
	/// <summary>The weekly event server stand-in this run talks to.</summary>
	public static EventServer eventServer;

	static List<KeyValuePair<FieldInfo, object>> _statics;

	/// <summary>Resets the engine, points saves at dataPath, serves the resources and loads the first scene.</summary>
	public static void Start(string dataPath)
	{
		Directory.CreateDirectory(dataPath);
		FreshStatics();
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

	/// <summary>The static fields of the game's scripts as a new process has them: taken at the first start, once
	/// every static initializer has run, and put back at each later start in the same process (a test's restart).</summary>
	static void FreshStatics()
	{
		if (null != _statics)
		{
			foreach (KeyValuePair<FieldInfo, object> s in _statics)
				s.Key.SetValue(null, Copy(s.Value));
			return;
		}
		_statics = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in typeof(GameManager).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters)
				continue;
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					_statics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
		}
	}

	/// <summary>A collection is copied, so what a run adds to it does not reach the next run.</summary>
	static object Copy(object value)
	{
		if (value is Array)
			return ((Array)value).Clone();
		if (value is ICollection)
			return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	/// <summary>The run ends as the player closing the game: the behaviours get OnApplicationQuit.</summary>
	public static void Stop()
	{
		Application.Quit();
		if (null != eventServer)
			eventServer.Stop();
		eventServer = null;
	}
}
