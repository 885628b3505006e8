using UnityEngine;
using System.Collections;

// 타이틀 화면 (로그인 처리 상태를 가진다)
public class TitleUI : LobbyUI, HSPCore.HSPLoginCB, HSPMyProfile.HSPLoadMyProfileCB
{
	public enum LoginState
	{
		Init,			// HSP 초기화 대기
		Permission,		// 단말 권한 확인
		LoadTable,		// 테이블 로드
		HSPLogin,		// HSP 로그인
		GameLogin,		// 게임 서버 로그인 (신규는 등록부터)
		StartGame,
	}

	protected LoginState m_currentLoginState = LoginState.StartGame;
	public LoginState currentLoginState
	{
		get { return m_currentLoginState; }
	}

	public override void ShowUI(params object[] datas)
	{
		gameObject.SetActive(true);
		SoundManager.instance.PlayBgm(SoundManager.SoundType.bgm, SoundManager.bgmSoundName.main_title.ToString());
		StartCoroutine(LoginProcess());
	}

	// 로그인 흐름: HSP 초기화 → 권한 → 테이블 로드 → HSP 로그인 → User.Login (신규는 User.Register 부터) → 튜토리얼 or 메인 화면
	private IEnumerator LoginProcess()
	{
		m_currentLoginState = LoginState.Init;

		// HSPManager.Start (다음 프레임) 에서 HSP 가 초기화된다
		HSPManager hspManager = SA_Singleton<HSPManager>.Instance;
		yield return null;
		while(HSPCore.GetInstance() == null)
		{
			yield return null;
		}

		m_currentLoginState = LoginState.Permission;
		if(!hspManager.CheckPermissions())
		{
			bool closed = false;
			EarthKeeperPopupUI.ShowPermissionPopup(LobbyUIManager.Instance.uiCamera.transform, () => {
				hspManager.RequestPermissions((HSPResult result) => {
					closed = true;
				});
			});
			while(!closed)
			{
				yield return null;
			}
		}

		m_currentLoginState = LoginState.LoadTable;
		AssetManager.LoadTable();

		HSPLogin();
	}

	private void HSPLogin()
	{
		m_currentLoginState = LoginState.HSPLogin;

		HSPCore.HSPLoginType loginType = PlayerPrefsManager.GetUserType();
		if(loginType == HSPCore.HSPLoginType.UNKNOWN)
		{
			loginType = HSPCore.HSPLoginType.GUEST;
		}
		SA_Singleton<HSPManager>.Instance.Login(loginType, this);
	}

	public void OnLogin(HSPResult result, bool isPlayable)
	{
		if(result != null && result.IsSuccess())
		{
			SA_Singleton<HSPManager>.Instance.LoadProfile(this);
		}
		else
		{
			ConnectErrorPopup.ShowRetryPopup(HSPLogin);
		}
	}

	public void OnMyProfileLoad(HSPMyProfile myProfile, HSPResult result)
	{
		if(result != null && result.IsSuccess())
		{
			GameLogin();
		}
		else
		{
			ConnectErrorPopup.ShowRetryPopup(HSPLogin);
		}
	}

	private void GameLogin()
	{
		m_currentLoginState = LoginState.GameLogin;

		if(PlayerPrefsManager.IsAlreadyLogin())
		{
			User.Login(OnGameLogin);
		}
		else
		{
			// 신규 유저는 등록한 뒤 로그인 (이미 등록돼 있으면 등록은 거절되고, 그대로 로그인한다)
			User.Register((HttpManager.HttpStatus status, JSONObject data) => {
				User.Login(OnGameLogin);
			});
		}
	}

	private void OnGameLogin(HttpManager.HttpStatus status, JSONObject data)
	{
		if(status != HttpManager.HttpStatus.Ok || data == null || !data.GetBoolean("success") || User.myInfo == null)
		{
			ConnectErrorPopup.ShowRetryPopup(GameLogin);
			return;
		}

		PlayerPrefsManager.LoginSuccess(SA_Singleton<HSPManager>.Instance.GetLoginType);
		m_currentLoginState = LoginState.StartGame;

		if(!User.myInfo.tutorial)
		{
			Synopsys.StartSynopsys();
		}
		else
		{
			LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.Main);
			// 로그인 후 한 번: 로그인 응답의 출석 일수
			EarthKeeperPopupUI.ShowAttendancePopup(User.myInfo.attendance, null, null, LobbyUIManager.Instance.uiCamera.transform);
		}
	}
}
