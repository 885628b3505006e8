using UnityEngine;
using System.Collections.Generic;

// 친구 PVP 정보 팝업
public class FriendPVPInfoPopup : EarthKeeperPopupUI
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel pvpPointLabel;
	public UILabel pvpRankLabel;
	public UnitInfoUI[] slotUnits;		// PVP 슬롯의 유닛 (등장 시간 순)

	protected User.FriendInfo m_friendInfo;
	public User.FriendInfo friendInfo { get { return m_friendInfo; } }

	public override void SetPopupInfo(PopupType popupType, object param)
	{
		base.SetPopupInfo(popupType, param);

		m_friendInfo = param as User.FriendInfo;
		Refresh();

		// PVP 슬롯은 서버에서 받아온 뒤 표시한다
		if(m_friendInfo != null)
		{
			m_friendInfo.UpdateDetailInfo((bool success) => {
				if(this != null)
				{
					Refresh();
				}
			});
		}
	}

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

		List<PVPSlotInfo> slots = m_friendInfo.pvpSlot.GetSlotList();
		for(int i = 0; i < slotUnits.Length; i++)
		{
			Unit unit = i < slots.Count ? slots[i].slot as Unit : null;
			slotUnits[i].ShowUI_Unit(unit, popupPanel.depth + 1, false);
		}
	}
}
