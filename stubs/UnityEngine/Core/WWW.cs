// Stand-in for UnityEngine.WWW: a plain path or file:// is read from disk at once, http(s):// goes through HttpClient;
// on the virtual clock a reply lands by the next frame (the frame waits for it), so runs repeat.
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient();
		static readonly System.Collections.Generic.List<Task> s_pending = new System.Collections.Generic.List<Task>();
		volatile bool m_done;

		public string url { get; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone => m_done;
		public string text
		{
			get
			{
				byte[] b = bytes;
				if (b == null) return "";
				int bom = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, bom, b.Length - bom);
			}
		}
		public Texture2D texture => (Texture2D)Blanks.Asset(typeof(Texture2D), url);

		public WWW(string url) : this(url, null) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			if (url.StartsWith("http://") || url.StartsWith("https://"))
			{
				lock (s_pending) s_pending.Add(Task.Run(() => Fetch(postData)));
				return;
			}
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
			try { bytes = File.ReadAllBytes(path); }
			catch (Exception e) { error = "Couldn't open file " + path + ": " + e.Message; }
			m_done = true;
		}

		async Task Fetch(byte[] postData)
		{
			try
			{
				HttpResponseMessage r;
				if (postData == null) r = await s_http.GetAsync(url);
				else
				{
					var body = new ByteArrayContent(postData);
					body.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
					r = await s_http.PostAsync(url, body);
				}
				bytes = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
			m_done = true;
		}

		// Called at the start of each frame: the requests sent so far are answered (or fail) before it goes on.
		internal static void Settle()
		{
			Task[] pending;
			lock (s_pending) { pending = s_pending.ToArray(); s_pending.Clear(); }
			if (pending.Length > 0) Task.WaitAll(pending, 10000);
		}

		public void Dispose() { }
	}
}
