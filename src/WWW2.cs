using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A web request that waits in a queue: WWW2Manager starts the queued requests one at a time (Begin), in the
/// order they were made. The queue holds weak references, so a request nobody keeps drops out of it.
/// </summary>
public class WWW2
{
	protected static List<WeakReference> _instances = new List<WeakReference>();
	public static List<WeakReference> instances { get { return _instances; } }

	protected string _url;
	protected byte[] _postData;
	protected WWW _www = null;

	public WWW2(string url, byte[] postData)
	{
		_url = url;
		_postData = postData;
		_instances.Add(new WeakReference(this));
	}

	/// <summary>
	/// The running request; null until Begin.
	/// </summary>
	public WWW www { get { return _www; } }
	public string url { get { return _url; } }
	public bool isDone { get { return null != _www && _www.isDone; } }
	public string error { get { return null == _www ? null : _www.error; } }
	public string text { get { return null == _www ? null : _www.text; } }

	public void Begin()
	{
		_www = new WWW(_url, _postData);
	}

	/// <summary>
	/// Takes the request out of the queue and drops its connection.
	/// </summary>
	public void Dispose()
	{
		_instances.RemoveAll(delegate(WeakReference r) { return r.Target == this; });
		if (null != _www)
		{
			_www.Dispose();
			_www = null;
		}
	}
}
