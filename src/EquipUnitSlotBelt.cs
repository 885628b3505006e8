using UnityEngine;

// 결과 화면: 출격한 유닛 줄 (경험치 가산 연출)
public class EquipUnitSlotBelt : MonoBehaviour
{
	public UnitInfoUI[] unitInfos;		// 출격 슬롯의 유닛
	public UILabel[] levelLabels;		// 그 레벨
	public float calcTime = 1.0f;		// 가산 연출 길이

	private bool m_isCalc = false;
	public bool isCalc { get { return m_isCalc; } }

	private bool m_isComplete = false;
	public bool isComplete { get { return m_isComplete; } }

	private float m_calcTimer = 0f;

	// 인게임 결과 화면으로 표시한다
	public void ShowIngameUI()
	{
		gameObject.SetActive(true);
		m_isCalc = false;
		m_isComplete = false;
		m_calcTimer = 0f;

		Unit[] units = User.myInfo.equipSlot.unitSlots;
		for(int i = 0; i < unitInfos.Length; i++)
		{
			Unit unit = i < units.Length ? units[i] : null;
			unitInfos[i].ShowUI_Unit(unit, 0, false);
		}
		SetLevels();
	}

	// 출격한 유닛의 레벨 (결과 반영 후 다 세고 나면 새 레벨)
	private void SetLevels()
	{
		Unit[] units = User.myInfo.equipSlot.unitSlots;
		for(int i = 0; i < levelLabels.Length; i++)
		{
			Unit unit = i < units.Length ? units[i] : null;
			levelLabels[i].text = unit != null ? unit.level.ToString() : string.Empty;
		}
	}

	public void Calc()
	{
		if(m_isCalc == false)
		{
			m_isCalc = true;
			m_isComplete = false;
			m_calcTimer = 0f;
		}
	}

	public void Skip()
	{
		m_isCalc = true;
		m_isComplete = true;
		SetLevels();
	}

	void Update()
	{
		if(m_isCalc && !m_isComplete)
		{
			m_calcTimer += Time.deltaTime;
			if(m_calcTimer >= calcTime)
			{
				m_isComplete = true;
				SetLevels();
			}
		}
	}
}
