using UnityEngine;

// フレンドの PVP 情報ポップアップ
public class FriendPVPInfoPopup : EarthKeeperPopupUI
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel pvpPointLabel;
	public UILabel pvpRankLabel;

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
		pvpPointLabel.text = m_friendInfo.pvpInfo.pvpPoint.ToString();
		pvpRankLabel.text = m_friendInfo.pvpInfo.pvpRank.ToString();

		// TODO [lobby]: PVP スロットの表示
	}
}
