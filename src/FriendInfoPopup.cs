using UnityEngine;

// フレンドの情報ポップアップ
public class FriendInfoPopup : EarthKeeperPopupUI
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public FBPhoto photo;

	protected User.FriendInfo m_friendInfo;
	public User.FriendInfo friendInfo { get { return m_friendInfo; } }

	public override void SetPopupInfo(PopupType popupType, object param)
	{
		base.SetPopupInfo(popupType, param);

		m_friendInfo = param as User.FriendInfo;
		Refresh();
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

		// TODO [lobby]: 出撃スロット・英雄の表示 (FriendInfo.UpdateDetailInfo)
	}
}
