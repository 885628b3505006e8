using UnityEngine;
using System.Collections;

// タイトル画面 (ログイン処理の状態を持つ)
public class TitleUI : LobbyUI, HSPCore.HSPLoginCB, HSPMyProfile.HSPLoadMyProfileCB
{
	public enum LoginState
	{
		Init,			// HSP の初期化待ち
		Permission,		// 端末の権限の確認
		LoadTable,		// テーブル読み込み
		HSPLogin,		// HSP ログイン
		GameLogin,		// ゲームサーバーへのログイン (新規は登録から)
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

	// ログインの流れ: HSP 初期化 → 権限 → テーブル読み込み → HSP ログイン → User.Login (新規は User.Register から) → チュートリアル or メイン画面
	private IEnumerator LoginProcess()
	{
		m_currentLoginState = LoginState.Init;

		// HSPManager.Start (次のフレーム) で HSP が初期化される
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
			// 新規ユーザーは登録してからログイン (登録済みなら登録は断られ、そのままログインする)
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
		}
	}
}
