// Stand-in for Unity's WWW and WWWForm: real HTTP through HttpClient.
// Not Unity's code: written from the calls the game makes, with Unity's public names.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Starts the request in the constructor on a shared HttpClient with a 30-second timeout, as a
	/// GET or, given post data, a POST; a status of 400 or more, a timeout or an exception sets
	/// error, and error, text and texture block until the request ends.
	/// </summary>
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task m_Task;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		Texture2D m_Texture;

		public string url { get; private set; }

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			// a device without a network: the request fails at once and nothing leaves it
			if (!Native.NetworkOn)
			{
				m_Error = "Cannot connect to destination host";
				m_Task = Task.CompletedTask;
				return;
			}
			System.Threading.Interlocked.Increment(ref UnityHost.s_PendingRequests);
			m_Task = Run(url, postData, headers);
		}

		async Task Run(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					string ct = "application/x-www-form-urlencoded";
					if (headers != null) headers.TryGetValue("Content-Type", out ct);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", ct ?? "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (var h in headers) if (h.Key != "Content-Type") req.Headers.TryAddWithoutValidation(h.Key, h.Value);
				using (var resp = await s_Client.SendAsync(req).ConfigureAwait(false))
				{
					m_Bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if ((int)resp.StatusCode >= 400) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message;
			}
			finally { System.Threading.Interlocked.Decrement(ref UnityHost.s_PendingRequests); }
		}

		// a coroutine that yields this WWW goes on once it is done (the frame waits for it)
		internal void WaitDone() { try { m_Task.Wait(TimeSpan.FromSeconds(35)); } catch (Exception) { } }

		public bool isDone { get { return m_Task.IsCompleted; } }
		/// <summary>
		/// Only 0 or 1 here, while Unity reports the fraction downloaded so far.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { WaitDone(); return m_Error; } }
		public string text { get { WaitDone(); return Encoding.UTF8.GetString(m_Bytes); } }
		// the image's own size; Unity's 8x8 "?" texture when the data is not an image
		public Texture2D texture
		{
			get
			{
				WaitDone();
				if (m_Texture == null)
				{
					m_Texture = new Texture2D(8, 8);
					m_Texture.LoadImage(m_Bytes);
					m_Texture.name = url;
				}
				return m_Texture;
			}
		}
		public void Dispose() { }
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var f in m_Fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
