// 크레딧 표시 팝업
public class CreditPopup : EarthKeeperPopupUI
{
}
