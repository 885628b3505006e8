// フレンドポイント (友情) の説明ポップアップ
public class FriendShipInfoPopup : EarthKeeperPopupUI
{
}
