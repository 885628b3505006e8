// PVP の階級のポップアップ
public class PVPClassPopup : EarthKeeperPopupUI
{
	// TODO [lobby]: ClassForPVPTable の階級一覧と自分の階級の表示
}
