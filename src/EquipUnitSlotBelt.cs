using UnityEngine;

// 結果画面: 出撃したユニットの列 (経験値の加算演出)
public class EquipUnitSlotBelt : MonoBehaviour
{
	public UnitInfoUI[] unitInfos;		// 出撃スロットのユニット
	public UILabel[] levelLabels;		// そのレベル
	public float calcTime = 1.0f;		// 加算演出の長さ

	private bool m_isCalc = false;
	public bool isCalc { get { return m_isCalc; } }

	private bool m_isComplete = false;
	public bool isComplete { get { return m_isComplete; } }

	private float m_calcTimer = 0f;

	// インゲームの結果画面として表示する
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

	// 出撃したユニットのレベル (結果の反映後に数え終えたら新しいレベル)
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
