extern alias StandIn;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using GameServer = StandIn::GameServer;

public class ResultsTests : System.IDisposable
{
	// the next test (of any area) finds no player of this one and the normal speed
	public void Dispose()
	{
		typeof(User).GetProperty("myInfo").SetValue(null, null);
		Time.timeScale = 1f;
	}

	// The stand-in's player with a deck (units 1 and 2), logged in with the game's tables, a stage selected.
	static GameServer LogInWithDeck(int stageId, int exp = 0, int clearStageId = 0, System.Action<GameServer> setUp = null)
	{
		TestEnv.Reset();
		GameServer server = TestServer.Start();
		AssetManager.LoadTable();
		server.user["tutorial"] = true;
		server.user["exp"] = exp;
		server.user["userStage"]["clearStageId"] = clearStageId;
		server.user["hasUnits"] = JsonNode.Parse("[{\"id\":11,\"unitId\":1,\"level\":1},{\"id\":12,\"unitId\":2,\"level\":1}]");
		server.user["unitSlot"] = JsonNode.Parse("{\"id\":1,\"slotNumber\":5,\"slots\":[{\"orderNumber\":0,\"hasUnit\":{\"id\":11,\"unitId\":1,\"level\":1}},{\"orderNumber\":1,\"hasUnit\":{\"id\":12,\"unitId\":2,\"level\":1}}]}");
		if (setUp != null)
			setUp(server);
		TestServer.LogIn();
		bool detail = false;
		User.myInfo.UpdateDetailInfo(ok => detail = ok, true);	// the lobby's refresh (achievements, items, ...)
		Engine.Run(5f, () => detail);
		Stage.SelectStage(StageTable.stageDataList[stageId]);
		return server;
	}

	// The stage started (User.GameStart, then its scene) as the lobby's start does, played until the stage manager runs.
	static void Play(bool pvp = false)
	{
		SceneManager.CreateSceneManager();
		StageManager before = StageManager.Instance;		// the stage of a scene gone (this test's or an earlier one's)
		if (pvp)
			SceneManager.LoadPVPScene();
		else
			User.GameStart((status, data) => SceneManager.LoadIngameScene());
		Engine.Run(30f, () => StageManager.Instance != before && StageManager.Instance.currentState == StageManager.StageState.Play);
		Assert.NotSame(before, StageManager.Instance);
		Assert.Equal(StageManager.StageState.Play, StageManager.Instance.currentState);
	}

	[Fact]
	public void StageWonCountsUpRewardsAndSpinsTheSlotStageLostGoesBackToTheMap()
	{
		GameServer server = LogInWithDeck(1, exp: 80);
		Play();
		StageManager.Instance.Win();
		ResultScreen result = ResultScreen.instance;
		ResultScorePanel score = result.resultScorePanel;
		Engine.Run(30f, () => score.isCalc);
		Assert.Equal("1", score.userInfo.levelLabel.text);		// counted up from the level before the result
		// harmless: a tap while counting only skips the count
		result.OnClickResultPanel();
		Assert.True(score.isShow);
		Engine.Run(10f, () => UserLevelupPopup.Instance != null);
		Assert.Equal("2", UserLevelupPopup.Instance.levelLabel.text);
		UserLevelupPopup.Instance.OnClickOK();
		Engine.Run(10f, () => score.isCalcComplete);
		Assert.Equal("1100", score.userInfo.goldLabel.text);
		Assert.Equal(new[] { "1", "1", "", "", "", "" }, System.Array.ConvertAll(score.unitSlot.levelLabels, l => l.text));	// the team's units on the belt
		Assert.Equal(new[] { 2, 30, 1, 1 }, new[] { User.myInfo.level, User.myInfo.exp, User.myInfo.stage.clearStageId, User.myInfo.stage.GetScore(1) });

		result.OnClickResultPanel();
		SlotMachinePanel slot = result.slotMachinePanel;
		Engine.Run(10f, () => slot.gameObject.activeSelf && !slot.isSpin && slot.slotInfos.Length > 0);
		Assert.Equal(100001, slot.slotInfos[slot.targetSlot].slotId);
		Assert.Equal(2, new List<Unit>(User.myInfo.hasUnits.Values).FindAll(u => u.unitID == 1).Count);	// the prize is owned

		ToLobby(Object.FindObjectOfType<ResultButtons>().OnClickMain, LobbyUIManager.LobbyState.Main);

		// lost: nothing gained, no slot machine, the buttons instead
		Stage.SelectStage(StageTable.stageDataList[2]);
		Play();
		StageManager.Instance.Lose();
		result = ResultScreen.instance;
		Engine.Run(30f, () => result.resultScorePanel.isCalcComplete);
		result.OnClickResultPanel();
		Engine.Run(1f);
		Assert.True(result.resultScorePanel.buttonPanel.gameObject.activeSelf);
		Assert.False(result.slotMachinePanel.gameObject.activeSelf);
		Assert.Equal(new[] { 1, 1100 }, new[] { User.myInfo.stage.clearStageId, User.myInfo.wealth.gold });
		Assert.Equal(1, (int)server.user["userRecord"]["total"]["loseCount"]);
		ToLobby(Object.FindObjectOfType<ResultButtons>().OnClickWorldMap, LobbyUIManager.LobbyState.Map);
	}

