// Stand-in for the Unity engine: WWW and WWWForm. Requests reach only the address the setting GAME_HTTP_BASE gives.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> h = new Dictionary<string, string>();
				h["Content-Type"] = "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in m_Fields)
				{
					if (sb.Length > 0)
						sb.Append('&');
					sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	/// <summary>
	/// A web request. Without the setting GAME_HTTP_BASE it ends at once with the error "no network"
	/// and empty text; with it, the scheme and host of an http(s) URL are replaced by that base and
	/// a real request is made. As frames are game time, a request counts as done as soon as it is
	/// asked about (isDone waits up to 10 s for the answer), so runs stay repeatable.
	/// </summary>
	public class WWW : IDisposable
	{
		private const int TimeoutMs = 10000;
		private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(TimeoutMs) };

		private readonly string m_Url;
		private Task<HttpResponseMessage> m_Request;
		private bool m_Finished;
		private string m_Error;
		private byte[] m_Bytes = new byte[0];
		private Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, (byte[])null, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url ?? "";
			string target = Rewrite(m_Url);
			if (target == null)
			{
				Fail("no network");
				return;
			}
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, target);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					string type = "application/x-www-form-urlencoded";
					if (headers != null && headers.ContainsKey("Content-Type"))
						type = headers["Content-Type"];
					request.Content.Headers.TryAddWithoutValidation("Content-Type", type);
				}
				if (headers != null)
				{
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (h.Key != "Content-Type")
							request.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
				m_Request = s_Client.SendAsync(request);
			}
			catch (Exception e)
			{
				Fail(e.Message);
			}
		}

		/// <summary>The URL with its scheme and host replaced by the setting's base, or null when there is no network.</summary>
		private static string Rewrite(string url)
		{
			string baseAddress = Environment.GetEnvironmentVariable(Application.HttpBaseVariable);
			if (string.IsNullOrEmpty(baseAddress))
				return null;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
				return null;
			return baseAddress.TrimEnd('/') + uri.PathAndQuery;
		}

		private void Fail(string error)
		{
			m_Error = error;
			m_Bytes = new byte[0];
			m_Finished = true;
		}

		private void Complete()
		{
			if (m_Finished)
				return;
			try
			{
				if (!m_Request.Wait(TimeoutMs))
				{
					Fail("timeout");
					return;
				}
				HttpResponseMessage response = m_Request.Result;
				m_Bytes = response.Content.ReadAsByteArrayAsync().Result;
				foreach (var h in response.Headers)
					m_ResponseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				m_ResponseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
				m_Error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
				m_Error = inner.Message;
				m_Bytes = new byte[0];
			}
			m_Finished = true;
		}

		public bool isDone
		{
			get
			{
				Complete();
				return true;
			}
		}

		public string error
		{
			get
			{
				Complete();
				return m_Error;
			}
		}

		public string text
		{
			get
			{
				Complete();
				return Encoding.UTF8.GetString(m_Bytes);
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			Complete();
		}

		/// <summary>Stops the request; it counts as done (with an error if it had not ended).</summary>
		public void Dispose()
		{
			if (!m_Finished)
				Fail("disposed");
		}

		public static string EscapeURL(string s)
		{
			if (s == null)
				return null;
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}
	}
}
