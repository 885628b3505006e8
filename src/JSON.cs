using System.Collections.Generic;

// サーバー API の呼び出し: query を JSON にして url に POST し、応答を callback に渡す。
public static class JSON
{
	public delegate void CallbackJSON(HttpManager.HttpStatus status, JSONObject data);

	public static void post(string url, Dictionary<string, object> query, CallbackJSON callback)
	{
		send(url, query, callback, null, false);
	}

	// type: 本文の暗号化の種類 (応答も同じ種類で暗号化されて返る)。showLoading: 応答が届くまでローディングを表示する。
	public static void post(string url, Dictionary<string, object> query, CallbackJSON callback, Aes.Type type, bool showLoading = false)
	{
		send(url, query, callback, type, showLoading);
	}

	// 応答が届くと HttpManager が応答のエンティティを User / EFC / PVP に反映してから callback を呼ぶ。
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
