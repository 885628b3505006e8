using UnityEngine;

// フレンドの情報ポップアップ
public class FriendInfoPopup : EarthKeeperPopupUI
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public FBPhoto photo;
	public UnitInfoUI[] slotUnits;		// 出撃スロットのユニット
	public UnitInfoUI heroUnit;			// 装備中の英雄

	protected User.FriendInfo m_friendInfo;
	public User.FriendInfo friendInfo { get { return m_friendInfo; } }

	public override void SetPopupInfo(PopupType popupType, object param)
	{
		base.SetPopupInfo(popupType, param);

		m_friendInfo = param as User.FriendInfo;
		Refresh();

		// 出撃スロットと英雄はサーバーから取ってから表示する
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
