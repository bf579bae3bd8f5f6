/*
 * Keeps a clock synced to a remote time page and falls back to the device clock until a sync
 * succeeds. Awake starts one request. On success the parsed time and the realtimeSinceStartup at
 * that moment are stored, and both properties add the seconds elapsed since then.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System;

public class NISTService : MonoBehaviour
{
	private static DateTime? NistTime;
	private static float _offset;
	public static DateTime UTCNow {
		get
		{
			if (NistTime == null) {
				return DateTime.UtcNow;
			}
			// Example: a sync at realtime 10 s read at 70 s gives the fetched time plus 60 s.
			return ((DateTime)NistTime).AddSeconds (Time.realtimeSinceStartup - _offset);
		}
	}
	public static DateTime Now   {
		get
		{
			if (NistTime == null) {
				return DateTime.Now;
			}
			return ((DateTime)NistTime).ToLocalTime().AddSeconds (Time.realtimeSinceStartup - _offset);
		}
	}
	void Awake () 
	{
		StartCoroutine("ReqestNISTTime");
	}
	IEnumerator ReqestNISTTime ()
	{
		WWW request = new WWW("http://nist.time.gov/timezone.cgi?UTC/s/0");
		yield return request;
		
		// Get the time as a string
		try
		{
			string html = request.text;
			
			// Pulls a time shaped like digits:digits:digits and a date shaped like "word, word
			// number, number", each wrapped in > and <. A missing match leaves an empty string,
			// Parse throws, and the catch keeps the device clock in use.
			string time = Regex.Match(html, ">\\d+:\\d+:\\d+<").Value;
			string date = Regex.Match(html, ">\\w+,\\s\\w+\\s\\d+,\\s\\d+<").Value;
			NistTime = DateTime.Parse((date + " " + time).Replace(">", string.Empty).Replace("<", string.Empty));
			_offset = Time.realtimeSinceStartup;	
		}
		catch (Exception e)
		{
			print(e.ToString());
			NistTime = null;
		}		
	}
}
