using UnityEngine;
using System.Collections.Generic;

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
	public TowerMissionUI towerMissionUI;
	public UILabel heroHPLabel;
	public EFCTime efcTime;		// EFC: 라운드와 경과 시간
	public PVPTimer pvpTimer;	// 대전: 남은 시간 (다 되면 점령 수로 승부)

	private BaseCampObject m_playerBaseCamp;
	private HeroObject m_hero;
	private bool m_isFriendCalled = false;
	private bool m_isSummoned = false;
	private PVPRespawnController m_playerAI;

	// 결과 (SetResultData)
	private long m_clearTime = 0;
	private bool m_gmSuccess = false;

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
		towerMissionUI.SetMaxTowerCount(Stage.selectStageData.towerCnt);
		ResetUI();

		bool isEFC = Stage.selectStageData.stageType == StageData.StageType.EFC;
		efcTime.gameObject.SetActive(isEFC);
		if (isEFC)
		{
			efcTime.Init(Stage.selectStageData.stageNumber);
		}
	}

	// 대전: 양쪽 모두 AI(PVPRespawnController)가 정해진 순서로 소환하므로 버튼은 쓰지 않는다.
	public void InitPVPMap(PVPRespawnController playerAI, PVPRespawnController enemyAI)
	{
		m_playerAI = playerAI;
		pvpTimer.gameObject.SetActive(true);
		pvpTimer.Init();
	}

	public void ResetUI()
	{
		towerMissionUI.SetTowerCaptureCount(0);
		m_isFriendCalled = false;
		m_isSummoned = false;
		StageManager.Instance.useItemId.Clear();
		StopScreenEffect();

		if (pauseScreen != null)
		{
			pauseScreen.HideUI();
		}
	}

	// 조종하는 영웅의 체력 표시
	public void SetHeroHPUI(HeroObject hero)
	{
		m_hero = hero;
	}

	void Update()
	{
		if (m_hero != null)
		{
			heroHPLabel.text = string.Format("{0}/{1}", Mathf.Max(m_hero.objectData.currentHitPoint, 0), m_hero.objectData.currentMaxHitPoint);
		}
	}

	/// <summary>
	/// 유닛 소환 버튼: 에너지가 값만큼 있고 쿨타임이 아니면 소환한다.
	/// </summary>
	public UnitObject OnClickRespawnUnit(int index)
	{
		if (!_IsPlaying() || m_playerBaseCamp.respawnInfos == null || index < 0 || index >= m_playerBaseCamp.respawnInfos.Length)
			return null;

		RespawnInfo respawnInfo = m_playerBaseCamp.respawnInfos[index];
		if (respawnInfo == null || respawnInfo.isDelay || !m_playerBaseCamp.UseEnergy(respawnInfo.price))
			return null;

		respawnInfo.StartDelay();
		return ObjectManager.Instance.RespawnUnit(m_playerBaseCamp, respawnInfo.unitItem);
	}

	/// <summary>
	/// 아이템 버튼: 장착한 아이템을 한 판에 한 번 쓴다.
	/// </summary>
	public bool OnClickItem(int slot)
	{
		Item[] itemSlots = User.myInfo.equipSlot.itemSlots;
		if (!_IsPlaying() || slot < 0 || slot >= itemSlots.Length || itemSlots[slot] == null)
			return false;

		Item item = itemSlots[slot];
		if (StageManager.Instance.useItemId.Contains(item.itemId))
			return false;

		StageManager.Instance.useItemId.Add(item.itemId);

		switch ((ItemObject.ItemType)item.itemId)
		{
			case ItemObject.ItemType.FireBall:
				SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_fireball_1.ToString());
				ObjectManager.Instance.ShowFireBall(TObject.CampType.Player);
				break;
			case ItemObject.ItemType.StopTime:
				SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_stoptime.ToString());
				StageManager.Instance.ChangeSubState(StageManager.StageSubState.PlayerBlizzard, ItemTable.itemDataList[item.itemId].value);
				break;
			case ItemObject.ItemType.Nuclear:
				SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_nuclear_1.ToString());
				ObjectManager.Instance.ShowNuclear();
				break;
			case ItemObject.ItemType.AttackAura:
				StageManager.Instance.ChangeSubState(StageManager.StageSubState.PlayerAttackAura, ItemTable.itemDataList[item.itemId].value);
				break;
			case ItemObject.ItemType.DefenseAura:
				StageManager.Instance.ChangeSubState(StageManager.StageSubState.PlayerDefenceAura, ItemTable.itemDataList[item.itemId].value);
				break;
			case ItemObject.ItemType.WindStorm:
				SoundManager.instance.PlaySound(SoundManager.SoundType.ingame, SoundManager.ingameSoundName.item_windstorm.ToString());
				ObjectManager.Instance.ShowWindStorm(TObject.CampType.Enemy);
				break;
		}
		return true;
	}

	/// <summary>
	/// 도우미(친구 또는 NPC) 호출 버튼: 한 판에 한 번
	/// </summary>
	public bool OnClickFriend()
	{
		if (!_IsPlaying() || m_isFriendCalled || User.myInfo.equipSlot.helperSlot == null)
			return false;

		m_isFriendCalled = true;
		ObjectManager.Instance.AppearFriend(m_playerBaseCamp);
		return true;
	}

	/// <summary>
	/// 소환수 버튼: 한 판에 한 번
	/// </summary>
	public bool OnClickSummon()
	{
		if (!_IsPlaying() || m_isSummoned || User.myInfo.equipSlot.summonSlot == null)
			return false;

		m_isSummoned = true;
		ObjectManager.Instance.SummonUnit(m_playerBaseCamp);
		return true;
	}

	/// <summary>
	/// 기지 포격 버튼: 모인 포탄이 있으면 가장 앞의 적을 쏜다.
	/// </summary>
	public bool OnClickCannon()
	{
		return _IsPlaying() && m_playerBaseCamp.Fire();
	}

	bool _IsPlaying()
	{
		return m_playerAI == null && m_playerBaseCamp != null && m_playerBaseCamp.isLive && StageManager.Instance.currentState == StageManager.StageState.Play && !StageManager.Instance.isEnd;
	}

	public void SetTowerCaptureCount(int count)
	{
		towerMissionUI.SetTowerCaptureCount(count);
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

	/// <summary>
	/// 결과 화면과 서버에 넘길 데이터: 클리어 시간(ms), 구출 NPC 생존(gmSuccess)
	/// </summary>
	public void SetResultData()
	{
		m_clearTime = m_playerBaseCamp != null ? (long)(m_playerBaseCamp.activeTimer * 1000f) : 0;
		m_gmSuccess = ObjectManager.Instance.isNpcLive;
	}

	void _ShowResult(HttpManager.HttpStatus status, JSONObject data)
	{
		if (status != HttpManager.HttpStatus.Ok || !data.GetBoolean("success"))
			return;

		ResultScreen.instance.CalcResult(SlotMachinePanel.TakeResult(data), data.GetInt("targetSlot", -2), data.GetInt("gainUnitId", -1));
	}

	// 결과 화면은 서버 결과를 반영하기 전에 띄운다 (이전 레벨/별에서 카운트업). 로딩 화면(문)이 닫혔다 열리는 동안 집계를 기다린다.
	void _OpenResultScreen()
	{
		SceneManager.Instance.loadingScreen.CloseScreen();
		ResultScreen.instance.SetUI();
		ResultScreen.instance.ShowUI();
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
		case UIMessageID.OnClickExit:
			// 중간에 나가면 로비의 월드맵(EFC 면 EFC)으로
			Time.timeScale = 1f;
			SceneManager.LoadLobbySceneToWorldMap();
			break;
		case UIMessageID.SendResult:
			_OpenResultScreen();
			User.GameEnd(StageManager.Instance.isWin, StageManager.Instance.captureCount, StageManager.Instance.useItemId.ToArray(), m_gmSuccess, m_clearTime, _ShowResult);
			break;
		case UIMessageID.SendPVPResult:
			_OpenResultScreen();
			User.PVPEnd(StageManager.Instance.result, PVP.selectEnemy.id, StageManager.Instance.captureCount, _ShowResult);
			break;
		}
	}
}
