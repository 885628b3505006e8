using UnityEngine;

// 로비 메인 화면
public class MainUI : LobbyUI
{
	// 로그인 때의 클리어 스테이지 (월드맵 신규 클리어 연출 비교용)
	public static int userClearStage;

	public EFCButton efcButton;		// EFC 모드 버튼 (클리어 스테이지 25 부터 해금)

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
