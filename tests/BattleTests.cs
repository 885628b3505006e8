extern alias StandIn;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using GameServer = StandIn::GameServer;

public class BattleTests
{
	// A player with the tutorial deck's units in slots 0..5, a hero, items 1..6 owned, stage 5 cleared, stars and gold.
	const string UserJson = @"{""user"":{""id"":7,""username"":""tester"",""level"":10,""tutorial"":true,
		""hasUnits"":[{""id"":11,""unitId"":1,""level"":5},{""id"":12,""unitId"":3,""level"":5},{""id"":13,""unitId"":23,""level"":5},
			{""id"":14,""unitId"":24,""level"":5},{""id"":15,""unitId"":41,""level"":5},{""id"":16,""unitId"":46,""level"":5}],
		""unitSlot"":{""id"":1,""slots"":[{""orderNumber"":0,""hasUnit"":{""id"":11}},{""orderNumber"":1,""hasUnit"":{""id"":12}},
			{""orderNumber"":2,""hasUnit"":{""id"":13}},{""orderNumber"":3,""hasUnit"":{""id"":14}}]},
		""hasItems"":[{""id"":1,""itemId"":1,""hasCount"":3},{""id"":2,""itemId"":2,""hasCount"":3},{""id"":3,""itemId"":3,""hasCount"":3},
			{""id"":4,""itemId"":4,""hasCount"":3},{""id"":5,""itemId"":5,""hasCount"":3},{""id"":6,""itemId"":6,""hasCount"":3}],
		""hasSummons"":[{""id"":21,""unitId"":4001}],
		""userStage"":{""clearStageId"":5,""stageScores"":[3,3,3,3,3],""gmSuccessStageIds"":[]},
		""userTactic"":{""energyCharge"":1,""maxEnergy"":1,""hitPoint"":1,""attack"":1,""leadership"":1,""gatherGold"":1,""gatherExp"":1,""coolTime"":1},
		""wealth"":{""star"":10,""gold"":5000,""stone"":10}}}";

	static void SignIn()
	{
		AssetManager.LoadTable();
		User.UpdateMyInfo(new JSONObject(UserJson));
	}

	// The scene path of SceneManager.LoadALevel for Ingame: LoadStageData, then StartStageManager.
	static StageManager PlayScene(int stageId)
	{
		Stage.SelectStage(StageTable.stageDataList[stageId]);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Ingame");
		Engine.Frame();
		StageManager stage = StageManager.Instance;
		stage.StartCoroutine(stage.LoadStageData());
		Engine.Run(2f, () => stage.currentState == StageManager.StageState.Ready);
		stage.StartStageManager();
		return stage;
	}

	// J13: the team, an item, a friend and a summon chosen, the stage started on the server and the Ingame scene entered;
	// with no star left the start is refused.
	[Fact]
	public void AStageIsPreparedAndStarted()
	{
		TestEnv.Reset();
		var server = TestServer.Start();
		server.user["hasSummons"] = JsonNode.Parse(@"[{""id"":31,""unitId"":4001,""level"":1}]");
		server.user["friends"] = JsonNode.Parse(@"[{""id"":9,""username"":""friend"",""level"":5,""lastCall"":""20260101000000"",
			""unitSlot"":{""id"":2,""slots"":[{""orderNumber"":0,""hasUnit"":{""id"":91,""unitId"":23,""level"":5}}]}}]");
		TestServer.LogIn();
		User.UserInfo me = User.myInfo;
		int refreshed = 0;
		me.UpdateDetailInfo(LobbyUIManager.LobbyState.Friends, ok => refreshed++);
		me.UpdateDetailInfo(LobbyUIManager.LobbyState.GameStart, ok => refreshed++);
		Engine.Run(5f, () => refreshed == 2);
		me.friends[9].UpdateDetailInfo(ok => refreshed++);
		Engine.Run(5f, () => refreshed == 3);

		bool teamDone = false;
		EquipSlot.EquipUnit(new List<int> { 3 }, new List<Unit> { me.hasUnits[1] }, (status, data) => teamDone = true);
		Engine.Run(5f, () => teamDone);
		Assert.Equal(1, me.equipSlot.unitSlots[3].unitID);

		me.equipSlot.EquipItem(0, me.hasItems[2]);
		Assert.Equal(2, PlayerPrefsManager.GetEquipItemId(0));
		me.equipSlot.EquipHelper(me.friends[9]);
		me.equipSlot.EquipSummon(me.hasSummons[31]);
		int gold = me.wealth.gold, star = me.wealth.star;

		Stage.SelectStage(StageTable.stageDataList[1]);
		JSONObject answer = null;
		User.GameStart((status, data) => { answer = data; SceneManager.LoadIngameScene(); });
		Engine.Run(5f, () => answer != null);
		Assert.True(answer.GetBoolean("success"));
		Assert.Equal(star - 1, me.wealth.star);
		Assert.Equal(gold - ItemTable.itemDataList[2].price, me.wealth.gold);

		Engine.Run(15f, () => StageManager.Instance != null && StageManager.Instance.currentState == StageManager.StageState.Play);
		Assert.Equal(StageManager.StageState.Play, StageManager.Instance.currentState);
		Assert.True(IngameUIManager.Instance.OnClickFriend());
		Assert.True(IngameUIManager.Instance.OnClickSummon());
		Assert.Contains(ObjectManager.Instance.activePlayerUnitList, u => u.unitItem.unitID == 23);
		Assert.Contains(ObjectManager.Instance.activePlayerUnitList, u => u.unitItem.unitID == 4001);

		server.user["wealth"]["star"] = 0;
		answer = null;
		User.GameStart((status, data) => answer = data);
		Engine.Run(5f, () => answer != null);
		Assert.False(answer.GetBoolean("success"));
		Assert.Equal(GameServer.StatusNoStar, answer.GetInt("status"));
		TestServer.Stop();
	}

	[Fact]
	public void AStageIsPlayedToItsResult()
	{
		TestEnv.Reset();
		SignIn();
		User.myInfo.equipSlot.EquipItem(0, User.myInfo.hasItems[2]);
		StageManager stage = PlayScene(4);
		Engine.Run(3f, () => stage.currentState == StageManager.StageState.Play);
		Assert.Equal(StageManager.StageState.Play, stage.currentState);
		var seen = new System.Collections.Generic.List<UnitObject>();
		ObjectManager.Instance.OnRespawnUnit += u => { if (!seen.Contains(u)) seen.Add(u); };
		int died = 0; int captured = 0; bool item = false;
		var states = new System.Collections.Generic.HashSet<string>();
		Engine.Run(300f, () => {
			for (int i = 0; i < 6; i++) IngameUIManager.Instance.OnClickRespawnUnit(i);
			if (!item && ObjectManager.Instance.activeEnemyUnitList.Count > 0) item = IngameUIManager.Instance.OnClickItem(0);
			foreach (var u in seen) states.Add(u.name + ":" + u.currentState);
			foreach (var t in ObjectManager.Instance.towerObjects) if (t.currentCamp == TObject.CampType.Player) captured++;
			return stage.isEnd; });
		foreach (var u in seen) if (!u.isLive) died++;
		System.Console.WriteLine("result " + stage.result + " t=" + Time.time + " seen " + seen.Count + " died " + died + " captured " + captured + " item " + item + " capCount " + stage.captureCount + " base " + ObjectManager.Instance.playerBaseCamp.baseCampData.currentHitPoint + "/" + ObjectManager.Instance.enemyBaseCamp.baseCampData.currentHitPoint);
		System.Console.WriteLine(string.Join(" ", states));
		Assert.True(stage.isEnd);
	}
}