	// The lobby entered as the result's buttons do, its state's detail info fetched and its screens shown.
	static LobbyUIManager ToLobby(System.Action go, LobbyUIManager.LobbyState state)
	{
		go();
		Engine.Run(10f, () => LobbyUIManager.Instance != null && !SceneManager.Instance.isLoadLevel);
		Engine.Run(1f);
		Assert.Equal(state, LobbyUIManager.Instance.currentState);
		return LobbyUIManager.Instance;
	}

	[Fact]
	public void EFCRoundsFromTheSeasonsRankingAndRewardsUntilAReset()
	{
		GameServer server = LogInWithDeck(2001, clearStageId: 25);
		Assert.Equal(2001, User.myInfo.stage.currentEFCStageData.stageID);	// round 1: 2001 + clearRound
		SceneManager.CreateSceneManager();
		LobbyUIManager lobby = ToLobby(() => SceneManager.LoadLobbySceneToWorldMap(), LobbyUIManager.LobbyState.EFC);

		// the season, its ranking and rewards (EFC.UpdateEFCData from the lobby's refresh)
		Assert.Equal(2, EFC.population);
		Assert.False(EFC.isCalc);
		Assert.Contains(2, EFC.ranking.Keys);
		Assert.Equal(new[] { 1, 2, 11 }, EFC.rewards.ConvertAll(r => r.startRank).ToArray());
		RewardInfos infos = UI_Singleton<RewardInfos>.Instance;
		Assert.True(infos.gameObject.activeSelf);
		Assert.Equal(new[] { "1位", "2位~10位", "11位~100位" }, System.Array.ConvertAll(infos.rewardInfos, r => r.rankLabel.text));	// the screen's reward lines
		Assert.Equal(new[] { "message_icon_godstone", "5000" }, new[] { infos.rewardInfos[1].rewardIcon.spriteName, infos.rewardInfos[2].rewardValue.text });
		EarthKeeperPopupUI.ShowEFCInfoPopup(lobby.transform);
		EarthKeeperPopupUI.ShowEFCInfoRewardPopup(lobby.transform);
		Assert.NotNull(Object.FindObjectOfType<EFCInfoPopup>());
		Assert.NotNull(Object.FindObjectOfType<EFCRewardPopup>());

		// harmless: a round lost leaves the round where it was
		Play();
		Assert.Equal("クリアラウンド : 1".ToUpper(), IngameUIManager.Instance.efcTime.roundLabel.text);
		StageManager.Instance.Lose();
		Engine.Run(30f, () => ResultScreen.instance.resultScorePanel.isCalcComplete);
		Assert.Equal("text_roundfail", ResultScreen.instance.titleObj.spriteName);
		Assert.Equal(0, User.myInfo.clearRound);
		ToLobby(Object.FindObjectOfType<ResultButtons>().OnClickRetry, LobbyUIManager.LobbyState.Ready);

		Play();
		StageManager.Instance.Win();
		Engine.Run(30f, () => ResultScreen.instance.resultScorePanel.isCalcComplete);
		Assert.Equal("text_roundclear", ResultScreen.instance.titleObj.spriteName);
		Assert.Equal(1, User.myInfo.clearRound);
		Assert.Equal(2002, User.myInfo.stage.currentEFCStageData.stageID);
		Assert.Equal(1, (int)server.user["maximumClearRound"]);
		Assert.True((long)server.user["clearTime"] > 0);		// the time the round was played
		ToLobby(Object.FindObjectOfType<ResultButtons>().OnClickWorldMap, LobbyUIManager.LobbyState.EFC);

		bool reset = false;
		EFC.EFCReset((status, data) => reset = data.GetBoolean("success"));
		Engine.Run(5f, () => reset);
		Assert.Equal(new[] { 0, 1 }, new[] { User.myInfo.clearRound, EFC.resetCount });
		Assert.Equal(2001, User.myInfo.stage.currentEFCStageData.stageID);
	}

