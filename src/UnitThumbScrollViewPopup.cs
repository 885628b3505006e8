using UnityEngine;

// 募集 (スロットマシン) で出るユニットの一覧ポップアップ
public class UnitThumbScrollViewPopup : EarthKeeperPopupUI
{
	public UILabel titleNameLabel;

	protected SolmeVia.SlotData m_slotData;
	public SolmeVia.SlotData slotData { get { return m_slotData; } }

	protected EventData m_eventData;
	public EventData eventData { get { return m_eventData; } }

	public void SetPopupInfo(PopupType popupType, SolmeVia.SlotData slotData, EventData eventData)
	{
		base.SetPopupInfo(popupType, string.Empty, string.Empty, string.Empty, string.Empty, null, null);

		m_slotData = slotData;
		m_eventData = eventData;

		// TODO [lobby]: slotData の排出ユニットのサムネイル一覧 (eventData があれば確率アップの表示)
	}
}
