// Stand-in for the Unity engine (UnityEngine): WWW does a real HTTP request, but only to this machine (localhost,
// 127.0.0.0/8, ::1); a request to any other host sends nothing and fails with an error text.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>The request runs in the background and is done from the next frame on (Engine.Frame waits for it).</summary>
	public class WWW : IDisposable
	{
		// no proxy: a request never leaves this machine
		static readonly HttpClient Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
		static List<WWW> _pending = new List<WWW>();

		Task _task;
		bool _done;
		byte[] _bytes = new byte[0];
		string _error;
		Texture2D _texture;

		public WWW(string url) : this(url, null) { }

		/// <summary>GET without postData, POST (as a form) with it.</summary>
		public WWW(string url, byte[] postData)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
				_error = "Unsupported URL";
			else if (!uri.IsLoopback)
				_error = "Cannot connect to destination host";
			else
			{
				HttpRequestMessage request = new HttpRequestMessage(null == postData ? HttpMethod.Get : HttpMethod.Post, uri);
				if (null != postData)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				_task = Task.Run(delegate { Fetch(request); });
			}
			_pending.Add(this);
		}

		void Fetch(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = Client.Send(request))
				{
					byte[] body = response.Content.ReadAsByteArrayAsync().Result;
					_bytes = body;
					if (!response.IsSuccessStatusCode)
						_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				Exception inner = e is AggregateException && null != e.InnerException ? e.InnerException : e;
				_error = inner is TaskCanceledException ? "Request timeout" : inner.Message;
			}
		}

		/// <summary>Engine.Frame: every request made so far completes before the frame runs.</summary>
		internal static void FinishPending()
		{
			foreach (WWW w in _pending.ToArray())
			{
				if (null != w._task)
					w._task.Wait();
				w._done = true;
			}
			_pending.Clear();
		}

		public bool isDone { get { return _done; } }

		/// <summary>Null on success, else the error text.</summary>
		public string error { get { return _done ? _error : null; } }
		byte[] bytes { get { return _done ? _bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		/// <summary>The downloaded image (an 8x8 placeholder when the bytes are not an image).</summary>
		public Texture2D texture
		{
			get
			{
				if (null == (object)_texture)
				{
					_texture = new Texture2D(8, 8);
					_texture.LoadImage(bytes);
				}
				return _texture;
			}
		}

		/// <summary>Nothing is held open.</summary>
		public void Dispose() { }
	}
}
