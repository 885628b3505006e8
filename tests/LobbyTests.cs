extern alias StandIn;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Text.Json.Nodes;
using Xunit;
using GameServer = StandIn::GameServer;

public class LobbyTests
{
	// The player's way in: the first scene; the lobby's title logs in (HSP guest login, the server's register and
	// login) and ends on the main screen, or on the title when the login is refused.
	static LobbyUIManager Launch()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		Engine.Run(30f, () => LobbyUIManager.Instance != null && (Object.FindObjectOfType<MainUI>() != null || ConnectErrorPopup.Instance != null));
		return LobbyUIManager.Instance;
	}

	static GameServer Server(bool tutorialDone = true)
	{
		GameServer server = TestServer.Start();
		server.user["tutorial"] = tutorialDone;
		return server;
	}

	static void Seed(JsonObject owner, string name, string json)
	{
		owner[name] = JsonNode.Parse(json);
	}

	[Fact]
	public void TacticsStateListsTheEightTacticsAndHidesThemOnLeaving()
	{
		TestEnv.Reset();
		Server();
		LobbyUIManager lobby = Launch();
		MainUI main = Object.FindObjectOfType<MainUI>();
		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.Tatic);
		Engine.Frame();

		TacticUI tactics = Object.FindObjectOfType<TacticUI>();
		Assert.Equal(LobbyUIManager.LobbyState.Tatic, lobby.currentState);
		Assert.Equal(8, tactics.tacticsGrid.datas.Count);
		Assert.Equal(TacticsObjectData.TacticsType.coolTime, ((TacticsObjectData)tactics.tacticsGrid.datas[7]).tacticsType);
		Assert.False(main.gameObject.activeSelf);

		// harmless: a screen with no counterpart in src (Option) only hides the tactics
		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.Option);
		Engine.Frame();
		Assert.False(tactics.gameObject.activeSelf);
		Assert.Equal(LobbyUIManager.LobbyState.Option, lobby.currentState);
	}

	[Fact]
	public void AStateLeftBeforeItsServerRefreshArrivesIsNotShown()
	{
		TestEnv.Reset();
		Server();
		LobbyUIManager lobby = Launch();
		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.Friends);
		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.Tatic);
		Engine.Run(2f);
		Assert.Equal(LobbyUIManager.LobbyState.Tatic, lobby.currentState);
		Assert.NotNull(Object.FindObjectOfType<TacticUI>());
		Assert.Null(Object.FindObjectOfType<FriendViewUI>());
	}

	// From the start: a shop row's buy button buys its gold with stones; a fire ball taken into the first
	// stage hurts the enemy it falls on
	[Fact]
	public void AShopRowBuysItsProductAndAFireBallHurtsAnEnemy()
	{
		TestEnv.Reset();
		Server().user["wealth"]["freeGold"] = 0;
		LobbyUIManager lobby = Launch();
		User.UserInfo me = User.myInfo;
		EarthKeeperPopupUI.ShowProductPopup(lobby.uiCamera.transform, (ProductData.ProductType)Wealth.WealthType.gold);
		ProductObject gold = ((ProductObjects)Object.FindObjectOfType<ProductPopup>().productGrid.items[0]).productObjs[0];
		gold.OnClickBuy();
		Engine.Run(5f, () => me.wealth.stone == 0);
		Assert.Equal(1000, me.wealth.gold);

		// the fire ball (not owned) is bought with that gold at the stage's start
		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.Ready);
		Engine.Run(5f, () => me.hasItems.ContainsKey(2));
		me.equipSlot.EquipItem(0, me.hasItems[2]);
		Stage.SelectStage(StageTable.stageDataList[1]);
		User.GameStart((status, data) => SceneManager.LoadIngameScene());
		Engine.Run(60f, () => StageManager.Instance != null && StageManager.Instance.currentState == StageManager.StageState.Play
			&& ObjectManager.Instance.activeEnemyUnitList.Count > 0);
		Assert.Equal(850, me.wealth.gold);
		UnitObject enemy = ObjectManager.Instance.activeEnemyUnitList[0];
		int hitPoint = enemy.unitObjData.currentHitPoint;
		Assert.True(IngameUIManager.Instance.OnClickItem(0));
		Engine.Run(1f);
		Assert.True(enemy.unitObjData.currentHitPoint < hitPoint);
	}

	[Fact]
	public void CollectionPagesLockTheUnitsNotCollected()
	{
		TestEnv.Reset();
		Seed(Server().user, "unitCollects", "[1,23,24]");
		LobbyUIManager lobby = Launch();
		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.Collect);

		CollectionPageGrid grid = new GameObject("CollectionPageGrid").AddComponent<CollectionPageGrid>();
		grid.transform.parent = lobby.transform;
		grid.itemPrefab = Resources.Load<GameObject>("UI/List/CollectionPageObject");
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

	// the seed's missions: today's 1 and 2, this week's 3
	[Fact]
	public void MissionListShowsTodayThenWeeklyMissions()
	{
		TestEnv.Reset();
		Server();
		LobbyUIManager lobby = Launch();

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
		GameServer server = Server();
		LobbyUIManager lobby = Launch();

		EarthKeeperPopupUI.ShowStarRewardPopup(lobby.uiCamera.transform);
		StarRewardPopup popup = (StarRewardPopup)EarthKeeperPopupUI.GetPopupUI(EarthKeeperPopupUI.PopupType.StarRewardPopup);
		StarRewardGrid grid = popup.starRewardGrid;
		Assert.Equal(new[] { 3, 9, 15 }, grid.datas.ConvertAll(d => ((StarAchievementData)d).targetValue).ToArray());
		StarRewardObject[] rows = grid.items.ConvertAll(i => (StarRewardObject)i).ToArray();
		// the seed's star achievement at grade 0, no star yet: nothing taken, nothing to accept (harmless)
		Assert.Equal(new[] { false, false, false }, System.Array.ConvertAll(rows, r => r.completeIcon.activeSelf));
		Assert.Equal(new[] { false, false, false }, System.Array.ConvertAll(rows, r => r.acceptBtn.activeSelf));

		Seed(server.user, "userStage", "{\"clearStageId\":1,\"stageScores\":[3],\"gmSuccessStageIds\":[]}");
		UpdateMain();
		lobby.Refresh();
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(rows, r => r.acceptBtn.activeSelf));
		popup.OnClickCancel();
		Engine.Run(1f, () => EarthKeeperPopupUI.popupStack.Count == 0);
	}

	[Fact]
	public void SettingsTurnTheMusicOffRelabelTheLobbyAndSwitchPushOff()
	{
		TestEnv.Reset();
		GameServer server = Server();
		LangPack.ChangeLangType(LangPack.LangType.JPN);
		LobbyUIManager lobby = Launch();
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

		bool done = false;
		LangPack.ChangeLangType(LangPack.LangType.ENG);
		User.LangSetting(LangPack.langCode.ToString(), (st, d) => done = d.GetBoolean("success"));
		Engine.Run(5f, () => done);
		Assert.Equal("Friends", friend.text);
		Assert.Equal(LangPack.langCode.ToString(), (string)server.account["lang"]);
		// harmless: a key missing from the language pack shows the key itself
		Assert.Equal("NoSuchKey", unknown.text);

		PushResult push = new PushResult();
		SA_Singleton<HSPManager>.Instance.SetPushNotification(false, push);
		done = false;
		User.PushSetting(false, (st, d) => done = d.GetBoolean("success"));
		Engine.Run(5f, () => push.result != null && done);
		Assert.True(push.result.IsSuccess());
		Assert.False(HSPMessage.IsEnablePushNotification());
		Assert.False((bool)server.account["push"]);
	}

	class PushResult : HSPMessage.HSPSetPushNotificationCB
	{
		public HSPResult result;
		public void OnPushNotificationSet(HSPResult result) { this.result = result; }
	}

	// the main screen's refresh, asked now
	static void UpdateMain()
	{
		bool updated = false;
		User.myInfo.UpdateDetailInfo(LobbyUIManager.LobbyState.Main, ok => updated = ok, true);
		Engine.Run(5f, () => updated);
	}

	[Fact]
	public void InventoryRowsHandTheirUnitsToTheCellsWithTheSelectAndDragTargets()
	{
		TestEnv.Reset();
		Seed(Server().user, "hasUnits", "[{\"id\":11,\"unitId\":1,\"level\":2},{\"id\":12,\"unitId\":23,\"level\":1},{\"id\":13,\"unitId\":24,\"level\":5},{\"id\":14,\"unitId\":47,\"level\":1}]");
		LobbyUIManager lobby = Launch();
		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.MyTeam);
		Engine.Run(5f, () => Object.FindObjectOfType<SelectUI>() != null);
		Assert.True(Object.FindObjectOfType<SelectUI>().gameObject.activeSelf);

		InventoryGrid grid = new GameObject("InventoryGrid").AddComponent<InventoryGrid>();
		grid.transform.parent = lobby.transform;
		grid.itemPrefab = Resources.Load<GameObject>("UI/List/InventoryObject");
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

	[Fact]
	public void LaunchReachesTheLobbysMainScreen()
	{
		TestEnv.Reset();
		GameServer server = Server();
		LobbyUIManager lobby = Launch();
		Assert.Equal(LobbyUIManager.LobbyState.Main, lobby.currentState);
		Assert.True(Object.FindObjectOfType<MainUI>().gameObject.activeSelf);
		Assert.False(lobby.titleUI.gameObject.activeSelf);
		Assert.Equal(SA_Singleton<HSPManager>.Instance.id, (string)server.user["username"]);
		// The login's attendance count in its popup, opened once: the days attended show as complete
		AttendancePopup attendance = Assert.Single(Object.FindObjectsOfType<AttendancePopup>());
		Assert.Equal((int)server.user["attendance"], attendance.attendanceCount);
		Assert.Equal(new[] { true, false }, new[] { attendance.attendanceItems[0].completeIcon.activeSelf, attendance.attendanceItems[1].completeIcon.activeSelf });

		// harmless: the app reinstalled (nothing remembered on the device): the server refuses to register the
		// account again and the login goes on to the main screen
		TestEnv.Reset();
		lobby = Launch();
		Assert.Equal(LobbyUIManager.LobbyState.Main, lobby.currentState);
	}

	[Fact]
	public void TitleLogsInAndARefusedLoginOffersARetry()
	{
		TestEnv.Reset();
		GameServer server = Server();
		LobbyUIManager lobby = Launch();
		Assert.Equal(TitleUI.LoginState.StartGame, lobby.titleUI.currentLoginState);
		Assert.Equal(LobbyUIManager.LobbyState.Main, lobby.currentState);
		Assert.True(PlayerPrefsManager.IsAlreadyLogin());
		Assert.Equal(HSPCore.HSPLoginType.GUEST, PlayerPrefsManager.GetUserType());

		// the server forgot the account: the device's login is refused and the title offers to retry
		server.Reset();
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		Engine.Run(30f, () => ConnectErrorPopup.Instance != null);
		lobby = LobbyUIManager.Instance;
		Assert.Equal(LobbyUIManager.LobbyState.Login, lobby.currentState);
		Assert.Equal(TitleUI.LoginState.GameLogin, lobby.titleUI.currentLoginState);
		Assert.Equal(LangPack.Get("ConnectError"), ConnectErrorPopup.Instance.descLabel.text);

		// a retry that fails again at once, from inside its callback, keeps the popup it shows
		ConnectErrorPopup.ShowRetryPopup(() => ConnectErrorPopup.ShowRetryPopup("again", () => { }));
		ConnectErrorPopup.Instance.OnClickOkButton();
		Engine.Run(2f);
		Assert.Equal("again", ConnectErrorPopup.Instance.descLabel.text);
	}

	// The logout reloads the lobby on its title, which logs in once (the lobby left behind does not)
	[Fact]
	public void LogoutLogsInOnceOnTheReloadedLobby()
	{
		TestEnv.Reset();
		Server();
		LobbyUIManager lobby = Launch();
		AppsFlyer.Calls.Clear();
		User.Logout();
		Engine.Run(30f, () => LobbyUIManager.Instance != lobby && Object.FindObjectOfType<MainUI>() != null);
		Assert.Equal(LobbyUIManager.LobbyState.Main, LobbyUIManager.Instance.currentState);
		Assert.Single(AppsFlyer.Calls, c => c.Key == "setCustomerUserID");
	}

	[Fact]
	public void ANewPlayerGoesFromTheTitleToTheTutorialsFirstScene()
	{
		TestEnv.Reset();
		Server(false);
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		Engine.Run(30f, () => Synopsys.Instance != null);
		Assert.NotNull(Synopsys.Instance);
		Assert.Null(LobbyUIManager.Instance);
		Assert.False(User.myInfo.tutorial);
	}

	[Fact]
	public void EFCButtonIsLockedBelowStage25AndThenOpensTheEFCState()
	{
		TestEnv.Reset();
		GameServer server = Server();
		Seed(server.user, "userStage", "{\"clearStageId\":24,\"stageScores\":[],\"gmSuccessStageIds\":[]}");
		LobbyUIManager lobby = Launch();
		EFCButton efc = Object.FindObjectOfType<MainUI>().efcButton;
		Assert.True(efc.lockIcon.activeSelf);

		// harmless: the locked button only tells why
		efc.OnClickBtn();
		Assert.Equal(LangPack.Get("EFC_LOCK"), InfoPopup.Instance.descLabel.text);
		Assert.Equal(LobbyUIManager.LobbyState.Main, lobby.currentState);

		server.user["userStage"]["clearStageId"] = 25;
		UpdateMain();
		lobby.Refresh();
		Assert.False(efc.lockIcon.activeSelf);
		Assert.Equal(LangPack.Get("EFC_OPEN"), InfoPopup.Instance.descLabel.text);
		efc.OnClickBtn();
		Engine.Run(5f, () => Object.FindObjectOfType<MainUI>() == null);
		Assert.Equal(LobbyUIManager.LobbyState.EFC, lobby.currentState);
	}

	static int[] Ids(ListGridBase grid)
	{
		return grid.datas.ConvertAll(d => ((FriendData)d).friendItem.id).ToArray();
	}

	// The seed: no friend yet, a request from the other stored player (2), who is also suggested and found by name.
	[Fact]
	public void FriendsAreListedSearchedRequestedAcceptedAndDeleted()
	{
		TestEnv.Reset();
		GameServer server = Server();
		LobbyUIManager lobby = Launch();

		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.Friends);
		Engine.Run(5f, () => Object.FindObjectOfType<FriendFindUI>() != null);
		FriendViewUI view = Object.FindObjectOfType<FriendViewUI>();
		FriendFindUI find = Object.FindObjectOfType<FriendFindUI>();
		Assert.Empty(view.friendGrid.datas);
		Assert.Equal(new[] { 2 }, Ids(find.AcceptGrid));
		Assert.Equal(new[] { 2 }, Ids(find.SearchGrid));

		// harmless: a one-letter name is refused before asking the server
		find.searchText.value = "R";
		find.SearchUser();
		Assert.Equal(LangPack.Get("InvalidNickName"), InfoPopup.Instance.descLabel.text);
		Assert.Empty(OtherUserManager.findUsers);

		find.searchText.value = "Riv";
		find.SearchUser();
		Engine.Run(5f, () => find.SearchGrid.datas.Count == 1 && OtherUserManager.findUsers.Count == 1);
		Assert.Equal(new[] { 2 }, Ids(find.SearchGrid));

		bool done = false;
		User.RequestFriend(OtherUserManager.findUsers[2], (s, d) => done = true);
		Engine.Run(5f, () => done);
		Assert.True((bool)server.data["users"][0]["requested"]);

		done = false;
		User.AcceptFriendRequest(User.myInfo.friendRequests[2], true, (s, d) => done = true);
		Engine.Run(5f, () => done);
		lobby.Refresh();
		Assert.Equal(new[] { 2 }, Ids(view.friendGrid));
		Assert.Equal(string.Format(LangPack.Get("FriendCount"), "[00fd11]1[-]"), view.friendCountText.text);
		Assert.Empty(find.AcceptGrid.datas);
		// the friend as a helper: his deck and hero (the stored player's)
		done = false;
		User.myInfo.friends[2].UpdateDetailInfo(ok => done = ok, true);
		Engine.Run(5f, () => done);
		Assert.Equal(new[] { 1, 2 }, System.Array.FindAll(User.myInfo.friends[2].equipSlot.unitSlots, u => u != null).Select(u => u.unitID).ToArray());
		Assert.NotNull(User.myInfo.friends[2].heroSlot);
		// his info popups: his team in their slots (the PVP one: his PVP deck)
		EarthKeeperPopupUI.ShowFriendInfoPopup(lobby.transform, User.myInfo.friends[2]);
		EarthKeeperPopupUI.ShowFriendPVPInfoPopup(lobby.transform, User.myInfo.friends[2]);
		Engine.Run(2f);
		foreach (FriendInfoPopup info in new FriendInfoPopup[] { Object.FindObjectOfType<FriendInfoPopup>(), Object.FindObjectOfType<FriendPVPInfoPopup>() })
			Assert.Equal(new[] { 1, 2, 0, 0, 0, 0 }, System.Array.ConvertAll(info.slotUnits, u => u.unit != null ? u.unit.unitID : 0));

		// a friend point sent: the answer's friend is the friend's record (its lastFriendShip), no second one today
		done = false;
		Message.SendFP(User.myInfo.friends[2], (s, d) => done = true);
		Engine.Run(5f, () => done);
		Assert.True(User.myInfo.friends[2].RemainFriendPointTime() > 0);

		done = false;
		User.DeleteFriend(User.myInfo.friends[2], (s, d) => done = true);
		Engine.Run(5f, () => done);
		lobby.Refresh();
		Assert.Empty(view.friendGrid.datas);
	}
}
