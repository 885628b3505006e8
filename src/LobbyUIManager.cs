using UnityEngine;

// ロビーシーンの UI 管理
public class LobbyUIManager : MonoBehaviour
{
	public enum LobbyState
	{
		None,
		Login,
		Main,
		Ready,
		GameStart,
		Map,
		EFC,
		PVP,
		Achievement,
		MyTeam,
		MyHero,
		Friends,
		Option,
		CollectGroup,
		Collect,
		Tatic,
		Recruit,
	}

	private static LobbyUIManager s_instance = null;
	public static LobbyUIManager Instance
	{
		get { return s_instance; }
	}

	// ロビーシーンに入った時の状態 (SceneManager がシーン読み込み前に設定する)
	private static LobbyState s_nextState = LobbyState.None;

	public UICamera uiCamera;
	public TitleUI titleUI;

	private LobbyState m_currentState = LobbyState.None;
	public LobbyState currentState
	{
		get { return m_currentState; }
	}

	private bool m_isStarted = false;

	void Awake()
	{
		s_instance = this;
	}

	void Start()
	{
		m_isStarted = true;
		ChangeState(s_nextState);
	}

	void OnDestroy()
	{
		if(s_instance == this)
		{
			s_instance = null;
		}
	}

	public static void SetLobbyState(LobbyState state)
	{
		s_nextState = state;

		if(s_instance != null && s_instance.m_isStarted)
		{
			s_instance.ChangeState(state);
		}
	}

	private void ChangeState(LobbyState state)
	{
		// 状態なしで入った時はタイトルから
		if(state == LobbyState.None)
		{
			state = LobbyState.Login;
		}

		LobbyState prevState = m_currentState;
		m_currentState = state;
		s_nextState = LobbyState.None;

		if(titleUI != null)
		{
			if(state == LobbyState.Login)
			{
				titleUI.ShowUI();
			}
			else if(prevState == LobbyState.Login)
			{
				titleUI.HideUI();
			}
		}

		// TODO [lobby]: 各状態の画面 (MainUI, ワールドマップ, 出撃準備, チーム, 英雄, フレンド, オプション, コレクション, 戦術, 募集, PVP, EFC) の表示切替
	}

	// 表示中の画面とポップアップを最新の情報に更新する
	public void Refresh()
	{
		RefreshChildren(transform);
		EarthKeeperPopupUI.RefreshAll();
	}

	private static void RefreshChildren(Transform parent)
	{
		foreach(Transform child in parent)
		{
			if(!child.gameObject.activeSelf)
			{
				continue;
			}
			LobbyUI lobbyUI = child.GetComponent<LobbyUI>();
			if(lobbyUI != null)
			{
				lobbyUI.Refresh();
			}
			RefreshChildren(child);
		}
	}
}
