using UnityEngine;
using System.Collections.Generic;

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

	// 今の状態で表示している画面
	private List<LobbyUI> m_shownUIs = new List<LobbyUI>();

	void Awake()
	{
		s_instance = this;
		UIMessageManager.onUIMessage += OnUIMessage;
	}

	void Start()
	{
		m_isStarted = true;
		ChangeState(s_nextState);
	}

	void OnDestroy()
	{
		UIMessageManager.onUIMessage -= OnUIMessage;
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
		Debug.Log("LobbyState : " + state);
		s_nextState = LobbyState.None;

		if(titleUI != null)
		{
			if(state == LobbyState.Login)
			{
				titleUI.ShowUI();
			}
			else
			{
				titleUI.HideUI();
			}
		}

		// ワールドマップはロビーに重ねて読み込むシーン
		if(prevState == LobbyState.Map && state != LobbyState.Map)
		{
			SceneManager.UnloadWorldMap();
		}

		if(state == LobbyState.Login)
		{
			ShowScreens(new List<LobbyUI>());
			return;
		}

		// 画面ごとの情報をサーバーから更新してから表示する (更新が断られても手元の情報で表示する)
		if(User.myInfo != null)
		{
			User.myInfo.UpdateDetailInfo(state, (bool success) => {
				if(this != null && m_currentState == state)
				{
					ShowState(state);
				}
			});
		}
		else
		{
			ShowState(state);
		}
	}

	private void ShowState(LobbyState state)
	{
		SoundManager.bgmSoundName bgm = SoundManager.bgmSoundName.main_bgm;
		if(state == LobbyState.EFC)
		{
			bgm = SoundManager.bgmSoundName.efc_bgm;
		}
		else if(state == LobbyState.Recruit)
		{
			bgm = SoundManager.bgmSoundName.recruit;
		}
		SoundManager.instance.PlayBgm(SoundManager.SoundType.bgm, bgm.ToString());

		if(state == LobbyState.Map)
		{
			SceneManager.LoadWorldMapAdditive();
		}
		ShowScreens(GetScreens(state));
	}

	// 状態ごとの画面 (src にある画面だけ)
	private List<LobbyUI> GetScreens(LobbyState state)
	{
		List<LobbyUI> screens = new List<LobbyUI>();
		switch(state)
		{
		case LobbyState.Main:
			screens.Add(UI_Singleton<MainUI>.Instance);
			break;
		case LobbyState.Tatic:
			screens.Add(UI_Singleton<TacticUI>.Instance);
			break;
		case LobbyState.Friends:
			screens.Add(UI_Singleton<FriendViewUI>.Instance);
			screens.Add(UI_Singleton<FriendFindUI>.Instance);
			break;
		case LobbyState.Ready:
		case LobbyState.GameStart:
			screens.Add(UI_Singleton<SelectUI>.Instance);
			break;
		case LobbyState.MyTeam:
		case LobbyState.MyHero:
			screens.Add(UI_Singleton<SelectUI>.Instance);
			screens.Add(UI_Singleton<inventoryItemObjectBase>.Instance);
			break;
		case LobbyState.EFC:
			screens.Add(UI_Singleton<RewardInfos>.Instance);
			break;
		}
		return screens;
	}

	// 新しい画面を表示し、それ以外の画面を隠す
	private void ShowScreens(List<LobbyUI> screens)
	{
		for(int i = 0; i < m_shownUIs.Count; i++)
		{
			if(m_shownUIs[i] != null && !screens.Contains(m_shownUIs[i]))
			{
				m_shownUIs[i].HideUI();
			}
		}
		m_shownUIs = screens;
		for(int i = 0; i < screens.Count; i++)
		{
			screens[i].ShowUI();
		}
	}

	// ロビーのボタンから届くメッセージ (EFCButton)
	private void OnUIMessage(UIMessageID messageID)
	{
		if(messageID == UIMessageID.ShowEFC)
		{
			SetLobbyState(LobbyState.EFC);
		}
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
