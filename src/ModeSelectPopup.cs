// ゲームモード (ステージ / EFC / PVP) の選択ポップアップ
public class ModeSelectPopup : EarthKeeperPopupUI
{
	// TODO [lobby]: モードボタン (LobbyUIManager.SetLobbyState)
}
