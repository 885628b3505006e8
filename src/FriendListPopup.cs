using UnityEngine;
using System.Collections.Generic;

// 월드맵의 같은 스테이지에 있는 친구 목록 팝업
public class FriendListPopup : EarthKeeperPopupUI
{
	public FriendGrid friendGrid;

	protected List<User.FriendInfo> m_friendList = new List<User.FriendInfo>();
	public List<User.FriendInfo> friendList { get { return m_friendList; } }

	public override void SetPopupInfo(PopupType popupType, object param)
	{
		base.SetPopupInfo(popupType, param);

		List<User.FriendInfo> list = param as List<User.FriendInfo>;
		m_friendList = list != null ? new List<User.FriendInfo>(list) : new List<User.FriendInfo>();

		friendGrid.UpdateList(m_friendList, 0, false);
	}

	protected override void Refresh()
	{
		friendGrid.Refresh();
	}
}
