using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

// 서버와의 HTTP 통신. POST 는 별도 스레드로 보내고, 응답은 메인 스레드 (Update) 에서 콜백에 넘긴다.
// 여기 프레임은 실시간으로 진행되지 않으므로, Update 는 보내는 중인 응답이 올 때까지 기다린다 (응답은 보낸 다음 프레임에 넘어감).
// 세션 Cookie 는 PlayerPrefsManager 에 저장해서 다음 요청에 붙인다.
// 암호화할 때는 본문을 Aes 로 암호화한 base64 로 보내고, 종류를 헤더 X-Aes-Type 에 쓴다 (응답도 같은 형태로 옴).
// 성공한 응답은 서버 시각 (serverTime) 을 Timef 에 맞추고, 엔티티를 User / EFC / PVP 에 반영한 뒤 콜백에 넘긴다.
// 로그인 중에 세션이 끊겼으면 (status 14) User.RetryAuth 로 다시 인증하고 1번만 다시 보낸다.
public class HttpManager : MonoBehaviour
{
	public enum HttpStatus
	{
		Ok,
		BadRequest,
	}

	private const string AesHeader = "X-Aes-Type";
	private const int StatusNotLoggedIn = 14;	// ErrorMessage14 "ログインしてください。"

	private class Response
	{
		public string url;
		public string body;
		public Aes.Type? type;
		public bool retried;
		public bool ok;
		public string text;
		public string cookie;
		public Exception error;
		public Action<HttpStatus, JSONObject> callback;
	}

	private static readonly HttpClient s_client = new HttpClient() { Timeout = TimeSpan.FromSeconds(30) };
	private static HttpManager s_instance;

	private readonly ConcurrentQueue<Response> m_responses = new ConcurrentQueue<Response>();
	private readonly SemaphoreSlim m_arrived = new SemaphoreSlim(0);
	private int m_pending;

	public static HttpManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("HttpManager");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<HttpManager>();
			}
			return s_instance;
		}
	}

	// body (JSON 텍스트) 를 url 에 POST 한다. callback 은 메인 스레드에서 불린다:
	// 2xx 이고 응답이 JSON 이면 (Ok, 응답), 그 밖의 HTTP 응답은 (BadRequest, 응답 JSON 또는 null), 통신이 안 될 때는 (BadRequest, null)
	public void Post(string url, string body, Aes.Type? type, Action<HttpStatus, JSONObject> callback)
	{
		Post(url, body, type, callback, false);
	}

	private void Post(string url, string body, Aes.Type? type, Action<HttpStatus, JSONObject> callback, bool retried)
	{
		string cookie = PlayerPrefsManager.GetCookieInfo();
		m_pending++;
		Task.Run(async () =>
		{
			Response response = new Response();
			response.url = url;
			response.body = body;
			response.type = type;
			response.retried = retried;
			response.callback = callback;
			try
			{
				using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url))
				{
					if (type.HasValue)
					{
						byte[] encrypted;
						Aes.Encrypt(Encoding.UTF8.GetBytes(body), type.Value, out encrypted);
						request.Content = new StringContent(Convert.ToBase64String(encrypted), Encoding.UTF8, "text/plain");
						request.Headers.TryAddWithoutValidation(AesHeader, type.Value.ToString());
					}
					else
					{
						request.Content = new StringContent(body, Encoding.UTF8, "application/json");
					}
					if (!string.IsNullOrEmpty(cookie))
						request.Headers.TryAddWithoutValidation("Cookie", cookie);
					using (HttpResponseMessage message = await s_client.SendAsync(request).ConfigureAwait(false))
					{
						response.ok = message.IsSuccessStatusCode;
						response.text = await message.Content.ReadAsStringAsync().ConfigureAwait(false);
						if (type.HasValue && message.Headers.Contains(AesHeader))
						{
							byte[] decrypted;
							if (!Aes.Decrypt(Convert.FromBase64String(response.text), type.Value, out decrypted))
								throw new FormatException("the response does not decrypt");
							response.text = Encoding.UTF8.GetString(decrypted);
						}
						IEnumerable<string> setCookies;
						if (message.Headers.TryGetValues("Set-Cookie", out setCookies))
						{
							foreach (string setCookie in setCookies)
							{
								response.cookie = setCookie.Split(';')[0].Trim();
								break;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				response.ok = false;
				response.error = e;
			}
			m_responses.Enqueue(response);
			m_arrived.Release();
		});
	}

	private void Update()
	{
		// 이 프레임 전에 보낸 것만 (콜백 안에서 보낸 것은 다음 프레임)
		for (int count = m_pending; count > 0; count--)
		{
			if (!m_arrived.Wait(s_client.Timeout + TimeSpan.FromSeconds(5)))
				break;
			m_pending--;
			Response response;
			m_responses.TryDequeue(out response);
			if (!string.IsNullOrEmpty(response.cookie))
				PlayerPrefsManager.SetCookieInfo(response.cookie);

			JSONObject data = null;
			if (response.text != null)
			{
				try
				{
					data = new JSONObject(response.text);
				}
				catch (FormatException e)
				{
					Debug.LogWarning("HttpManager: the response is not JSON: " + e.Message);
				}
			}
			if (response.error != null)
				Debug.LogWarning("HttpManager: " + response.error.Message);

			HttpStatus status = response.ok && data != null ? HttpStatus.Ok : HttpStatus.BadRequest;
			if (status == HttpStatus.Ok)
			{
				if (data.Get("serverTime") != null)
					Timef.timestamp = data.GetLong("serverTime");
				if (data.GetInt("status") == StatusNotLoggedIn && !response.retried && response.url != Config.URL_USER_LOGIN && User.myInfo != null)
				{
					RetryAuth(response, data);
					continue;
				}
				User.UpdateMyInfo(data);
				EFC.UpdateEFCData(data);
				PVP.UpdateData(data);
			}
			if (response.callback != null)
				response.callback(status, data);
		}
	}

	// 다시 인증되면 같은 요청을 다시 보낸다. 안 되면 처음 응답을 그대로 넘긴다.
	private void RetryAuth(Response response, JSONObject data)
	{
		User.RetryAuth((status, result) =>
		{
			if (status == HttpStatus.Ok && result.GetBoolean("success"))
			{
				Post(response.url, response.body, response.type, response.callback, true);
			}
			else if (response.callback != null)
			{
				response.callback(HttpStatus.Ok, data);
			}
		});
	}
}
