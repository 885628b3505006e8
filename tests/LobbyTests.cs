using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	// The lobby scene entered in a state, as SceneManager.LoadLobbySceneTo... does (after the first scene, which
	// leaves the HSP plug-in's object behind).
	static LobbyUIManager EnterLobby(LobbyUIManager.LobbyState state)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		Engine.Frame();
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

	// A list row as its prefab would be: the row script with n children of the given component.
	static GameObject Row<TRow, TChild>(int n, System.Action<TRow, TChild[]> wire) where TRow : Component where TChild : Component
	{
		GameObject row = new GameObject(typeof(TRow).Name);
		TRow script = row.AddComponent<TRow>();
		TChild[] children = new TChild[n];
		for (int i = 0; i < n; i++)
		{
			GameObject child = new GameObject(typeof(TChild).Name + i);
			child.transform.parent = row.transform;
			children[i] = child.AddComponent<TChild>();
		}
		wire(script, children);
		return row;
	}

	[Fact]
	public void CollectionPagesLockTheUnitsNotCollected()
	{
		TestEnv.Reset();
		AssetManager.LoadTable();
		Apply("{\"user\":{\"id\":1,\"tutorial\":true,\"unitCollects\":[1,23,24]}}");
		LobbyUIManager lobby = EnterLobby(LobbyUIManager.LobbyState.Collect);

		CollectionPageGrid grid = new GameObject("CollectionPageGrid").AddComponent<CollectionPageGrid>();
		grid.transform.parent = lobby.transform;
		grid.itemPrefab = Row<CollectionPageObject, UnitInfoUI>(4, (page, infos) => {
			page.unitInfoUIs = infos;
			page.lockIcon = System.Array.ConvertAll(infos, info => info.gameObject.AddComponent<UISprite>());
		});
		grid.UpdateList(CollectTable.itemDataList, 0, false);

		// group 1: units 23/24/41/47, two of them collected; the fourth cell of group 2 (two units) is blank
		CollectionPageObject page1 = (CollectionPageObject)grid.items[1];
		Assert.Equal(new[] { false, false, true, true }, System.Array.ConvertAll(page1.lockIcon, l => l.gameObject.activeSelf));
		Assert.Equal(new[] { 23, 24, 41, 47 }, System.Array.ConvertAll(page1.unitInfoUIs, u => u.unitData.unitID));
		Assert.True(page1.unitInfoUIs[2].isLock);
		CollectionPageObject page2 = (CollectionPageObject)grid.items[2];
		Assert.Null(page2.unitInfoUIs[3].unitData);
		Assert.False(page2.lockIcon[3].gameObject.activeSelf);
	}

	[Fact]
	public void MissionListShowsTodayThenWeeklyMissions()
	{
		TestEnv.Reset();
		AssetManager.LoadTable();
		Apply("{\"user\":{\"id\":1,\"tutorial\":true,\"hasMissions\":[{\"id\":1,\"type\":\"playCount\",\"term\":0,\"target\":3},{\"id\":2,\"type\":\"winCount\",\"term\":0,\"target\":1},{\"id\":3,\"type\":\"captureCount\",\"term\":1,\"target\":20}]}}");
		LobbyUIManager lobby = EnterLobby(LobbyUIManager.LobbyState.Option);

		EarthKeeperPopupUI.ShowMissionListPopup(lobby.uiCamera.transform);
		MissionListPopup popup = (MissionListPopup)EarthKeeperPopupUI.GetPopupUI(EarthKeeperPopupUI.PopupType.MissionListPopup);
		Assert.Equal(new[] { 1, 2 }, popup.missionGrid.datas.ConvertAll(d => ((Mission)d).id).ToArray());
		Assert.Equal("btn_today_on", popup.todayTapImg.spriteName);

		popup.OnClickWeeklyTap();
		Assert.Equal(new[] { 3 }, popup.missionGrid.datas.ConvertAll(d => ((Mission)d).id).ToArray());
		Assert.Equal("btn_weekly_on", popup.weeklyTapImg.spriteName);

		// harmless: closing the popup takes it off the popup stack
		popup.OnClickCancel();
		Assert.Null(EarthKeeperPopupUI.GetPopupUI(EarthKeeperPopupUI.PopupType.MissionListPopup));
	}

	[Fact]
	public void StarRewardsListTheStarGradesAndOfferOnlyTheReachedOne()
	{
		TestEnv.Reset();
		AssetManager.LoadTable();
		Apply("{\"user\":{\"id\":1,\"tutorial\":true,\"userStage\":{\"clearStageId\":3,\"stageScores\":[3,2,3]},\"userAchievements\":[{\"id\":11,\"type\":\"Star\",\"grade\":1}]}}");
		LobbyUIManager lobby = EnterLobby(LobbyUIManager.LobbyState.Option);

		EarthKeeperPopupUI.ShowStarRewardPopup(lobby.uiCamera.transform);
		StarRewardPopup popup = (StarRewardPopup)EarthKeeperPopupUI.GetPopupUI(EarthKeeperPopupUI.PopupType.StarRewardPopup);
		StarRewardGrid grid = popup.starRewardGrid;
		Assert.Equal(new[] { 3, 9, 15 }, grid.datas.ConvertAll(d => ((StarAchievementData)d).targetValue).ToArray());

		grid.itemPrefab = Row<StarRewardObject, Transform>(0, (o, none) => { });
		grid.UpdateList(grid.datas.ConvertAll(d => (StarAchievementData)d), 0, false);
		StarRewardObject[] rows = grid.items.ConvertAll(i => (StarRewardObject)i).ToArray();
		// 8 stars: grade 0 taken, grade 1 (9 stars) not reached yet: nothing to accept (harmless)
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(rows, r => r.completeIcon.activeSelf));
		Assert.Equal(new[] { false, false, false }, System.Array.ConvertAll(rows, r => r.acceptBtn.activeSelf));

		Apply("{\"user\":{\"id\":1,\"userStage\":{\"clearStageId\":4,\"stageScores\":[3,2,3,1]}}}");
		lobby.Refresh();
		Assert.True(rows[1].acceptBtn.activeSelf);
	}

	class HspResults : HSPMessage.HSPSetPushNotificationCB, HSPCore.HSPLoginCB
	{
		public HSPResult result;
		public void OnPushNotificationSet(HSPResult result) { this.result = result; }
		public void OnLogin(HSPResult result, bool isPlayable) { this.result = result; }
	}

	[Fact]
	public void SettingsTurnTheMusicOffRelabelTheLobbyAndSwitchPushOff()
	{
		TestEnv.Reset();
		AssetManager.LoadTable();
		LangPack.ChangeLangType(LangPack.LangType.JPN);
		LobbyUIManager lobby = EnterLobby(LobbyUIManager.LobbyState.Tatic);
		Assert.True(SoundManager.instance.bgmSource.isPlaying);

		UILabel friend = new GameObject("FriendButtonLabel").AddComponent<UILabel>();
		friend.transform.parent = lobby.transform;
		friend.gameObject.AddComponent<LangPackUI>().key = "Friend";
		UILabel unknown = new GameObject("Label").AddComponent<UILabel>();
		unknown.transform.parent = lobby.transform;
		unknown.gameObject.AddComponent<LangPackUI>().key = "NoSuchKey";
		Engine.Frame();
		Assert.Equal("フレンド", friend.text);

		PlayerPrefsManager.SetMusicOn(false);
		SoundManager.instance.ChangeVolum();
		Assert.False(SoundManager.instance.bgmSource.isPlaying);

		LangPack.ChangeLangType(LangPack.LangType.ENG);
		Assert.Equal("Friends", friend.text);
		// harmless: a key missing from the language pack shows the key itself
		Assert.Equal("NoSuchKey", unknown.text);

		HspResults push = new HspResults();
		HSPManager hsp = SA_Singleton<HSPManager>.Instance;
		Engine.Frame();
		hsp.Login(HSPCore.HSPLoginType.GUEST, push);
		Engine.Run(0.2f, () => push.result != null);
		push.result = null;
		hsp.SetPushNotification(false, push);
		Engine.Run(0.2f, () => push.result != null);
		Assert.True(push.result.IsSuccess());
		Assert.False(HSPMessage.IsEnablePushNotification());
		Assert.Equal(1, PlayerPrefsManager.GetLang());
	}

	[Fact]
	public void InventoryRowsHandTheirUnitsToTheCellsWithTheSelectAndDragTargets()
	{
		TestEnv.Reset();
		AssetManager.LoadTable();
		Apply("{\"user\":{\"id\":1,\"tutorial\":true,\"hasUnits\":[{\"id\":11,\"unitId\":1,\"level\":2},{\"id\":12,\"unitId\":23,\"level\":1},{\"id\":13,\"unitId\":24,\"level\":5},{\"id\":14,\"unitId\":47,\"level\":1}]}}");
		LobbyUIManager lobby = EnterLobby(LobbyUIManager.LobbyState.Collect);

		InventoryGrid grid = new GameObject("InventoryGrid").AddComponent<InventoryGrid>();
		grid.transform.parent = lobby.transform;
		grid.itemPrefab = Row<InventoryObject, CollectUnitItemObject>(3, (row, cells) => row.inventoryItemObject = cells);
		List<ListDataBase> units = new List<ListDataBase>(User.myInfo.hasUnits.Values);
		grid.UpdateList(units, 0, false);

		Assert.Equal(2, grid.datas.Count);
		InventoryObject second = (InventoryObject)grid.items[1];
		CollectUnitItemObject cell = (CollectUnitItemObject)second.inventoryItemObject[0];
		Assert.Equal(47, ((Unit)cell.inventoryItem).unitData.unitID);
		Assert.Same(grid.inventoryScrollWindow.selectObject, cell.selectUI.selectObject);
		Assert.Same(grid.inventoryScrollWindow.dragObject, cell.dragUI.dragTarget);
		Assert.Same(cell.inventoryItem, cell.dragUI.inventoryItem);
		// harmless: the row's empty cells are hidden
		Assert.False(second.inventoryItemObject[1].gameObject.activeSelf);

		// the selected unit's frame (SelectUI) shows on its cell
		cell.selectUI.ShowUI();
		Assert.Same(cell.selectUI.cachedTransform, cell.selectUI.selectObject.transform.parent);
	}
}
