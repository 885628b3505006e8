using UnityEngine;

// タイトル画面 (ログイン処理の状態を持つ)
public class TitleUI : LobbyUI
{
	public enum LoginState
	{
		StartGame,
	}

	protected LoginState m_currentLoginState = LoginState.StartGame;
	public LoginState currentLoginState
	{
		get { return m_currentLoginState; }
	}

	// TODO [lobby]: ログインの流れ (HSP ログイン → User.Login / User.Register → テーブル読み込み → チュートリアル or メイン画面)
}
