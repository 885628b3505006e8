// クレジット表示のポップアップ
public class CreditPopup : EarthKeeperPopupUI
{
}
