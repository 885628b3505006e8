using UnityEngine;
using System.Collections.Generic;

// 로비 씬 UI 관리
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

	// 로비 씬에 들어왔을 때의 상태 (SceneManager 가 씬 로드 전에 설정한다)
	private static LobbyState s_nextState = LobbyState.None;

	public UICamera uiCamera;
	public TitleUI titleUI;

	private LobbyState m_currentState = LobbyState.None;
	public LobbyState currentState
	{
		get { return m_currentState; }
	}

	private bool m_isStarted = false;

	// 지금 상태로 표시 중인 화면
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

		// None 은 다시 로드할 로비의 타이틀: 지금 로비에는 적용하지 않는다 (로그인은 새 로비에서 한 번)
		if(s_instance != null && s_instance.m_isStarted && state != LobbyState.None)
		{
			s_instance.ChangeState(state);
		}
	}

	private void ChangeState(LobbyState state)
	{
		// 상태 없이 들어왔을 때는 타이틀부터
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

		// 월드맵은 로비 위에 겹쳐서 로드하는 씬
		if(prevState == LobbyState.Map && state != LobbyState.Map)
		{
			SceneManager.UnloadWorldMap();
		}

		if(state == LobbyState.Login)
		{
			ShowScreens(new List<LobbyUI>());
			return;
		}

		// 화면별 정보를 서버에서 갱신한 뒤 표시한다 (갱신이 거절돼도 가진 정보로 표시한다)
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

		// 월드맵이 이미 있으면 다시 로드하지 않는다
		if(state == LobbyState.Map && WorldMapScript.Instance == null)
		{
			SceneManager.LoadWorldMapAdditive();
		}
		// RewardInfos 의 ShowUI 는 보상 정보만 채우고 화면을 켜지 않는다
		if(state == LobbyState.EFC)
		{
			UI_Singleton<RewardInfos>.Instance.gameObject.SetActive(true);
		}
		ShowScreens(GetScreens(state));
	}

	// 상태별 화면 (화면 클래스가 있는 상태만)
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

	// 새 화면을 표시하고, 나머지 화면은 숨긴다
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

	// 로비 버튼에서 오는 메시지 (EFCButton)
	private void OnUIMessage(UIMessageID messageID)
	{
		if(messageID == UIMessageID.ShowEFC)
		{
			SetLobbyState(LobbyState.EFC);
		}
	}

	// 표시 중인 화면과 팝업을 최신 정보로 갱신한다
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
