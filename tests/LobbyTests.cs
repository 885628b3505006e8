using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	// The lobby scene entered in a state, as SceneManager.LoadLobbySceneTo... does.
	static LobbyUIManager EnterLobby(LobbyUIManager.LobbyState state)
	{
		LobbyUIManager.SetLobbyState(state);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
		Engine.Run(0.1f);
		return LobbyUIManager.Instance;
	}

	// What the transport applies from a server answer (User.UpdateMyInfo).
	static void Apply(string json)
	{
		User.UpdateMyInfo(new JSONObject(json));
	}

	[Fact]
	public void TacticsStateListsTheEightTacticsAndHidesThemOnLeaving()
	{
		TestEnv.Reset();
		LobbyUIManager lobby = EnterLobby(LobbyUIManager.LobbyState.Tatic);

		TacticUI tactics = Object.FindObjectOfType<TacticUI>();
		Assert.Equal(LobbyUIManager.LobbyState.Tatic, lobby.currentState);
		Assert.Equal(8, tactics.tacticsGrid.datas.Count);
		Assert.Equal(TacticsObjectData.TacticsType.coolTime, ((TacticsObjectData)tactics.tacticsGrid.datas[7]).tacticsType);
		Assert.False(lobby.titleUI.gameObject.activeSelf);

		// harmless: a screen with no counterpart in src (Option) only hides the tactics
		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.Option);
		Engine.Frame();
		Assert.False(tactics.gameObject.activeSelf);
		Assert.Equal(LobbyUIManager.LobbyState.Option, lobby.currentState);
	}

	[Fact]
	public void EFCButtonIsLockedBelowStage25AndThenOpensTheEFCState()
	{
		TestEnv.Reset();
		Apply("{\"user\":{\"id\":1,\"tutorial\":true,\"userStage\":{\"clearStageId\":24}}}");
		LobbyUIManager lobby = EnterLobby(LobbyUIManager.LobbyState.Main);
		Engine.Run(1f, () => Object.FindObjectOfType<MainUI>() != null);
		EFCButton efc = Object.FindObjectOfType<MainUI>().efcButton;
		Assert.True(efc.lockIcon.activeSelf);

		// harmless: the locked button only tells why
		efc.OnClickBtn();
		Assert.Equal("EFC_LOCK", InfoPopup.Instance.descLabel.text);
		Assert.Equal(LobbyUIManager.LobbyState.Main, lobby.currentState);

		Apply("{\"user\":{\"id\":1,\"userStage\":{\"clearStageId\":25}}}");
		lobby.Refresh();
		Assert.False(efc.lockIcon.activeSelf);
		efc.OnClickBtn();
		Assert.Equal(LobbyUIManager.LobbyState.EFC, lobby.currentState);
	}

	[Fact]
	public void FriendsStateListsFriendsSortedWithTheirCount()
	{
		TestEnv.Reset();
		Apply("{\"user\":{\"id\":1,\"tutorial\":true},\"friends\":[{\"id\":7,\"fullName\":\"b\",\"level\":9,\"lastUpdated\":\"20261210000000\"},{\"id\":8,\"fullName\":\"a\",\"level\":3,\"lastUpdated\":\"20261201000000\"}]}");
		LobbyUIManager lobby = EnterLobby(LobbyUIManager.LobbyState.Friends);
		Engine.Run(1f, () => Object.FindObjectOfType<FriendViewUI>() != null);
		FriendViewUI view = Object.FindObjectOfType<FriendViewUI>();
		Assert.Equal(new[] { 8, 7 }, view.friendGrid.datas.ConvertAll(d => ((FriendData)d).friendItem.id).ToArray());
	}
}
