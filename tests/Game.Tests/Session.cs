using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the start for a test: the same scenes, driven by the same typed commands, on a data folder
/// of its own (a new one, or that of an earlier run, as a restart).
/// </summary>
public class Session : IDisposable
{
	public readonly string dataPath;
	public readonly StringWriter output = new StringWriter();

	public Session() : this(Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")))
	{
	}

	public Session(string dataPath)
	{
		this.dataPath = dataPath;
		Boot.Start(dataPath);
	}

	/// <summary>Runs the command lines; returns what the last one printed.</summary>
	public string Do(params string[] lines)
	{
		StringWriter last = new StringWriter();
		foreach (string line in lines)
		{
			last = new StringWriter();
			Commands.Do(line, last);
			output.Write(last.ToString());
		}
		return last.ToString();
	}

	/// <summary>What the screen shows now.</summary>
	public string Show()
	{
		return Commands.Show();
	}

	/// <summary>Ends this run and starts another on the same data, as a player restarting the game.</summary>
	public Session Restart()
	{
		Dispose();
		return new Session(dataPath);
	}

	public void Dispose()
	{
		Boot.Stop();
	}
}
