// The start: the typed commands, one a line, that play the game as a player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Commands
{
	/// <summary>Game time run after each command, so what it started shows.</summary>
	public static float settle = 0.5f;

	/// <summary>Reads and runs commands until quit, the end of input, or the game quits (Boot.Stop then ends the game
	/// as the app ends).</summary>
	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		while (!Engine.quitRequested && null != (line = input.ReadLine()))
		{
			if (!Do(line, output))
				break;
		}
	}

	/// <summary>Runs one command line; false once it asks to quit.</summary>
	public static bool Do(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (0 == words.Length || words[0].StartsWith("#"))
			return true;
		string arg = 1 < words.Length ? words[1] : "";
		switch (words[0])
		{
		case "tap":
			AutoSpriteControlBase control = Find<AutoSpriteControlBase>(arg);
			if (null == control)
				output.WriteLine("no control " + arg);
			else
				control.Tap();
			break;
		case "type":
			UITextField field = Find<UITextField>(arg);
			if (null == field)
				output.WriteLine("no text field " + arg);
			else
				field.Type(2 < words.Length ? words[2] : "");
			break;
		case "button":
			Input.PressButton(arg, 2 < words.Length ? float.Parse(words[2]) : 1f, 0f);
			break;
		case "hold":
			float seconds = 2 < words.Length ? float.Parse(words[2]) : 0f;
			AutoSpriteControlBase held = Find<AutoSpriteControlBase>(arg);
			if (null == held)
				Input.PressButton(arg, 1f, seconds);
			else if (!held.Press())
				break;
			Engine.Run(seconds);
			if (null != held)
				held.Release();
			break;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
			break;
		case "click":
			Input.Click(new Vector3(Screen.width / 2, Screen.height / 2, 0));
			break;
		case "wait":
			Engine.Run(float.Parse(arg));
			return !Engine.quitRequested;
		case "show":
			output.Write(Show());
			return true;
		case "quit":
			return false;
		default:
			output.WriteLine("unknown command " + words[0]);
			return true;
		}
		Engine.Run(settle);
		return !Engine.quitRequested;
	}

	/// <summary>The active control of that name, or of that name + "(Clone)" as made from a prefab (the last made,
	/// when several are), that is not Hidden as show leaves it out.</summary>
	static T Find<T>(string name) where T : Component
	{
		T found = null;
		foreach (GameObject go in Engine.AllObjects())
		{
			if ((go.name != name && go.name != name + "(Clone)") || !go.activeInHierarchy || Hidden(go.transform))
				continue;
			T c = go.GetComponent<T>();
			if (null != c)
				found = c;
		}
		return found;
	}

	/// <summary>The active panels and the texts each shows: the stand-in for what the screen draws.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in Engine.AllObjects())
		{
			if (!go.activeInHierarchy || null == go.GetComponent<UIPanelBase>())
				continue;
			Transform parent = go.transform.parent;
			if (null != parent && null != parent.GetComponentInParent<UIPanelBase>())
				continue;
			sb.Append("[").Append(go.name).Append("]\n");
			foreach (Component c in go.GetComponentsInChildren<Component>())
			{
				string text = TextOf(c);
				if (!string.IsNullOrEmpty(text) && !Hidden(c))
					sb.Append("  ").Append(c.name).Append(": ").Append(text.Replace("\n", " / ")).Append(Badge(c)).Append("\n");
			}
		}
		foreach (GameObject go in Engine.AllObjects())
		{
			Multiparts look = go.GetComponent<Multiparts>();
			if (go.activeInHierarchy && null != look && null != go.GetComponent<Athlete>())
				sb.Append("(boxer ").Append(go.name).Append(": ").Append(look.ToString()).Append(")\n");
		}
		return sb.ToString();
	}

	/// <summary>Hidden: under a sprite, control or text that is hidden, or scaled to nothing.</summary>
	static bool Hidden(Component c)
	{
		for (Transform t = c.transform; null != t; t = t.parent)
		{
			SpriteRoot sprite = t.GetComponent<SpriteRoot>();
			SpriteText text = t.GetComponent<SpriteText>();
			if ((null != sprite && sprite.IsHidden()) || (null != text && text.IsHidden()) || (0 == t.localScale.x && 0 == t.localScale.y && 0 == t.localScale.z))
				return true;
		}
		return false;
	}

	/// <summary>" NEW" when the control shows its "new" badge (a child NewIcon, shown).</summary>
	static string Badge(Component c)
	{
		Transform badge = c.transform.Find("NewIcon");
		return null != badge && badge.gameObject.activeInHierarchy && !Hidden(badge) ? " NEW" : "";
	}

	/// <summary>A label of the control's own name shows it already.</summary>
	static bool Labelled(Component control)
	{
		foreach (SpriteText label in control.GetComponentsInChildren<SpriteText>())
			if (label.name == control.name)
				return true;
		return false;
	}

	static string TextOf(Component c)
	{
		if (c is UIStateToggleBtn)
		{
			UIStateToggleBtn toggle = (UIStateToggleBtn)c;
			return (toggle.Text + " [" + toggle.states[toggle.StateNum] + "]").Trim();
		}
		if (c is UIProgressBar)
			return Mathf.RoundToInt(((UIProgressBar)c).Value * 100) + "%";
		if (c is SpriteText)
			return ((SpriteText)c).Text;
		if (c is UIButton && string.IsNullOrEmpty(((UIButton)c).Text))
			return Labelled(c) ? null : "(button)";
		if (c is AutoSpriteControlBase)
			return ((AutoSpriteControlBase)c).Text;
		if (c is TextMesh)
			return ((TextMesh)c).text;
		if (c is SysFontText)
			return ((SysFontText)c).Text;
		return null;
	}
}
