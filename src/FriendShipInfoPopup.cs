// 친구 포인트 (우정) 설명 팝업
public class FriendShipInfoPopup : EarthKeeperPopupUI
{
}
