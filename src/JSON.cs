using System.Collections.Generic;

// サーバー API の呼び出し: query を JSON にして url に POST し、応答を callback に渡す。
public static class JSON
{
	public delegate void CallbackJSON(HttpManager.HttpStatus status, JSONObject data);

	public static void post(string url, Dictionary<string, object> query, CallbackJSON callback)
	{
		send(url, query, callback);
	}

	// type: 暗号化の種類 (Aes.Type.Default)。showLoading: 購入・スロット変更など、ユーザーの操作を待たせる通信に true。
	public static void post(string url, Dictionary<string, object> query, CallbackJSON callback, Aes.Type type, bool showLoading = false)
	{
		send(url, query, callback);
	}

	// ---- minimal version (begin) ----
	// 本文は平文の JSON で送り、応答をそのまま callback に渡すだけ。
	// まだしていないこと (後の課題): Aes.Type での暗号化、showLoading の表示、
	// 応答のエンティティの反映 (User.UpdateMyInfo / EFC.UpdateEFCData / PVP.UpdateData を callback の前に)、
	// 通信失敗時の再試行ポップアップ (ConnectErrorPopup.ShowRetryPopup)、サーバー時刻の同期。
	private static void send(string url, Dictionary<string, object> query, CallbackJSON callback)
	{
		string body = JSONObject.ToJson(query != null ? query : new Dictionary<string, object>());
		HttpManager.Instance.Post(url, body, (status, data) =>
		{
			if (callback != null)
				callback(status, data);
		});
	}
	// ---- minimal version (end) ----
}
