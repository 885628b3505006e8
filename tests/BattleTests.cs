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
			{""orderNumber"":2,""hasUnit"":{""id"":13}},{""orderNumber"":3,""hasUnit"":{""id"":14}},{""orderNumber"":4,""hasUnit"":{""id"":16}}]},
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

	// The team, an item, a friend and a summon chosen, the stage started on the server and the Ingame scene entered;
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
		Assert.Equal(GameServer.StatusStar, answer.GetInt("status"));
		TestServer.Stop();
	}

	// Stage 4 (capture, two towers): the flag carrier (46) takes the towers while the others walk and fight, a fire
	// ball is used (a second use refused), and the stage ends on its own in a win by capture.
	[Fact]
	public void AStageIsPlayedToItsResult()
	{
		TestEnv.Reset();
		SignIn();
		User.myInfo.equipSlot.EquipItem(0, User.myInfo.hasItems[2]);
		StageManager stage = PlayScene(4);
		Engine.Run(3f, () => stage.currentState == StageManager.StageState.Play);
		Assert.Equal(StageManager.StageState.Play, stage.currentState);

		var seen = new HashSet<string>();
		Engine.Run(300f, () => {
			IngameUIManager.Instance.OnClickRespawnUnit(4);
			if (Time.time > 20f)
				for (int i = 0; i < 4; i++)
					IngameUIManager.Instance.OnClickRespawnUnit(i);
			if (ObjectManager.Instance.activeEnemyUnitList.Count > 0 && stage.useItemId.Count == 0)
				Assert.True(IngameUIManager.Instance.OnClickItem(0));
			foreach (UnitObject unit in ObjectManager.Instance.activePlayerUnitList)
				seen.Add("player " + unit.currentState);
			foreach (UnitObject unit in ObjectManager.Instance.activeEnemyUnitList)
				seen.Add("enemy " + unit.currentState);
			return stage.isEnd;
		});

		Assert.Equal(StageManager.StageResult.Win, stage.result);
		Assert.True(ObjectManager.Instance.enemyBaseCamp.isLive);
		Assert.All(ObjectManager.Instance.towerObjects, tower => Assert.Equal(TObject.CampType.Player, tower.currentCamp));
		Assert.Subset(seen, new HashSet<string> { "player FSM_STATE_ID_MOVE", "player FSM_STATE_ID_ATTACK", "player FSM_STATE_ID_CLIMB", "enemy FSM_STATE_ID_DIE" });
		Assert.Equal(new List<int> { 2 }, stage.useItemId);
		Assert.False(IngameUIManager.Instance.OnClickItem(0));
		// the carriers that climbed a tower went back to the pool and left the flag list
		Assert.All(ObjectManager.Instance.activeFlagUnitList, unit => Assert.True(unit.enabled));
	}

	// The tutorial stage 1001: the fixed deck of the synopsis, played to its end.
	[Fact]
	public void TheTutorialStageIsPlayedWithItsFixedDeck()
	{
		TestEnv.Reset();
		SignIn();
		Synopsys.showSynopsys = true;
		try
		{
			StageManager stage = PlayScene(1001);
			RespawnInfo[] deck = ObjectManager.Instance.playerBaseCamp.respawnInfos;
			Assert.Equal(new[] { 47, 23, 24, 48, 46, 41 }, System.Array.ConvertAll(deck, info => info.unitID));
			// at the last leadership level (20): each unit's energy less the leadership rate
			float leadership = 1f - CommanderTable.baseCommanderData.TaticLeaderShipRate;
			Assert.All(deck, info => Assert.Equal(Mathf.RoundToInt(info.unitItem.GetSpendResource() * leadership), info.price));
			Engine.Run(300f, () => {
				for (int i = 0; i < deck.Length; i++)
					IngameUIManager.Instance.OnClickRespawnUnit(i);
				return stage.isEnd;
			});
			Assert.Equal(StageManager.StageResult.Win, stage.result);
		}
		finally
		{
			Synopsys.showSynopsys = false;
		}
	}

	static UnitObject Place(TObject baseCamp, int unitId, float x)
	{
		UnitObject unit = ObjectManager.Instance.RespawnUnit(baseCamp, unitId, 5, 0);
		unit.cachedTransform.position = new Vector3(x, unit.cachedTransform.position.y, unit.cachedTransform.position.z);
		return unit;
	}

	// Targeting: the first enemy within range in front, self, the allies, and the units within an area around a point.
	[Fact]
	public void TargetsAreTheFirstInRangeOrTheUnitsInTheArea()
	{
		TestEnv.Reset();
		SignIn();
		PlayScene(1);
		ObjectManager objects = ObjectManager.Instance;
		UnitObject player = Place(objects.playerBaseCamp, 1, 10f);
		UnitObject near = Place(objects.enemyBaseCamp, 1001, 13f);
		UnitObject far = Place(objects.enemyBaseCamp, 1001, 30f);
		objects.UpdateFirstUnit();

		Assert.Same(near, objects.GetTargetUnit(player, new EKTargetInfo(EKTargetGroup.Enemy, EKTargetType.Foward, 10f)));
		Assert.Null(objects.GetTargetUnit(player, new EKTargetInfo(EKTargetGroup.Enemy, EKTargetType.Foward, 0.5f)));
		Assert.Same(player, objects.GetTargetUnit(player, new EKTargetInfo(EKTargetGroup.Self)));
		Assert.Same(player, objects.GetTargetUnit(near, new EKTargetInfo(EKTargetGroup.Enemy, EKTargetType.Foward, 10f)));

		List<TObject> inArea = objects.GetAreaInUnits(TObject.CampType.Enemy, 4f, 13f);
		Assert.Contains(near, inArea);
		Assert.DoesNotContain(far, inArea);
		Assert.Contains(objects.enemyBaseCamp, objects.GetAreaInUnits(TObject.CampType.Enemy, 4f, objects.enemyBaseCamp.cachedTransform.position.x));
		Assert.Empty(objects.GetAreaInUnits(TObject.CampType.Player, 4f, 30f));

		// an area skill of two hits (a fire ball's) deals each unit in its area the same half
		UnitObject second = Place(objects.enemyBaseCamp, 1001, 13.5f);
		int nearHitPoint = near.unitObjData.currentHitPoint, secondHitPoint = second.unitObjData.currentHitPoint;
		player.HitSkill(new EKSkillDataWrapper(EKSkillTable.GetSkillData("fireball")), null, near.cachedTransform.position, 1, 2);
		Assert.True(nearHitPoint > near.unitObjData.currentHitPoint);
		Assert.Equal(nearHitPoint - near.unitObjData.currentHitPoint, secondHitPoint - second.unitObjData.currentHitPoint);
	}

	// Damage and skills: the attack aura doubles a unit's attack for its time, the defence aura takes 80% off the damage,
	// a direct hit ignores it.
	[Fact]
	public void AurasChangeAttackAndDamageForTheirTime()
	{
		TestEnv.Reset();
		SignIn();
		StageManager stage = PlayScene(1);
		Engine.Run(3f, () => stage.currentState == StageManager.StageState.Play);
		UnitObject unit = Place(ObjectManager.Instance.playerBaseCamp, 23, 5f);
		int attack = unit.unitObjData.attack;

		stage.ChangeSubState(StageManager.StageSubState.PlayerAttackAura, 5f);
		stage.ChangeSubState(StageManager.StageSubState.PlayerDefenceAura, 5f);
		Assert.Equal(attack * 2, unit.unitObjData.attack);
		Assert.Equal(20, unit.OnDamage(100));
		Assert.Equal(100, unit.OnDamage(100, false, true));

		Engine.Run(5.5f);
		Assert.Equal(attack, unit.unitObjData.attack);
		Assert.Equal(100, unit.OnDamage(100));
		Assert.False(stage.CheckSubState(StageManager.StageSubState.PlayerAttackAura));

		// the base camp's cannon: a charged shot thrown at the first enemy hits it once with the camp's attack
		BaseCampObject baseCamp = ObjectManager.Instance.playerBaseCamp;
		unit.OnDamage(unit.unitObjData.currentHitPoint, false, true);
		UnitObject enemy = Place(ObjectManager.Instance.enemyBaseCamp, 1003, 20f);
		Engine.Run(60f, () => baseCamp.attackCount > 0);
		int hitPoint = enemy.unitObjData.currentHitPoint;
		Assert.True(IngameUIManager.Instance.OnClickCannon());
		Engine.Run(3f, () => enemy.unitObjData.currentHitPoint < hitPoint);
		Assert.Equal(hitPoint - baseCamp.baseCampData.attack, enemy.unitObjData.currentHitPoint);

		// an aura used again after the stage's reset lasts its own time, not the time left of the one before
		stage.ChangeSubState(StageManager.StageSubState.PlayerAttackAura, 5f);
		stage.ResetSubState();
		stage.ChangeSubState(StageManager.StageSubState.PlayerAttackAura, 10f);
		Engine.Run(5.5f);
		Assert.True(stage.CheckSubState(StageManager.StageSubState.PlayerAttackAura));
	}

	// Capture: a capture stage is won when every tower is the player's (not before); other stages are not; in PVP at
	// the time limit the side with more towers wins, equal is a draw.
	[Theory]
	[InlineData(4, 1, 0, false, StageManager.StageResult.None)]
	[InlineData(4, 2, 0, false, StageManager.StageResult.Win)]
	[InlineData(3, 2, 0, false, StageManager.StageResult.None)]
	[InlineData(3001, 1, 1, true, StageManager.StageResult.Draw)]
	[InlineData(3001, 0, 1, true, StageManager.StageResult.Lose)]
	public void TowersDecideACaptureStage(int stageId, int playerTowers, int enemyTowers, bool isTimeOver, StageManager.StageResult result)
	{
		TestEnv.Reset();
		SignIn();
		StageManager stage = PlayScene(stageId);
		TowerObject[] towers = ObjectManager.Instance.towerObjects;
		for (int i = 0; i < towers.Length; i++)
			towers[i].SetCampType(i < playerTowers ? TObject.CampType.Player : i < playerTowers + enemyTowers ? TObject.CampType.Enemy : TObject.CampType.None);

		ObjectManager.Instance.CheckCaptureWin(isTimeOver);
		Assert.Equal(result, stage.result);
		Assert.Equal(result != StageManager.StageResult.None, stage.isEnd);
		if (stageId == 4)
			Assert.Equal(string.Format("[05d3ae]{0}[-]/2", playerTowers), IngameUIManager.Instance.towerMissionUI.descLabel.text);
	}

	// Respawn: each deck unit's cool-down and cost follow the cool-time and leadership tactics, a summon in the deck is
	// not respawned from the base; a respawn spends its cost and the slot waits its cool-down.
	[Fact]
	public void RespawnCostsAndCoolDownsFollowTheTactics()
	{
		TestEnv.Reset();
		SignIn();
		User.myInfo.equipSlot.unitSlots[5] = new Unit(-1, 4001, 1, 0, 0);
		RespawnInfo[] low = User.GetRespawnInfos();
		User.UpdateMyInfo(new JSONObject(@"{""user"":{""userTactic"":{""leadership"":10,""coolTime"":10}}}"));
		RespawnInfo[] high = User.GetRespawnInfos();
		Assert.Null(low[5]);
		Assert.True(high[0].price < low[0].price);
		Assert.True(high[0].respawnTime < low[0].respawnTime);
		Assert.Equal(User.myInfo.equipSlot.unitSlots[0].GetSpendResource(), low[0].price);

		StageManager stage = PlayScene(1);
		Engine.Run(3f, () => stage.currentState == StageManager.StageState.Play);
		BaseCampObject baseCamp = ObjectManager.Instance.playerBaseCamp;
		RespawnInfo info = baseCamp.respawnInfos[0];
		Engine.Run(30f, () => baseCamp.energy >= 2 * info.price);
		float energy = baseCamp.energy;
		Assert.NotNull(IngameUIManager.Instance.OnClickRespawnUnit(0));
		Assert.Equal(energy - info.price, baseCamp.energy, 1);
		Assert.Null(IngameUIManager.Instance.OnClickRespawnUnit(0));
		Engine.Run(info.respawnTime + 0.5f);
		Assert.NotNull(IngameUIManager.Instance.OnClickRespawnUnit(0));
	}

	// A thrower's attack lands once, when its bullet arrives; a swinger's once, on the animation's hit: each drop of the
	// target's hit points is one attack (or one special attack), the next a whole attack later.
	[Theory]
	[InlineData(3)]
	[InlineData(1)]
	public void AnAttackLandsOnce(int unitId)
	{
		TestEnv.Reset();
		SignIn();
		StageManager stage = PlayScene(1);
		Engine.Run(3f, () => stage.currentState == StageManager.StageState.Play);
		UnitObject attacker = Place(ObjectManager.Instance.playerBaseCamp, unitId, 10f);
		UnitObject target = Place(ObjectManager.Instance.enemyBaseCamp, 1003, 15f);
		var drops = new List<int>();
		var times = new List<float>();
		int hitPoint = target.unitObjData.currentHitPoint;
		Engine.Run(6f, () => {
			if (target.unitObjData.currentHitPoint != hitPoint)
			{
				drops.Add(hitPoint - target.unitObjData.currentHitPoint);
				times.Add(Time.time);
			}
			hitPoint = target.unitObjData.currentHitPoint;
			return drops.Count == 3;
		});

		Assert.Equal(3, drops.Count);
		Assert.All(drops, drop => Assert.Contains(drop, new[] { attacker.unitObjData.attack, attacker.unitObjData.specialAttack }));
		Assert.True(times[1] - times[0] > 0.5f && times[2] - times[1] > 0.5f);
	}
}
