using UnityEngine;

// ロビーのメイン画面
public class MainUI : LobbyUI
{
	// ログイン時のクリアステージ (ワールドマップの新規クリア演出の比較用)
	public static int userClearStage;

	public EFCButton efcButton;		// EFC モードのボタン (クリアステージ 25 から解放)

	public override void ShowUI(params object[] datas)
	{
		gameObject.SetActive(true);
		efcButton.ShowUI();
	}

	public override void Refresh()
	{
		efcButton.RefreshUI();
	}
}
