// Stands in for the game's weekly attendance event server (the web service WeekEventService reaches through WWW2).
// A plain HTTP server on 127.0.0.1 that answers eventcheck, event, eventHistory and UserAttend from what is sent
// (the query fields and the AES-encrypted member number in the body) and what it keeps: each member's attendance
// days, in memory and in <dataFolder>/EventServer.txt (one line per member: eventCode TAB memberNo TAB the days,
// yyyy-MM-dd, comma separated). Days are UTC days; times go out as milliseconds since 1970-01-01 UTC, which is
// what the client reads.
// The event itself is what the caller sets in the public fields before Start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class EventServer
{
	// Result codes as WeekEventManager.WeekEventResult reads them.
	const int OK = 0, NOT_EVENT = 1, NOT_YET = 3, FULL = 4, ERROR_INPUT = -1, ERROR_REGISTER = -2;

	/// <summary>The game the event is for (the client sends Setting /setting/event_service/game_id); null: any.</summary>
	public string gameId;
	public string eventCode;
	/// <summary>Title and message as shown; a line break goes out as #NL#, as the client expects.</summary>
	public string eventTitle;
	public string eventMessage;
	/// <summary>The event's period (UTC).</summary>
	public DateTime startTime;
	public DateTime endTime;
	/// <summary>One item code per day, day 1 first: G gold, C cash, I shop item no, S skill no, B coin boost, X xp
	/// boost, each followed by its number (e.g. "G150", "C20", "I1232", "S10101", "B3", "X3"). Null or empty: no event.</summary>
	public string[] rewards;
	/// <summary>The AES key and IV the member number is encrypted with (those WeekEventService.Init uses).</summary>
	public string aesKey = "YOUR_AES_KEY";
	public string aesIV = "YOUR_AES_IV";

	HttpListener _listener;
	Thread _thread;
	string _file;
	int _port;
	// eventCode + "\t" + memberNo -> the days attended, in order. A member is registered once the key exists.
	readonly Dictionary<string, List<DateTime>> _members = new Dictionary<string, List<DateTime>>();

	public int port { get { return _port; } }
	/// <summary>What HSPStandIn.eventServerAddress is set to: http://127.0.0.1:PORT</summary>
	public string baseAddress { get { return "http://127.0.0.1:" + _port; } }

	/// <summary>Listens on 127.0.0.1:port (0: a free port) and loads the kept days from dataFolder (null: memory only).</summary>
	public void Start(int port, string dataFolder)
	{
		if (0 == port)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		_port = port;
		_file = null == dataFolder ? null : Path.Combine(dataFolder, "EventServer.txt");
		Load();
		_listener = new HttpListener();
		_listener.Prefixes.Add(baseAddress + "/");
		_listener.Start();
		_thread = new Thread(Serve);
		_thread.IsBackground = true;
		_thread.Start();
	}

	public void Stop()
	{
		if (null == _listener)
			return;
		_listener.Close();
		_thread.Join();
		_listener = null;
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = _listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				Answer(context);
			}
			catch (Exception)
			{
				context.Response.Abort();
			}
		}
	}

	void Answer(HttpListenerContext context)
	{
		string body;
		using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
			body = reader.ReadToEnd();
		System.Collections.Specialized.NameValueCollection query = context.Request.QueryString;
		string path = context.Request.Url.AbsolutePath;
		string name = path.Substring(path.LastIndexOf('/') + 1);
		Dictionary<string, object> reply;
		switch (name)
		{
		case "eventcheck":
			reply = EventCheck(body, query);
			break;
		case "event":
			reply = EventStart(body, query);
			break;
		case "eventHistory":
			reply = EventHistory(body, query);
			break;
		case "UserAttend":
			reply = UserAttend(body, query);
			break;
		default:
			context.Response.StatusCode = 404;
			context.Response.Close();
			return;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
		context.Response.ContentType = "application/json; charset=utf-8";
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	/// <summary>The member number in the body, or null when it does not decrypt.</summary>
	string Member(string body)
	{
		try
		{
			string member = new CocoBase.Security.AESCipher(aesKey, aesIV).Decrypt(body.Trim());
			return member.Length > 0 ? member : null;
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>Whether the event runs for this game now: OK, NOT_EVENT or NOT_YET (before its start).</summary>
	int EventState(System.Collections.Specialized.NameValueCollection query, DateTime now)
	{
		if (null == rewards || 0 == rewards.Length || (null != gameId && gameId != query["gameID"]) || now >= endTime)
			return NOT_EVENT;
		if (now < startTime)
			return NOT_YET;
		return OK;
	}

	List<DateTime> Days(string member)
	{
		List<DateTime> days;
		_members.TryGetValue(eventCode + "\t" + member, out days);
		return days;
	}

	/// <summary>When the member may attend next: the event's start, or the day after the last attended day.</summary>
	DateTime NextAttend(List<DateTime> days)
	{
		return null == days || 0 == days.Count ? startTime : days[days.Count - 1].AddDays(1);
	}

	/// <summary>A time as it goes out: milliseconds since 1970-01-01 UTC.</summary>
	static long Millis(DateTime time)
	{
		return (long)(time - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
	}

	static Dictionary<string, object> Result(string key, int code)
	{
		Dictionary<string, object> reply = new Dictionary<string, object>();
		reply[key] = code;
		return reply;
	}

	static string Wire(string text)
	{
		return null == text ? "" : text.Replace("\n", "#NL#");
	}

	Dictionary<string, object> EventCheck(string body, System.Collections.Specialized.NameValueCollection query)
	{
		DateTime now = DateTime.UtcNow;
		string member = Member(body);
		if (null == member)
			return Result("ResultCode", ERROR_INPUT);
		int state = EventState(query, now);
		if (OK != state)
			return Result("ResultCode", state);
		List<DateTime> days = Days(member);
		int count = null == days ? 0 : days.Count;
		DateTime next = NextAttend(days);
		Dictionary<string, object> reply = Result("ResultCode", count >= rewards.Length ? FULL : OK);
		reply["CurrentTime"] = Millis(now);
		reply["NextAttendTime"] = Millis(next);
		reply["Available"] = count < rewards.Length && now >= next;
		reply["eventCode"] = eventCode;
		return reply;
	}

	Dictionary<string, object> EventStart(string body, System.Collections.Specialized.NameValueCollection query)
	{
		string member = Member(body);
		if (null == member)
			return Result("resultCode", ERROR_INPUT);
		int state = EventState(query, DateTime.UtcNow);
		if (OK != state)
			return Result("resultCode", state);
		List<DateTime> days = Days(member);
		if (null == days)
		{
			days = new List<DateTime>();
			_members[eventCode + "\t" + member] = days;
			Save();
		}
		Dictionary<string, object> reply = Result("resultCode", days.Count >= rewards.Length ? FULL : OK);
		reply["eventCode"] = eventCode;
		reply["eventMsg"] = Wire(eventMessage);
		reply["isZeroStamp"] = 0 == days.Count;
		return reply;
	}

	/// <summary>The attended days of the registered member the request names; null, with the refusal returned
	/// instead, for a bad member number, no running event, another event code or a member never registered.</summary>
	Dictionary<string, object> RegisteredDays(string body, System.Collections.Specialized.NameValueCollection query, DateTime now, out List<DateTime> days)
	{
		days = null;
		string member = Member(body);
		if (null == member)
			return Result("resultCode", ERROR_INPUT);
		int state = EventState(query, now);
		if (OK != state)
			return Result("resultCode", state);
		if (eventCode != query["eventCode"])
			return Result("resultCode", NOT_EVENT);
		days = Days(member);
		if (null == days)
			return Result("resultCode", ERROR_REGISTER);
		return null;
	}

	Dictionary<string, object> EventHistory(string body, System.Collections.Specialized.NameValueCollection query)
	{
		DateTime now = DateTime.UtcNow;
		List<DateTime> days;
		Dictionary<string, object> refused = RegisteredDays(body, query, now, out days);
		if (null != refused)
			return refused;
		List<Dictionary<string, object>> items = new List<Dictionary<string, object>>();
		for (int i = 0; i < rewards.Length; i++)
		{
			Dictionary<string, object> item = new Dictionary<string, object>();
			item["slotIndex"] = i + 1;
			item["itemCode"] = rewards[i];
			items.Add(item);
		}
		Dictionary<string, object> reply = Result("resultCode", OK);
		reply["eventCode"] = eventCode;
		reply["eventMsg"] = Wire(eventMessage);
		reply["eventTitle"] = Wire(eventTitle);
		reply["startTime"] = Millis(startTime);
		reply["endTime"] = Millis(endTime);
		reply["nextTime"] = Millis(NextAttend(days));
		reply["nowTime"] = Millis(now);
		reply["totalAttendCount"] = rewards.Length;
		reply["userAttendCount"] = days.Count;
		reply["itemCount"] = rewards.Length;
		reply["itemList"] = items;
		return reply;
	}

	/// <summary>Stamps today as day attendIdx (the member's next day) and names its reward; a member who
	/// attended today (or all days) is refused with their count and next attendance time.</summary>
	Dictionary<string, object> UserAttend(string body, System.Collections.Specialized.NameValueCollection query)
	{
		DateTime now = DateTime.UtcNow;
		List<DateTime> days;
		Dictionary<string, object> refused = RegisteredDays(body, query, now, out days);
		if (null != refused)
			return refused;
		int code = OK;
		if (days.Count >= rewards.Length)
			code = FULL;
		else if (now < NextAttend(days))
			code = NOT_YET;
		else if (query["attendIdx"] != (days.Count + 1).ToString(CultureInfo.InvariantCulture))
			code = ERROR_INPUT;
		Dictionary<string, object> reply = Result("resultCode", code);
		reply["eventCode"] = eventCode;
		if (OK == code)
		{
			reply["itemCode"] = rewards[days.Count];
			days.Add(now.Date);
			Save();
		}
		reply["nextAttendTime"] = Millis(NextAttend(days));
		reply["userAttendCount"] = days.Count;
		return reply;
	}

	void Load()
	{
		_members.Clear();
		if (null == _file || !File.Exists(_file))
			return;
		foreach (string line in File.ReadAllLines(_file))
		{
			string[] parts = line.Split('\t');
			if (parts.Length < 3)
				continue;
			List<DateTime> days = new List<DateTime>();
			foreach (string day in parts[2].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				days.Add(DateTime.ParseExact(day, "yyyy-MM-dd", CultureInfo.InvariantCulture));
			_members[parts[0] + "\t" + parts[1]] = days;
		}
	}

	void Save()
	{
		if (null == _file)
			return;
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, List<DateTime>> m in _members)
		{
			List<string> days = m.Value.ConvertAll(delegate(DateTime d) { return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); });
			lines.Add(m.Key + "\t" + string.Join(",", days));
		}
		Directory.CreateDirectory(Path.GetDirectoryName(_file));
		File.WriteAllLines(_file, lines);
	}
}
