using UnityEngine;
using System.Collections.Generic;

// 친구 PVP 정보 팝업
// (친구 정보를 받아 서버에서 다시 읽는 흐름은 FriendInfoPopup 의 것을 쓴다)
public class FriendPVPInfoPopup : FriendInfoPopup
{
	public UILabel pvpPointLabel;
	public UILabel pvpRankLabel;

	protected override void Refresh()
	{
		if(m_friendInfo == null)
		{
			return;
		}
		nameLabel.text = m_friendInfo.GetUserName();
		levelLabel.text = m_friendInfo.level.ToString();
		pvpPointLabel.text = m_friendInfo.pvpInfo.pvpPoint.ToString();
		pvpRankLabel.text = m_friendInfo.pvpInfo.pvpRank.ToString();

		// PVP 슬롯의 유닛 (등장 시간 순)
		List<PVPSlotInfo> slots = m_friendInfo.pvpSlot.GetSlotList();
		for(int i = 0; i < slotUnits.Length; i++)
		{
			Unit unit = i < slots.Count ? slots[i].slot as Unit : null;
			slotUnits[i].ShowUI_Unit(unit, popupPanel.depth + 1, false);
		}
	}
}
