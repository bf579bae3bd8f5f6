// The start: the data the editor's project held outside the scenes: resources and the event server's event.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class GameData
{
	/// <summary>The name of the StringTable's text asset: the folder of its binary tables under Strings/.</summary>
	public const string StringTableName = "StringTable";

	/// <summary>Serves Platform/buildinfo and the string table (from strings/*.txt) through Resources.</summary>
	public static void RegisterResources()
	{
		Engine.resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		TextAsset table = new TextAsset(BuildStringTable(Path.Combine(AppContext.BaseDirectory, "strings")));
		Engine.RegisterResource("Strings/" + StringTableName + "/" + StringTable.LangId.en_US, table);
	}

	/// <summary>
	/// The binary table StringTable reads (Int32 count, then Int32 id and a BinaryReader string each) from every
	/// *.txt in folder: one "StringIdName TAB text" a line, "\n" for a line break, '#' starting a comment line.
	/// A name StringId does not have, or an id given twice, is logged and left out.
	/// </summary>
	public static byte[] BuildStringTable(string folder)
	{
		Dictionary<StringTable.StringId, string> items = new Dictionary<StringTable.StringId, string>();
		string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.txt") : new string[0];
		Array.Sort(files, StringComparer.Ordinal);
		foreach (string file in files)
		{
			foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
			{
				if (0 == line.Trim().Length || line.StartsWith("#"))
					continue;
				int tab = line.IndexOf('\t');
				string name = tab < 0 ? line.Trim() : line.Substring(0, tab).Trim();
				string text = tab < 0 ? string.Empty : line.Substring(tab + 1).Replace("\\n", "\n");
				StringTable.StringId id;
				if (!Enum.IsDefined(typeof(StringTable.StringId), name) || !Enum.TryParse(name, out id))
				{
					Debug.LogError("strings: no StringId " + name + " (" + Path.GetFileName(file) + ")");
					continue;
				}
				if (items.ContainsKey(id))
				{
					Debug.LogError("strings: " + name + " given twice (" + Path.GetFileName(file) + ")");
					continue;
				}
				items.Add(id, text);
			}
		}

		using (MemoryStream output = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(output, Encoding.UTF8))
			{
				writer.Write(items.Count);
				foreach (KeyValuePair<StringTable.StringId, string> item in items)
				{
					writer.Write((int)item.Key);
					writer.Write(item.Value);
				}
			}
			return output.ToArray();
		}
	}

	/// <summary>The weekly event the event server stand-in runs.</summary>
	public static EventServer MakeEventServer()
	{
		EventServer server = new EventServer();
		server.eventCode = "WSTAMP_WEEKLY";
		server.eventTitle = "Weekly attendance";
		server.eventMessage = "Come to the gym every day this week:\na reward waits for each day.";
		server.startTime = DateTime.UtcNow.Date.AddDays(-1);
		server.endTime = server.startTime.AddDays(14);
		// Day 1 first: gold, cash, a coin boost, an xp boost, a shop item (the red pants), a skill for a day, gold.
		server.rewards = new string[] { "G500", "C5", "B3", "X3", "I" + GameScene.EventRewardItem, "S" + GameScene.EventRewardSkill, "G2000" };
		return server;
	}
}
