// Stand-in for FlurryAndroid, the Flurry analytics plug-in: nothing is sent anywhere; each call is logged.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class FlurryAndroid
{
	/// <summary>
	/// Ignores apiKey and only logs, whereas the Flurry plug-in starts an analytics session.
	/// </summary>
	public static void onStartSession(string apiKey)
	{
		Debug.Log("Flurry: start session");
	}

	public static void onEndSession()
	{
		Debug.Log("Flurry: end session");
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Debug.Log("Flurry: event " + eventName + (isTimed ? " (timed)" : ""));
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		StringBuilder sb = new StringBuilder("Flurry: event ").Append(eventName);
		if (null != parameters)
		{
			foreach (KeyValuePair<string, string> p in parameters)
				sb.Append(' ').Append(p.Key).Append('=').Append(p.Value);
		}
		if (isTimed)
			sb.Append(" (timed)");
		Debug.Log(sb.ToString());
	}

	public static void endTimedEvent(string eventName)
	{
		Debug.Log("Flurry: end event " + eventName);
	}
}