	[Fact]
	public void PVPMatchWithATeamOfTheSlotsPlaysToTheTimeLimitAndUpdatesTheClass()
	{
		GameServer server = LogInWithDeck(3001, setUp: s => s.user["pvpInfo"]["pvpPoint"] = 450);
		bool ok = false;
		User.myInfo.UpdateDetailInfo(LobbyUIManager.LobbyState.PVP, done => ok = done, true);
		Engine.Run(5f, () => ok);
		Assert.False(PVP.isCalc);
		Assert.Contains(User.myInfo.id, PVP.ranking.Keys);
		ok = false;
		PVP.GetEnemyUser(done => ok = done);
		Engine.Run(5f, () => ok);
		PVP.SelectEnemy(PVP.enemyUsers[2]);
		Assert.Equal(2, PVP.selectEnemy.pvpSlot.Slots.Count);

		// team 2: the two units at 0 s and 10 s, sent to the server and kept on the device
		PVPSlot slot = User.myInfo.pvpSlot;
		slot.SelectTeam(1);
		slot.UpdateSlot(User.myInfo.hasUnits[11], 0f);
		slot.UpdateSlot(User.myInfo.hasUnits[12], 10f);
		Assert.True(slot.LocalDataValidCheck() && slot.LocalDataCostCheck());
		ok = false;
		slot.ChangeSlots(slot.currentEquipSlot, (status, data) => ok = data.GetBoolean("success"));
		Engine.Run(5f, () => ok);
		slot.SaveData();
		Assert.Equal("0,11,0|0,12,10", PlayerPrefs.GetString("User_1_PvP_1_Team"));
		Assert.Equal(1, PlayerPrefs.GetInt("User_1_Select_PvP_Team"));
		Assert.Equal(2, User.myInfo.pvpSlot.Slots.Count);
		Assert.True(User.myInfo.pvpSlot.CostCheck());

		// harmless: no PVP ticket, no match
		server.user["wealth"]["pvpTicket"] = 0;
		JSONObject answer = null;
		User.PVPStart(2, (status, data) => answer = data);
		Engine.Run(5f, () => answer != null);
		Assert.Equal(GameServer.StatusPVPTicket, answer.GetInt("status"));
		Assert.Equal("PVPチケットが足りません。", LangPack.Get("ErrorMessage" + answer.GetInt("status")));

		server.user["wealth"]["pvpTicket"] = 5;
		answer = null;
		User.PVPStart(2, (status, data) => answer = data);
		Engine.Run(5f, () => answer != null);
		Assert.True(answer.GetBoolean("success"));
		Assert.Equal(4, User.myInfo.wealth.pvpTicket);
		Play(true);
		Time.timeScale = 10f;		// fast forward to the time limit
		Engine.Run(1.2f);
		Assert.Equal(new[] { 3, 3 }, new[] { ObjectManager.Instance.activePlayerUnitList.Count, ObjectManager.Instance.activeEnemyUnitList.Count });	// both decks out by 10 s, with the same hero (5001) each
		Engine.Run(300f, () => StageManager.Instance.isEnd);
		Assert.True(ObjectManager.Instance.playerBaseCamp.activeTimer >= 180f);		// PVPTimer ran out: decided by towers
		Assert.Equal(StageManager.StageResult.Draw, StageManager.Instance.result);		// none captured on either side
		Engine.Run(60f, () => ResultScreen.instance.resultScorePanel.isCalcComplete);
		Assert.Equal(new[] { 450, 0, 0, 4 }, new[] { User.myInfo.pvpInfo.pvpPoint, User.myInfo.pvpInfo.winCount, User.myInfo.pvpInfo.loseCount, User.myInfo.wealth.pvpTicket });
		Assert.Equal(User.ClassForPVP.Yellow, User.myInfo.pvpInfo.classForPVP);		// 450 points reach the class of 400
		User.UpdateMyInfo(new JSONObject("{\"user\":{\"pvpInfo\":{\"pvpRank\":1}}}"));	// an answer with a part of the PVP record keeps the rest
		Assert.Equal(new[] { 450, 1 }, new[] { User.myInfo.pvpInfo.pvpPoint, User.myInfo.pvpInfo.pvpRank });
		EarthKeeperPopupUI.ShowPVPClassPopup(null);
		PVPClassPopup classes = Object.FindObjectOfType<PVPClassPopup>();
		Assert.Equal(new[] { "ゴールド", "イエロー", "ホワイト", "イエロー" }, new[] { classes.classLabels[0].text, classes.classLabels[6].text, classes.classLabels[7].text, classes.myClassLabel.text });
		Assert.Equal(1, (int)server.user["userRecord"]["total"]["pvpPlayCount"]);
	}

