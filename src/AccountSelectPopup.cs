using UnityEngine;
using System;

// アカウント連携時に残すデータ (今のデータ / 連携先のデータ) を選ぶポップアップ
public class AccountSelectPopup : EarthKeeperPopupUI
{
	public UILabel prevUserNameLabel;
	public UILabel prevUserLevelLabel;
	public UILabel userNameLabel;
	public UILabel userLevelLabel;

	public override void SetPopupInfo(PopupType popupType, string prevUserName = "", string prevUserLevel = "", string userName = "", string userLevel = "", Action okAction = null, Action cancelAction = null)
	{
		m_popupType = popupType;

		prevUserNameLabel.text = prevUserName;
		prevUserLevelLabel.text = prevUserLevel;
		userNameLabel.text = userName;
		userLevelLabel.text = userLevel;

		if(movePosition != null)
		{
			movePosition.Play(true);
		}
		m_okAction = okAction;
		m_cancelAction = cancelAction;
	}
}
