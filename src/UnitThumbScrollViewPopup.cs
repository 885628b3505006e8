using UnityEngine;
using System.Collections.Generic;

// 모집 (슬롯머신) 에서 나오는 유닛 목록 팝업
public class UnitThumbScrollViewPopup : EarthKeeperPopupUI
{
	public UILabel titleNameLabel;
	public Transform thumbParent;		// 썸네일을 늘어놓는 곳
	public float thumbWidth = 100f;
	public GameObject rateUpObject;		// 확률 업 이벤트 중 표시

	protected List<UnitData> m_units = new List<UnitData>();
	public List<UnitData> units { get { return m_units; } }

	protected SolmeVia.SlotData m_slotData;
	public SolmeVia.SlotData slotData { get { return m_slotData; } }

	protected EventData m_eventData;
	public EventData eventData { get { return m_eventData; } }

	public void SetPopupInfo(PopupType popupType, SolmeVia.SlotData slotData, EventData eventData)
	{
		base.SetPopupInfo(popupType, string.Empty, string.Empty, string.Empty, string.Empty, null, null);

		m_slotData = slotData;
		m_eventData = eventData;

		titleNameLabel.text = slotData.name;

		// 나오는 유닛의 썸네일 목록
		m_units.Clear();
		foreach(UnitData unitData in UnitTable.playerUnitDataList.Values)
		{
			if(slotData.isDraw(unitData))
			{
				m_units.Add(unitData);
			}
		}
		for(int i = 0; i < m_units.Count; i++)
		{
			UnitInfoUI.CreateUI(m_units[i], thumbParent, new Vector3(i * thumbWidth, 0f, 0f), popupPanel.depth + 1);
		}

		rateUpObject.SetActive(eventData != null && eventData.isOnEvent());
	}
}
