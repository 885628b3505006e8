using UnityEngine;

// ロビーのメイン画面
public class MainUI : LobbyUI
{
	// ログイン時のクリアステージ (ワールドマップの新規クリア演出の比較用)
	public static int userClearStage;

	// TODO [lobby]: メイン画面の表示 (ShowUI / Refresh)
}
