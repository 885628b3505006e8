using System.Collections.Generic;

// PVP ランキング報酬のポップアップ
public class PVPRewardPopup : EarthKeeperPopupUI
{
	public PVPRewardGrid rewardGrid;

	public override void SetPopupInfo(PopupType popupType, string titleText = "", string descText = "", string iconSpriteName = "", string IconText = "", System.Action okAction = null, System.Action cancelAction = null)
	{
		base.SetPopupInfo(popupType, titleText, descText, iconSpriteName, IconText, okAction, cancelAction);

		// 自分の階級の日間・週間の順位報酬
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
