// PVP ランキング報酬のポップアップ
public class PVPRewardPopup : EarthKeeperPopupUI
{
	// TODO [lobby]: PVPRewardGrid に RewardForPVPTable の報酬を表示
}
