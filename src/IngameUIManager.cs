using UnityEngine;

// 인게임 UI 루트: 화면 연출(IngameScreenEffect), 일시정지, 점령 수, UI 메시지 처리.
public class IngameUIManager : MonoBehaviour
{
	static IngameUIManager s_instance;
	public static IngameUIManager Instance
	{
		get { return s_instance; }
	}

	public UICamera uiCamera;
	public IngameScreenEffect screenEffect;
	public PauseScreen pauseScreen;

	private BaseCampObject m_playerBaseCamp;
	private HeroObject m_hero;
	private int m_towerCaptureCount = 0;

	void Awake()
	{
		s_instance = this;
		UIMessageManager.onUIMessage += OnUIMessage;
	}

	void OnDestroy()
	{
		UIMessageManager.onUIMessage -= OnUIMessage;
		if (s_instance == this)
		{
			s_instance = null;
		}
	}

	public void InitUI(BaseCampObject playerBaseCamp)
	{
		m_playerBaseCamp = playerBaseCamp;
		m_towerCaptureCount = 0;

		if (pauseScreen != null)
		{
			pauseScreen.HideUI();
		}

		// TODO [battle] 유닛 소환 버튼(playerBaseCamp.respawnInfos), 에너지, 아이템/룬 버튼
	}

	// TODO [battle] PVP 미니맵
	public void InitPVPMap(PVPRespawnController playerAI, PVPRespawnController enemyAI)
	{
	}

	public void ResetUI()
	{
		m_towerCaptureCount = 0;
		StopScreenEffect();

		if (pauseScreen != null)
		{
			pauseScreen.HideUI();
		}
	}

	// TODO [battle] 영웅 체력 UI
	public void SetHeroHPUI(HeroObject hero)
	{
		m_hero = hero;
	}

	public void SetTowerCaptureCount(int count)
	{
		m_towerCaptureCount = count;
	}

	/// <summary>
	/// 점령 미션: 모든 타워를 점령하면 승리
	/// </summary>
	public bool CheckTowerCaptureCount(int count)
	{
		return Stage.selectStageData != null && count >= Stage.selectStageData.towerCnt;
	}

	public void ScreenEffect(IngameScreenEffect.ScreenEffectType effectType)
	{
		if (screenEffect != null)
		{
			screenEffect.PlayScreenEffect(effectType);
		}
	}

	// isDelay: 핵 아이템처럼 하얗게 된 채로 잠시 유지
	public void ScreenFadeEffect(float time, float maxAlpha, bool isDelay = false)
	{
		if (screenEffect != null)
		{
			screenEffect.PlayWhiteScreenEffect(time, maxAlpha, isDelay ? IngameScreenEffect.WhiteScreenEffectType.FadeInDelayFadeOut : IngameScreenEffect.WhiteScreenEffectType.FadeInFadeOut, isDelay);
		}
	}

	public void ScreenSpineEffect(IngameScreenEffect.SpineDataAssetType spineType, string skin)
	{
		if (screenEffect != null)
		{
			screenEffect.ShowSpineEffect(spineType, skin);
		}
	}

	public void StopScreenEffect()
	{
		if (screenEffect != null)
		{
			screenEffect.StopScreenEffect();
		}
	}

	public void SetPause(bool isPause)
	{
		if (pauseScreen != null)
		{
			if (isPause)
			{
				pauseScreen.ShowUI();
			}
			else
			{
				pauseScreen.HideUI();
			}
		}
	}

	// TODO [battle] 결과 화면에 넘길 데이터 (J15)
	public void SetResultData()
	{
	}

	void OnUIMessage(UIMessageID messageID)
	{
		switch (messageID)
		{
		case UIMessageID.OnClickPause:
			// 일시정지 토글
			if (StageManager.Instance == null || StageManager.Instance.isEnd)
				break;

			if (StageManager.Instance.currentState == StageManager.StageState.Pause)
			{
				StageManager.Instance.ChangeStageState(StageManager.StageState.Play);
				SetPause(false);
			}
			else if (StageManager.Instance.currentState == StageManager.StageState.Play)
			{
				StageManager.Instance.ChangeStageState(StageManager.StageState.Pause);
				SetPause(true);
			}
			break;
		// TODO [battle] OnClickExit (로비로), SendResult/SendPVPResult (User.GameEnd/PVPEnd, 결과 화면), ShowEFC
		}
	}
}
