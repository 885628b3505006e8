// Stand-in for UnityEngine.WWW (Unity engine): a GET over System.Net.Http (or a file:// read), polled by coroutines through keepWaiting.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_client = new HttpClient();

		readonly string m_url;
		readonly Task<byte[]> m_task;
		Texture2D m_texture;

		public WWW(string url)
		{
			m_url = url;
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				m_task = Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath));
			else
				m_task = Get(url);
		}

		static async Task<byte[]> Get(string url)
		{
			using (HttpResponseMessage response = await s_client.GetAsync(url).ConfigureAwait(false))
			{
				if (!response.IsSuccessStatusCode)
					throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
				return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
			}
		}

		public string url { get { return m_url; } }
		public bool isDone { get { return m_task.IsCompleted; } }
		public float progress { get { return m_task.IsCompleted ? 1f : 0f; } }
		public override bool keepWaiting { get { return !m_task.IsCompleted; } }

		public string error
		{
			get
			{
				if (!m_task.IsCompleted || !m_task.IsFaulted)
					return null;
				Exception e = m_task.Exception.GetBaseException();
				return e.Message;
			}
		}

		public byte[] bytes
		{
			get { return m_task.IsCompleted && !m_task.IsFaulted && !m_task.IsCanceled ? m_task.Result : new byte[0]; }
		}

		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				if (m_texture == null)
				{
					m_texture = new Texture2D(2, 2);
					m_texture.LoadImage(bytes);
				}
				return m_texture;
			}
		}

		public void Dispose() { }
	}
}
