using System.Collections.Generic;

// 서버 API 호출: query 를 JSON 으로 만들어 url 에 POST 하고, 응답을 callback 에 넘긴다.
public static class JSON
{
	public delegate void CallbackJSON(HttpManager.HttpStatus status, JSONObject data);

	public static void post(string url, Dictionary<string, object> query, CallbackJSON callback)
	{
		send(url, query, callback, null, false);
	}

	// type: 본문 암호화 종류 (응답도 같은 종류로 암호화되어 옴). showLoading: 응답이 올 때까지 로딩을 표시한다.
	public static void post(string url, Dictionary<string, object> query, CallbackJSON callback, Aes.Type type, bool showLoading = false)
	{
		send(url, query, callback, type, showLoading);
	}

	// 응답이 오면 HttpManager 가 응답의 엔티티를 User / EFC / PVP 에 반영한 뒤 callback 을 부른다.
	private static void send(string url, Dictionary<string, object> query, CallbackJSON callback, Aes.Type? type, bool showLoading)
	{
		string body = JSONObject.ToJson(query != null ? query : new Dictionary<string, object>());
		if (showLoading)
			Loading.Enable(url);
		HttpManager.Instance.Post(url, body, type, (status, data) =>
		{
			if (showLoading)
				Loading.Disable(url);
			if (callback != null)
				callback(status, data);
		});
	}
}
