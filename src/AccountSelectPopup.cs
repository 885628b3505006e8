using UnityEngine;
using System;

// 계정 연동 시 남길 데이터 (지금 데이터 / 연동 대상 데이터) 를 고르는 팝업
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
