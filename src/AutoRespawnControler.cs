using UnityEngine;

// 적 기지의 자동 소환: 스테이지 데이터의 웨이브(appearUnit*), 준보스(semiBoss*), 보스(boss*)를 시간에 맞춰 내보낸다.
// 웨이브 i 는 이전 웨이브로부터 appearUnitTime[i] 초 뒤에 appearUnitCount[i] 마리 (마지막 값이 반복된다),
// 유닛 종류는 appearUnitRatio 가중치로 고른다.
public class AutoRespawnControler : MonoBehaviour
{
	private StageData m_stageData;
	private BaseCampObject m_baseCamp;

	private int m_waveIndex;
	private float m_lastWaveTime;
	private float m_prevTime;
	private bool[] m_semiBossAppeared;
	private bool[] m_bossAppeared;

	public void SetStageData(StageData stageData)
	{
		m_stageData = stageData;
		_Reset();
	}

	void _Reset()
	{
		m_waveIndex = 0;
		m_lastWaveTime = 0f;
		m_prevTime = 0f;
		m_semiBossAppeared = new bool[m_stageData != null && m_stageData.se_semiBoss != null ? m_stageData.se_semiBoss.Length : 0];
		m_bossAppeared = new bool[m_stageData != null && m_stageData.se_boss != null ? m_stageData.se_boss.Length : 0];
	}

	void Update()
	{
		if (m_baseCamp == null)
		{
			m_baseCamp = GetComponent<BaseCampObject>();
		}

		if (m_stageData == null || m_baseCamp == null || StageManager.Instance == null || ObjectManager.Instance == null)
			return;

		if (StageManager.Instance.currentState != StageManager.StageState.Play || StageManager.Instance.isEnd || !m_baseCamp.isActive || !m_baseCamp.isLive)
			return;

		// 기지의 전투 시간이 되감기면(재시작) 처음부터
		float time = ObjectManager.Instance.playerBaseCamp != null ? ObjectManager.Instance.playerBaseCamp.activeTimer : m_baseCamp.activeTimer;
		if (time < m_prevTime)
		{
			_Reset();
		}
		m_prevTime = time;

		int waveTime = m_stageData.GetAppearUnitTime(m_waveIndex);
		if (waveTime >= 0 && time - m_lastWaveTime >= waveTime)
		{
			m_lastWaveTime = time;
			_RespawnWave(m_waveIndex);
			m_waveIndex++;
		}

		for (int i = 0; i < m_semiBossAppeared.Length; i++)
		{
			if (!m_semiBossAppeared[i] && time >= m_stageData.GetSemiBossAppearTime(i))
			{
				m_semiBossAppeared[i] = true;
				ObjectManager.Instance.RespawnUnit(m_baseCamp, m_stageData.GetSemiBoss(i), m_stageData.GetSemiBossLv(i), m_stageData.GetSemiBossHp(i));
			}
		}

		for (int i = 0; i < m_bossAppeared.Length; i++)
		{
			if (!m_bossAppeared[i] && time >= m_stageData.GetBossAppearTime(i))
			{
				m_bossAppeared[i] = true;
				UnitObject boss = ObjectManager.Instance.RespawnUnit(m_baseCamp, m_stageData.GetBoss(i), m_stageData.GetBossLv(i), m_stageData.GetBossHp(i));
				if (boss != null)
				{
					boss.isBoss = true;
				}
			}
		}
	}

	void _RespawnWave(int waveIndex)
	{
		if (m_stageData.GetWarning(waveIndex) && IngameUIManager.Instance != null)
		{
			IngameUIManager.Instance.ScreenSpineEffect(IngameScreenEffect.SpineDataAssetType.warning, "default");
		}

		int count = m_stageData.GetAppearUnitCount(waveIndex);
		for (int c = 0; c < count; c++)
		{
			int index = _SelectUnitIndex();
			if (index < 0)
				return;

			ObjectManager.Instance.RespawnUnit(m_baseCamp, m_stageData.GetAppearUnit(index), m_stageData.GetAppearUnitLv(index), 0);
		}
	}

	int _SelectUnitIndex()
	{
		if (m_stageData.se_appearUnit == null)
			return -1;

		int total = 0;
		for (int i = 0; i < m_stageData.se_appearUnit.Length; i++)
		{
			if (UnitTable.GetUnitData(m_stageData.GetAppearUnit(i)) != null)
			{
				total += Mathf.Max(m_stageData.GetAppearUnitRatio(i), 0);
			}
		}

		if (total <= 0)
			return -1;

		int pick = Util.Rand(0, total - 1);
		for (int i = 0; i < m_stageData.se_appearUnit.Length; i++)
		{
			if (UnitTable.GetUnitData(m_stageData.GetAppearUnit(i)) == null)
				continue;

			pick -= Mathf.Max(m_stageData.GetAppearUnitRatio(i), 0);
			if (pick < 0)
				return i;
		}
		return -1;
	}
}
