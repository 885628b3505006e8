using UnityEngine;

// 친구 정보 팝업
public class FriendInfoPopup : EarthKeeperPopupUI
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public FBPhoto photo;
	public UnitInfoUI[] slotUnits;		// 출격 슬롯의 유닛
	public UnitInfoUI heroUnit;			// 장착 중인 영웅

	protected User.FriendInfo m_friendInfo;
	public User.FriendInfo friendInfo { get { return m_friendInfo; } }

	public override void SetPopupInfo(PopupType popupType, object param)
	{
		base.SetPopupInfo(popupType, param);

		m_friendInfo = param as User.FriendInfo;
		Refresh();

		// 출격 슬롯과 영웅은 서버에서 받아온 뒤 표시한다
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
		photo.SetUserInfo(m_friendInfo);

		Unit[] units = m_friendInfo.equipSlot != null ? m_friendInfo.equipSlot.unitSlots : null;
		for(int i = 0; i < slotUnits.Length; i++)
		{
			slotUnits[i].ShowUI_Unit(units != null && i < units.Length ? units[i] : null, popupPanel.depth + 1, false);
		}
		heroUnit.ShowUI_Unit(m_friendInfo.heroSlot, popupPanel.depth + 1, false);
	}
}
