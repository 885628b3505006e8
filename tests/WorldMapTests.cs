extern alias StandIn;
using GameServer = StandIn::GameServer;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// World map, the tutorial's cut-scenes, account linking, rankings, events and logs.
public class WorldMapTests
{
	class MappingResult : HSPCore.HSPReMappingAndMemberNoCB
	{
		public HSPResult result;
		public void OnIdpIDMap(HSPResult hspResult, long prevMemberNo) { result = hspResult; }
	}

	// The game's logs reach AppsFlyer, Toast and HSP's log service; a price that is not a number is logged as 0.
	[Fact]
	public void LogsReachTheAnalyticsServices()
	{
		TestEnv.Reset();
		AppsFlyer.Calls.Clear();
		Toast.Analytics.GameAnalytics.Calls.Clear();

		SendLog.Send(SendLog.LogType.Register);
		SendLog.Send(SendLog.LogType.Login, new Dictionary<string, string> { { "userID", "42" } });
		SendLog.Send(SendLog.LogType.Purchase, new Dictionary<string, string> {
			{ "productType", "stone" }, { "productTake", "100" }, { "price", "not a price" }, { "currencyCode", "JPY" } });

		Assert.Equal(new[] { "trackRichEvent", "setCustomerUserID", "trackRichEvent" }, AppsFlyer.Calls.ConvertAll(c => c.Key));
		Assert.Equal("first_start", AppsFlyer.Calls[0].Value[0]);
		Assert.Equal("42", AppsFlyer.Calls[1].Value[0]);
		Assert.Equal("Purchase", AppsFlyer.Calls[2].Value[0]);
		Assert.Equal(new object[] { "stone_100", 0f, 0f, "JPY", 1 }, Toast.Analytics.GameAnalytics.Calls[0].Value);

		// HSP's log service: a game log and a log line; an empty line is not sent
		HSPBip.ReportGameLogData("login", new Dictionary<string, string> { { "level", "3" } });
		HSPBip.ReportLog(HSPBip.LogLevel.DEBUG, "test msg");
		HSPBip.ReportLog(HSPBip.LogLevel.DEBUG, "");
		Assert.Equal(2, NE.Hsp.HspNativeBridge.Reports.Count);
		Assert.Equal("login", NE.Hsp.HspNativeBridge.Reports[0][0]);
		Assert.Equal(new object[] { "DEBUG", "test msg" }, NE.Hsp.HspNativeBridge.Reports[1]);
	}

	// Linking the guest account: Google has no Play Games sign-in here, Facebook's sign-in is cancelled;
	// the user type stays guest. The popup that chooses which save to keep runs its OK action.
	[Fact]
	public void AccountLinkingIsRefusedAndTheSelectPopupChooses()
	{
		TestEnv.Reset();
		HSPManager manager = TestServer.HspLogIn();
		Assert.Equal(HSPCore.HSPLoginType.GUEST, PlayerPrefsManager.GetUserType());

		MappingResult google = new MappingResult(), facebook = new MappingResult();
		manager.RequestMappingToAccount(HSPCore.HSPMappingType.GOOGLE, false, google);
		manager.RequestMappingToAccount(HSPCore.HSPMappingType.FACEBOOK, false, facebook);
		Engine.Run(0.5f, () => facebook.result != null);
		Assert.Equal(HSPResult.HSPResultCode.HSP_RESULT_CODE_ERROR, google.result.GetCode());
		Assert.Equal(HSPResult.HSPResultCode.HSP_RESULT_CODE_USER_CANCELED, facebook.result.GetCode());
		Assert.Equal(HSPCore.HSPLoginType.GUEST, PlayerPrefsManager.GetUserType());

		bool kept = false;
		EarthKeeperPopupUI.ShowAccountSelectPopup("guest", "3", "linked", "12", () => kept = true, null, null);
		AccountSelectPopup popup = Object.FindObjectOfType<AccountSelectPopup>();
		Assert.Equal("linked", popup.userNameLabel.text);
		popup.OnClickOK();
		Assert.True(kept);
	}

	static void Apply(string json)
	{
		User.UpdateMyInfo(new JSONObject(json));
	}