	[Fact]
	public void PVPShopProductsOnceADayBoughtWithPVPPoints()
	{
		GameServer server = LogInWithDeck(1);
		bool ok = false;
		PVP.GetPVPShopProduct(done => ok = done);
		Engine.Run(5f, () => ok);
		Assert.Equal(new[] { 1, 2 }, PVP.shopProducts.ConvertAll(p => p.id).ToArray());
		// the same day: the list kept, no request; the next day: fetched again
		server.data["pvpProducts"].AsArray().RemoveAt(0);
		ok = false;
		PVP.GetPVPShopProduct(done => ok = done);
		Assert.True(ok);
		Assert.Equal(2, PVP.shopProducts.Count);
		PVP.shopProductUpdated = PVP.shopProductUpdated.AddDays(-1);
		ok = false;
		PVP.GetPVPShopProduct(done => ok = done);
		Engine.Run(5f, () => ok);
		Assert.Equal(new[] { 2 }, PVP.shopProducts.ConvertAll(p => p.id).ToArray());

		JSONObject answer = null;
		Wealth.BuyPVPProduct(2, (status, data) => answer = data);
		Engine.Run(5f, () => answer != null);
		Assert.True(answer.GetBoolean("success"));
		Assert.Equal(0, User.myInfo.wealth.pvpShopPoint);		// the seed's points: one product of 500
		Assert.Contains(User.myInfo.hasUnits.Values, u => u.unitID == 41);
		Assert.Equal(1, User.myInfo.PurchaseCount(2));

		// harmless: the unit package once only; nothing is taken
		answer = null;
		Wealth.BuyPVPProduct(2, (status, data) => answer = data);
		Engine.Run(5f, () => answer != null);
		Assert.Equal(GameServer.StatusLimit, answer.GetInt("status"));
		Assert.Single(server.user["hasUnits"].AsArray(), u => (int)u["unitId"] == 41);
	}

	// A clear with every tower captured and the NPC rescued: three stars, the NPC unit gained once, the next stage open; the slot machine re-spun from the result gives another owned prize.
	[Fact]
	public void StageEndScoresStarsGivesTheRescuedUnitOnceAndTheSlotRespins()
	{
		LogInWithDeck(3, clearStageId: 2);
		JSONObject answer = null;
		User.GameEnd(true, 2, new[] { 2 }, true, 60000, (status, data) => answer = data);
		Engine.Run(5f, () => answer != null);
		Assert.Equal(3, answer.GetInt("gainUnitId"));
		Assert.Equal(new[] { 3, 3 }, new[] { User.myInfo.stage.clearStageId, User.myInfo.stage.GetScore(3) });
		Assert.Equal(new[] { 3 }, User.myInfo.stage.gmSuccessStageIds.ToArray());
		int units = User.myInfo.hasUnits.Count;
		answer = null;
		User.GameEnd(true, 0, new int[0], true, 60000, (status, data) => answer = data);
		Engine.Run(5f, () => answer != null);
		Assert.Null(answer.Get("gainUnitId"));
		Assert.Equal(3, User.myInfo.stage.GetScore(3));		// the best kept

		SlotMachinePanel slot = new GameObject("SlotMachinePanel").AddComponent<SlotMachinePanel>();
		slot.OnClickRetry();
		Engine.Run(10f, () => slot.slotInfos.Length > 0 && !slot.isSpin);
		Assert.Equal(new[] { 100003, 605001 }, System.Array.ConvertAll(slot.slotInfos, i => i.slotId));
		Assert.Equal(units + (slot.targetSlot == 0 ? 1 : 0), User.myInfo.hasUnits.Count);	// a unit prize taken (a hero goes to hasHeros)
	}

	// A team's cost in each period of pvpTime may not pass pvpCost (10/15/20 in 30/60/90 s); one unit at least.
	[Fact]
	public void PVPTeamCostIsCheckedPerPeriod()
	{
		TestEnv.Reset();
		AssetManager.LoadTable();
		System.Text.StringBuilder units = new System.Text.StringBuilder();
		for (int i = 1; i <= 21; i++)
			units.Append(i == 1 ? "" : ",").Append("{\"id\":" + i + ",\"unitId\":1}");
		User.UpdateMyInfo(new JSONObject("{\"user\":{\"id\":1,\"hasUnits\":[" + units + "]}}"));
		PVPSlot slot = User.myInfo.pvpSlot;
		Assert.False(slot.LocalDataValidCheck());
		for (int i = 1; i <= 10; i++)
			slot.UpdateSlot(User.myInfo.hasUnits[i], 0f);
		Assert.True(slot.LocalDataValidCheck() && slot.LocalDataCostCheck());		// 10 within the first 30 s
		slot.UpdateSlot(User.myInfo.hasUnits[11], 29f);
		Assert.False(slot.LocalDataCostCheck());
		slot.UpdateSlot(User.myInfo.hasUnits[11], 30f);		// the next period's cost
		Assert.True(slot.LocalDataCostCheck());
		for (int i = 1; i <= 21; i++)
			slot.UpdateSlot(User.myInfo.hasUnits[i], 65f);		// all in the third period, past the two before: 21 > 20
		Assert.False(slot.LocalDataCostCheck());
	}
}
