// The start: the data the editor's project held outside the scenes: resources and the event server's event.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class GameData
{
	/// <summary>Serves Platform/buildinfo and the string table (from strings/*.txt) through Resources.</summary>
	public static void RegisterResources()
	{
		Engine.resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
	}

	/// <summary>The weekly event the event server stand-in runs.</summary>
	public static EventServer MakeEventServer()
	{
		return new EventServer();
	}
}