	// The lobby's Map state loads the world map over the lobby: stages past clearStageId + 1 locked, the
	// stage just opened unlocked by the move, stars, rewards, a friend at the stage he plays, clouds; a locked stage
	// can't be picked (harmless), an open one is selected for the game; leaving the map unloads it.
	[Fact]
	public void WorldMapShowsTheStagesAndPicksOne()
	{
		TestEnv.Reset();
		GameServer server = TestServer.Start();
		server.user["userStage"] = System.Text.Json.Nodes.JsonNode.Parse("{\"clearStageId\":1,\"stageScores\":[3]}");
		server.user["friends"] = System.Text.Json.Nodes.JsonNode.Parse("[{\"id\":7,\"fullName\":\"f\",\"level\":5,\"userStage\":{\"clearStageId\":3}}]");
		AssetManager.LoadTable();
		TestServer.LogIn();
		Apply("{\"user\":{\"id\":1,\"userStage\":{\"clearStageId\":2,\"stageScores\":[3,1]}}}");
		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.Map);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
		Engine.Run(10f, () => WorldMapScript.Instance != null);
		Engine.Frame();
		WorldMapScript map = WorldMapScript.Instance;
		StageObject[] stages = { null, map.FindStage(1), map.FindStage(2), map.FindStage(3), map.FindStage(4) };
		Assert.True(stages[3].lockObject.activeSelf);	// opened by the move after the loading screen
		Assert.False(map.FindStage(31).gameObject.activeSelf);
		Engine.Run(10f, () => MainUI.userClearStage == 2);
		Assert.False(stages[3].lockObject.activeSelf);
		Assert.True(stages[4].lockObject.activeSelf);
		Assert.True(stages[3].currentMark.activeSelf);
		Assert.Equal(new[] { true, true, true }, System.Array.ConvertAll(stages[1].score.stars, s => s.activeSelf));
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(stages[2].score.stars, s => s.activeSelf));
		Assert.True(stages[3].heroReward.gameObject.activeSelf);
		Assert.False(stages[2].heroReward.gameObject.activeSelf);
		Assert.True(stages[2].speedReward.gameObject.activeSelf);
		Assert.Equal(new[] { false, true }, new[] { map.transform.Find("Cloud30").gameObject.activeSelf, map.transform.Find("Cloud31").gameObject.activeSelf });
		Assert.Equal(3, map.GetComponentsInChildren<CloudObject>().Length);
		// the map state entered again keeps the one map
		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.Map);
		Engine.Run(5f);
		Assert.Same(map, Assert.Single(Object.FindObjectsOfType<WorldMapScript>()));

		WorldMapFriendsTable friends = stages[4].GetComponentInChildren<WorldMapFriendsTable>();
		friends.TouchEnd();
		Assert.Equal(7, Object.FindObjectOfType<FriendListPopup>().friendList[0].id);

		StageData before = Stage.selectStageData;
		stages[4].OnClick();
		Assert.Same(before, Stage.selectStageData);
		stages[2].OnClick();
		Assert.Equal(2, Stage.selectStageData.stageID);
		Engine.Frame();
		Assert.Equal(LobbyUIManager.LobbyState.Ready, LobbyUIManager.Instance.currentState);
		Assert.Null(WorldMapScript.Instance);
	}

	class RankingsResult : HSPRanking.HSPLoadRankingsCB
	{
		public HSPResult result;
		public void OnRankingsLoad(List<HSPRanking> rankings, int repFactor, HSPRanking.HSPRankingPeriod repPeriod, HSPResult hspResult) { result = hspResult; }
	}

	// The EFC ranking (best round, then time) and the PVP total ranking (points, each player's place in his
	// pvpInfo) listed in a RankingGrid, each player once (the seed's other player, a friend once his request is
	// accepted); a second total ranking within a minute answers from what the game has; HSP's leaderboards are not
	// offered here.
	[Fact]
	public void RankingsListThePlayersInOrder()
	{
		TestEnv.Reset();
		GameServer server = TestServer.Start();
		server.user["maximumClearRound"] = 3;
		server.user["maximumClearTime"] = 80000;
		TestServer.LogIn();
		bool efc = false, pvp = false;
		User.myInfo.UpdateDetailInfo(LobbyUIManager.LobbyState.Main, ok => pvp = ok);		// the request comes with the main screen
		Engine.Run(5f, () => pvp);
		pvp = false;
		User.AcceptFriendRequest(User.myInfo.friendRequests[2], true, (status, data) => pvp = true);
		Engine.Run(5f, () => pvp);

		pvp = false;
		User.myInfo.UpdateDetailInfo(LobbyUIManager.LobbyState.EFC, ok => efc = ok);
		PVP.GetTotalRank((status, data) => pvp = status == HttpManager.HttpStatus.Ok);
		Engine.Run(5f, () => efc && pvp);
		RankingGrid grid = new GameObject("RankingGrid").AddComponent<RankingGrid>();
		grid.UpdateList(EFC.ranking.Values.OrderBy(f => f.rank).ToList(), -1, false);
		Assert.Equal(new[] { 1, 2 }, grid.datas.ConvertAll(d => ((RankingData)d).friendInfo.id).ToArray());	// the same round, the shorter time
		Assert.Equal(new[] { 1, 2 }, grid.datas.ConvertAll(d => ((RankingData)d).friendInfo.rank).ToArray());
		Assert.Equal(1, User.myInfo.rank);
		grid.UpdateList(PVP.totalRanking.Values.OrderBy(f => f.pvpInfo.pvpTotalRank).ToList(), -1, false);
		Assert.Equal(new[] { 2, 1 }, grid.datas.ConvertAll(d => ((RankingData)d).friendInfo.id).ToArray());
		Assert.Equal(new[] { 1, 2 }, grid.datas.ConvertAll(d => ((RankingData)d).friendInfo.pvpInfo.pvpTotalRank).ToArray());

		server.data["users"] = new System.Text.Json.Nodes.JsonArray();
		bool again = false;
		PVP.GetTotalRank((status, data) => again = status == HttpManager.HttpStatus.Ok && data == null);
		Assert.True(again);
		Assert.Equal(2, PVP.totalRanking.Count);

		RankingsResult hsp = new RankingsResult();
		HSPRanking.LoadRankings(HSPCore.GetInstance().GetGameNo(), hsp);
		Engine.Run(1f, () => hsp.result != null);
		Assert.False(hsp.result.IsSuccess());
	}

	// The seed's events and CRM offer reach the player: a bonus stage in its window is valid, an extra stage
	// past its window is not, world stages past clearStageId + 1 are locked; the offer's product is found and its
	// next showing kept; an offer of a product not in the table is not shown (harmless).
	[Fact]
	public void EventWindowsOpenStagesAndTheOfferNamesItsProduct()
	{
		TestEnv.Reset();
		TestServer.Start();
		string timeFormat = "yyyyMMddHHmmss";
		System.DateTime now = System.DateTime.UtcNow;
		AssetManager.LoadTable();
		TestServer.LogIn();
		bool done = false;
		User.myInfo.UpdateDetailInfo(ok => done = ok, true);
		Engine.Run(5f, () => done);

		EventData extra = User.myInfo.GetEventData(EventData.EventType.extraStage)[0];
		Assert.True(User.myInfo.GetEventData(EventData.EventType.bonusStage)[0].isOnEvent());
		Assert.False(extra.isOnEvent());
		Assert.True(Stage.ValidStage(1001, User.myInfo));
		Assert.False(Stage.ValidStage(1001, extra));
		Assert.True(Stage.ValidStage(1, User.myInfo));
		Assert.False(Stage.ValidStage(2, User.myInfo));
		Assert.Equal(new[] { false, true }, new[] { Stage.isLock(1), Stage.isLock(2) });

		CRM.CRMData offer = User.myInfo.crm.GetCRMData();
		Assert.Equal(1101, offer.productData.id);
		PlayerPrefsManager.SetShowTimeForCRM(Timef.time.AddHours(User.myInfo.crm.showDelayTerm));
		Assert.Equal(now.AddHours(48).ToString(timeFormat).Substring(0, 10), PlayerPrefsManager.GetShowTimeForCRM().ToString(timeFormat).Substring(0, 10));

		User.UpdateMyInfo(new JSONObject("{\"user\":{\"id\":1,\"crm\":{\"productId\":999}}}"));
		Assert.Null(User.myInfo.crm.GetCRMData());
	}

	// A new player's tutorial: cut-scenes Synopsys0, Synopsys1, the battle on stage 1001, Synopsys2, Synopsys0,
	// Synopsys3, then the lobby's main screen with the tutorial ended on the server and logged; the skip button
	// shows on the first tap and skips on the second; a skip before the button shows does nothing (harmless).
	[Fact]
	public void TutorialPlaysTheCutScenesAndTheBattleThenTheLobby()
	{
		TestEnv.Reset();
		GameServer server = TestServer.Start();
		AppsFlyer.Calls.Clear();
		List<string> scenes = new List<string>();

		System.Func<System.Func<bool>, bool> runUntil = until => Engine.Run(60f, () => {
			string scene = Synopsys.Instance != null ? SceneManager.Instance.currentSceneNum.ToString() : StageManager.Instance != null ? "Ingame" : LobbyUIManager.Instance != null ? "Lobby" : null;
			if (scene != null && (scenes.Count == 0 || scenes[scenes.Count - 1] != scene))
				scenes.Add(scene);
			return until();
		});

		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		Assert.True(runUntil(() => Synopsys.Instance != null));
		Synopsys first = Synopsys.Instance;
		first.OnClickSkip();
		Engine.Frame();
		Assert.Same(first, Synopsys.Instance);

		// the battle is played as the player's user does: lines typed on its standard input send two units (the first
		// waits for the battle to start), which take the enemy base camp
		Assert.True(runUntil(() => StageManager.Instance != null));
		Assert.Equal(1001, Stage.selectStageData.stageID);
		Engine.Call = Program.Call;
		Engine.Press("IngameUIManager.OnClickRespawnUnit 0");
		Engine.Press("IngameUIManager.OnClickRespawnUnit 1");

		Assert.True(runUntil(() => Synopsys.Instance != null && Synopsys.Instance.spineScene.AnimationName == "synopsis_6"));
		Synopsys.Instance.OnClickScreen();
		Assert.True(Synopsys.Instance.skipButton.gameObject.activeSelf);
		Synopsys.Instance.OnClickSkip();
		Assert.True(runUntil(() => LobbyUIManager.Instance != null && (bool)server.user["tutorial"]));
		Assert.Equal(new[] { "Lobby", "Synopsys0", "Synopsys1", "Ingame", "Synopsys2", "Synopsys0", "Synopsys3", "Lobby" }, scenes.ToArray());
		Assert.Equal(LobbyUIManager.LobbyState.Main, LobbyUIManager.Instance.currentState);
		Assert.False(Synopsys.showSynopsys);
		Assert.Contains(AppsFlyer.Calls, c => (string)c.Value[0] == "tutorialend");
	}

	// The world map's friend photos: FBPhoto shows the friend's picture loaded by ImageLoader (kept by URL); a picture that
	// can't be loaded leaves the renderer as it was (harmless).
	[Fact]
	public void FriendPhotoIsLoadedByItsUrl()
	{
		TestEnv.Reset();
		string path = System.IO.Path.Combine(Engine.DataPath, "photo.png");
		System.IO.Directory.CreateDirectory(Engine.DataPath);
		System.IO.File.WriteAllBytes(path, new Texture2D(4, 2).EncodeToPNG());
		User.FriendInfo friend = new User.FriendInfo(new JSONObject("{\"id\":7,\"profileURL\":\"" + new System.Uri(path).AbsoluteUri + "\"}"));
		User.FriendInfo nobody = new User.FriendInfo(new JSONObject("{\"id\":8,\"profileURL\":\"file:///nowhere/photo.png\"}"));

		FBPhoto photo = new GameObject("Photo").AddComponent<MeshRenderer>().gameObject.AddComponent<FBPhoto>();
		FBPhoto missing = new GameObject("Missing").AddComponent<MeshRenderer>().gameObject.AddComponent<FBPhoto>();
		photo.SetUserInfo(friend);
		missing.SetUserInfo(nobody);
		for (int i = 0; i < 300 && photo.m_photoRenderer.material.mainTexture == null; i++)
		{
			Engine.Frame();
			System.Threading.Thread.Sleep(10);	// the file is read on another thread
		}
		Assert.Equal(4, photo.m_photoRenderer.material.mainTexture.width);
		Assert.Null(missing.m_photoRenderer.material.mainTexture);

		FBPhoto again = new GameObject("Again").AddComponent<MeshRenderer>().gameObject.AddComponent<FBPhoto>();
		again.SetUserInfo(friend);
		Assert.Same(photo.m_photoRenderer.material.mainTexture, again.m_photoRenderer.material.mainTexture);
	}
}
