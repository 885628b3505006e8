using System.Collections.Generic;

// PVP 랭킹 보상 팝업
public class PVPRewardPopup : EarthKeeperPopupUI
{
	public PVPRewardGrid rewardGrid;

	public override void SetPopupInfo(PopupType popupType, string titleText = "", string descText = "", string iconSpriteName = "", string IconText = "", System.Action okAction = null, System.Action cancelAction = null)
	{
		base.SetPopupInfo(popupType, titleText, descText, iconSpriteName, IconText, okAction, cancelAction);

		// 내 계급의 일간·주간 순위 보상
		List<RewardData> rewards = new List<RewardData>();
		User.ClassForPVP classType = User.myInfo.pvpInfo.classForPVP;
		if(RewardForPVPTable.dailyRewards.ContainsKey(classType))
		{
			rewards.AddRange(RewardForPVPTable.dailyRewards[classType]);
		}
		if(RewardForPVPTable.weeklyRewards.ContainsKey(classType))
		{
			rewards.AddRange(RewardForPVPTable.weeklyRewards[classType]);
		}
		rewardGrid.UpdateList(rewards, 0, false);
	}
}
