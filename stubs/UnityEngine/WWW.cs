// Stand-in for the Unity engine (not Unity itself): WWW, an HTTP GET made on a background task, always to the host's server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// Every request goes to the server named by the host setting "ServerUrl": the scheme, host
	/// and port written in the URL are replaced by it, the path and query are kept. With no
	/// setting the request fails at once (isDone, error "offline"); nothing is ever sent to the
	/// address written in the URL. A coroutine that yields it resumes once isDone.
	public sealed class WWW : YieldInstruction
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		readonly string m_url;
		readonly object m_lock = new object();
		readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		volatile bool m_done;
		byte[] m_bytes = new byte[0];
		string m_error;
		Dictionary<string, string> m_headers = new Dictionary<string, string>();
		Texture2D m_texture;
		Task m_task;

		public WWW(string url)
		{
			m_url = url ?? "";
			string target = Redirect(m_url);
			if (target == null)
			{
				m_error = "offline";
				m_done = true;
				return;
			}
			CancellationToken token = m_cancel.Token;
			m_task = Task.Run(() => Fetch(target, token));
		}

		/// The address a request for the URL is sent to, or null when there is no server.
		internal static string Redirect(string url)
		{
			string server = UnityHost.Engine.Setting("ServerUrl");
			if (string.IsNullOrEmpty(server))
				return null;
			string pathAndQuery;
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
				pathAndQuery = uri.PathAndQuery;
			else
				pathAndQuery = "/" + url.TrimStart('/');
			return server.TrimEnd('/') + pathAndQuery;
		}

		async Task Fetch(string target, CancellationToken token)
		{
			byte[] body = new byte[0];
			string error = null;
			Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			try
			{
				using (HttpResponseMessage response = await s_client.GetAsync(target, token).ConfigureAwait(false))
				{
					body = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
						headers[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
						headers[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					headers["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (OperationCanceledException)
			{
				error = token.IsCancellationRequested ? "aborted" : "timed out";
			}
			catch (HttpRequestException e)
			{
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			lock (m_lock)
			{
				m_bytes = body ?? new byte[0];
				m_error = error;
				m_headers = headers;
			}
			m_done = true;
		}

		/// Frames run faster than real time: asking while the answer is on its way waits for it up
		/// to one frame's real time, so a request takes real time as the frames go by.
		public bool isDone
		{
			get
			{
				if (!m_done && m_task != null)
					m_task.Wait((int)(Runtime.s_frameTime * 1000f));
				return m_done;
			}
		}

		public float progress
		{
			get { return m_done ? 1f : 0f; }
		}

		/// Null unless the request failed (no server: "offline"; HTTP failure: "404 Not Found"...).
		public string error
		{
			get
			{
				lock (m_lock)
					return m_done ? m_error : null;
			}
		}

		public byte[] bytes
		{
			get
			{
				lock (m_lock)
					return m_done ? m_bytes : new byte[0];
			}
		}

		/// The body as UTF-8 text ("" until done).
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		/// The body as an image: its size from the PNG header; an 8x8 stand-in when it is not a PNG.
		public Texture2D texture
		{
			get
			{
				if (!m_done)
					return new Texture2D(8, 8);
				if (m_texture == null)
				{
					Texture2D t = new Texture2D(8, 8);
					t.LoadImage(bytes);
					string path = m_url;
					Uri uri;
					if (Uri.TryCreate(m_url, UriKind.Absolute, out uri))
						path = uri.AbsolutePath;
					t.name = Path.GetFileNameWithoutExtension(path.TrimEnd('/')) ?? "";
					m_texture = t;
				}
				return m_texture;
			}
		}

		public static string EscapeURL(string s)
		{
			return s == null ? null : WebUtility.UrlEncode(s);
		}
	}
}
