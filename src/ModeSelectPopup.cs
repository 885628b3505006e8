// 게임 모드 (스테이지 / EFC / PVP) 선택 팝업
public class ModeSelectPopup : EarthKeeperPopupUI
{
	public void OnClickStage()
	{
		SelectMode(LobbyUIManager.LobbyState.Map);
	}

	public void OnClickEFC()
	{
		SelectMode(LobbyUIManager.LobbyState.EFC);
	}

	public void OnClickPVP()
	{
		SelectMode(LobbyUIManager.LobbyState.PVP);
	}

	private void SelectMode(LobbyUIManager.LobbyState state)
	{
		SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString(), false);
		HideUI();
		LobbyUIManager.SetLobbyState(state);
	}
}
