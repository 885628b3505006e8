using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

// サーバーとの HTTP 通信。POST は別スレッドで送り、応答はメインスレッド (Update) でコールバックに渡す。
// ここのフレームは実時間で進まないので、Update は送信中の応答が届くまで待つ (応答は送った次のフレームで渡る)。
// セッションの Cookie は PlayerPrefsManager に保存して次のリクエストに付ける。
// 暗号化する時は本文を Aes で暗号化した base64 で送り、種類をヘッダー X-Aes-Type に書く (応答も同じ形で返る)。
// 成功した応答は、サーバー時刻 (serverTime) を Timef に合わせ、エンティティを User / EFC / PVP に反映してからコールバックに渡す。
// ログイン中にセッションが切れていれば (status 14) User.RetryAuth で認証し直して 1 度だけ送り直す。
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

	// body (JSON テキスト) を url に POST する。callback はメインスレッドで呼ばれる:
	// 2xx で応答が JSON なら (Ok, 応答)、それ以外の HTTP 応答は (BadRequest, 応答の JSON か null)、通信できない時は (BadRequest, null)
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
		// このフレームの前に送ったものだけ (コールバックの中で送ったものは次のフレーム)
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

	// 認証し直せたら同じリクエストを送り直す。できなければ最初の応答をそのまま渡す。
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
