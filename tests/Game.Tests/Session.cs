using System;
using System.IO;
using UnityEngine;
using Xunit;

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

	/// <summary>Runs game time, a quarter second at a time, until done holds, for at most seconds; fails
	/// showing the screen otherwise.</summary>
	public void Until(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 0.25f)
			Do("wait 0.25");
		Assert.True(done(), Show());
	}

	/// <summary>Until the screen shows that text.</summary>
	public void Until(string shown, float seconds = 10)
	{
		Until(() => Show().Contains(shown), seconds);
	}

	/// <summary>A menu button, past its first-time notes, to the panel it opens.</summary>
	public void Enter(string button, string panel)
	{
		Do("tap " + button);
		Until(() =>
		{
			if (Show().Contains("[Popup_MessageBox]"))
				Do("tap Btn_OK");
			return Show().Contains(panel) && !Show().Contains("[Popup_MessageBox]");
		}, 10);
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
