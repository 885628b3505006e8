extern alias StandIn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using GameServer = StandIn::GameServer;

public class EconomyTests : IDisposable
{
	// the player logs out of the game and HSP (User.myInfo gone, no loading left), as the next test's player has not
	// logged in yet
	public void Dispose()
	{
		if (User.myInfo == null)
			return;
		User.Logout();
		Engine.Run(5f, () => User.myInfo == null && !Loading.isEnable);
	}

	// the stand-in's stored player (past the tutorial) changed by seed, the tables loaded and the player logged in
	static GameServer LogIn(Action<JsonObject> seed = null)
	{
		TestEnv.Reset();
		GameServer server = TestServer.Start();
		server.user["tutorial"] = true;
		if (seed != null)
			seed(server.user);
		AssetManager.LoadTable();
		TestServer.LogIn();
		return server;
	}

	// a public call of the game, answered (after the transport applied the answer)
	static JSONObject Call(Action<JSON.CallbackJSON> call)
	{
		JSONObject answer = null;
		call((status, data) => answer = data);
		Engine.Run(5f, () => answer != null);
		Assert.NotNull(answer);
		return answer;
	}

	static void Refresh(LobbyUIManager.LobbyState state)
	{
		bool done = false;
		User.myInfo.UpdateDetailInfo(state, ok => done = true, true);
		Engine.Run(5f, () => done);
	}

	static JsonNode Json(string text)
	{
		return JsonNode.Parse(text);
	}

	// A tactic one level up for its price; the base camp's figures follow; the next level's price is not affordable
	[Fact]
	public void TacticLevelUpRaisesTheBaseCampHitPoint()
	{
		LogIn(user => user["wealth"]["freeGold"] = 250);
		User.UserInfo me = User.myInfo;
		int hitPoint = me.GetBaseCampObjectData().hitPoint;

		Assert.True(Call(cb => Tactic.TacticLevelUp(TacticsObjectData.TacticsType.hitPoint, cb)).GetBoolean("success"));
		Assert.Equal(2, me.tactic.GetTacticLevel(TacticsObjectData.TacticsType.hitPoint));
		Assert.Equal(CommanderTable.baseCommanderData.GetHitPointForLevel(2), me.GetBaseCampObjectData().hitPoint);
		Assert.True(me.GetBaseCampObjectData().hitPoint > hitPoint);
		Assert.Equal(150, me.wealth.gold);

		JSONObject refused = Call(cb => Tactic.TacticLevelUp(TacticsObjectData.TacticsType.hitPoint, cb));
		Assert.Equal(GameServer.StatusGold, refused.GetInt("status"));
		Assert.Equal(2, me.tactic.GetTacticLevel(TacticsObjectData.TacticsType.hitPoint));
		Assert.Equal(150, me.wealth.gold);
	}

	// A drawn unit and rune are owned, collected and marked new; a draw not affordable gives nothing
	[Fact]
	public void DrawnUnitAndRuneAreOwnedAndCollected()
	{
		LogIn(user => {
			user["wealth"]["freeGold"] = 2000;
			user["wealth"]["freeStone"] = 30;
		});
		User.UserInfo me = User.myInfo;
		Assert.False(me.isNewCollect);
		int team = me.hasUnits.Count;

		JSONObject drawn = Call(cb => Unit.DrawUnit(3, false, cb));
		Unit unit = me.hasUnits.Values.Single(owned => owned.id > team);
		Assert.Contains(unit.unitID, SlotMachineTable.itemDataList[3].pool);
		Assert.Equal(unit.id, drawn.GetJSONObject("takeUnit").GetInt("id"));
		Assert.True(me.unitCollectIds.ContainsKey(unit.unitID));
		Assert.True(me.isNewCollect);

		Call(cb => Rune.DrawRune(1, false, cb));
		Rune rune = me.hasRune.Values.Single();
		Assert.Contains(rune.runeData.id, new[] { 1, 2, 3, 4 });
		Assert.True(me.runeCollectIds.ContainsKey(rune.runeData.id));
		Assert.True(me.isNewRuneCollect);
		Assert.Equal(0, me.wealth.gold);
		Assert.Equal(0, me.wealth.stone);

		Assert.Equal(GameServer.StatusStone, Call(cb => Unit.DrawUnit(3, false, cb)).GetInt("status"));
		Assert.Equal(team + 1, me.hasUnits.Count);
	}

	static JsonNode Units(params int[] unitIds)
	{
		return new JsonArray(unitIds.Select((unitId, i) => Json("{\"id\":" + (i + 1) + ",\"unitId\":" + unitId + ",\"level\":1,\"reinforcement\":0,\"exp\":" + (i == 1 ? 500 : 0) + "}")).ToArray());
	}

	// Feeding, combining, selling and placing units, as the client's previews say; buying the team's sixth slot in the
	// lobby with free then paid stones, once; a unit no longer owned is not sold again
	[Fact]
	public void UnitsAreFedCombinedSoldAndPlaced()
	{
		GameServer server = LogIn(user => {
			user["hasUnits"] = Units(1, 1, 1, 2, 3, 23);
			user["unitSlot"] = Json("{\"id\":1,\"slotNumber\":5,\"slots\":[]}");
			user["wealth"]["freeGold"] = 100;
			user["wealth"]["freeStone"] = 10;
			user["wealth"]["stone"] = 55;
		});
		User.UserInfo me = User.myInfo;
		Unit target = me.hasUnits[1], material = me.hasUnits[2];
		Assert.Equal(5, me.equipSlot.slotNumber);

		Unit preview = target.GetLevelUPResult(material);
		Assert.Equal(1450, material.GetMixExp(target));
		JSONObject fed = Call(cb => Unit.EarnExp(target, material, cb));
		Assert.True(fed.GetBoolean("success"), fed.ToString());
		Assert.Equal(preview.level, me.hasUnits[1].level);
		Assert.Equal(5, me.hasUnits[1].level);
		Assert.Equal(preview.exp, me.hasUnits[1].exp);
		Assert.False(me.hasUnits.ContainsKey(2));
		Assert.Equal(0, me.wealth.gold);

		Assert.Equal(100, target.GetReinforcementRate(me.hasUnits[3]));
		Assert.Equal(50, target.GetReinforcementRate(me.hasUnits[4]));
		Assert.Equal(0, me.hasUnits[6].GetReinforcementRate(me.hasUnits[4]));
		JSONObject combined = Call(cb => Unit.CombineUnit(me.hasUnits[1], me.hasUnits[3], cb));
		Assert.Equal(1, combined.GetJSONObject("takeUnit").GetInt("id"));
		Assert.Equal(1, me.hasUnits[1].reinforcement);
		Assert.False(me.hasUnits.ContainsKey(3));

		Call(cb => EquipSlot.EquipUnit(new List<int> { 0, 1 }, new List<Unit> { me.hasUnits[1], me.hasUnits[5] }, cb));
		Assert.Same(me.hasUnits[5], me.equipSlot.unitSlots[1]);
		Assert.Equal(5, me.equipSlot.unitSlots[0].level);

		Unit sold = me.hasUnits[4];
		JSONObject sale = Call(cb => Unit.SellUnit(sold, cb));
		Assert.Equal(sold.GetSellPrice(), sale.GetInt("rewardGold"));
		int gold = me.hasUnits[5].GetSellPrice() + me.hasUnits[6].GetSellPrice();
		Call(cb => Unit.SellUnits(new List<Unit> { me.hasUnits[5], me.hasUnits[6] }, cb));
		Assert.Equal(sold.GetSellPrice() + gold, me.wealth.gold);
		Assert.Equal(new[] { 1 }, me.hasUnits.Keys.ToArray());
		Refresh(LobbyUIManager.LobbyState.MyTeam);
		Assert.Null(me.equipSlot.unitSlots[1]);

		Assert.Equal(GameServer.StatusNotFound, Call(cb => Unit.SellUnit(sold, cb)).GetInt("status"));
		Assert.Equal(sold.GetSellPrice() + gold, me.wealth.gold);

		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.MyTeam);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
		Engine.Run(0.5f);
		EquipSlot.BuySlot();
		Engine.Run(5f, () => me.equipSlot.slotNumber == 6);
		Assert.Equal(6, me.equipSlot.slotNumber);
		Assert.Equal(0, me.wealth.freeStone);
		Assert.Equal(35, me.wealth.paidStone);
		// the slot's purchase limit keeps the team within the six slots the game holds
		EquipSlot.BuySlot();
		Engine.Run(5f, () => InfoPopup.Instance != null);
		Assert.Equal(new[] { 6, 35 }, new[] { (int)server.user["unitSlot"]["slotNumber"], me.wealth.paidStone });
	}

	// The leading hero, a rune equipped on it, runes reinforced, mixed into a higher grade and sold; a reinforcement
	// not affordable changes nothing
	[Fact]
	public void HeroLeadsWearsRunesAndRunesAreReinforcedMixedAndSold()
	{
		LogIn(user => {
			user["hasHeros"] = Json("[{\"id\":1,\"unitId\":5001,\"level\":1,\"reinforcement\":0,\"exp\":0,\"equipSlot\":[]},{\"id\":2,\"unitId\":5002,\"level\":1,\"reinforcement\":0,\"exp\":0,\"equipSlot\":[]}]");
			user["hasRunes"] = new JsonArray(new[] { 1, 1, 2, 2, 5, 1 }.Select((runeId, i) => Json("{\"id\":" + (i + 1) + ",\"userId\":1,\"runeId\":" + runeId + ",\"reinforce\":0}")).ToArray());
			user["wealth"]["freeGold"] = 100;
		});
		User.UserInfo me = User.myInfo;
		Refresh(LobbyUIManager.LobbyState.MyHero);
		Assert.Equal(6, me.hasRune.Count);

		Call(cb => User.EquipHero(me.hasHero[2], cb));
		Assert.Same(me.hasHero[2], me.heroSlot);
		Call(cb => me.heroSlot.EquipRune(1, me.hasRune[5], cb));
		Assert.Same(me.hasRune[5], me.heroSlot.equipRune[1]);

		Assert.True(Call(cb => Rune.Reinforcement(me.hasRune[1], me.hasRune[2], cb)).GetBoolean("success"));
		Assert.Equal(1, me.hasRune[1].reinforcement);
		Assert.False(me.hasRune.ContainsKey(2));
		Assert.Equal(0, me.wealth.gold);
		Assert.Equal(GameServer.StatusGold, Call(cb => Rune.Reinforcement(me.hasRune[1], me.hasRune[6], cb)).GetInt("status"));
		Assert.True(me.hasRune.ContainsKey(6));

		Call(cb => Rune.Mix(me.hasRune[3], me.hasRune[4], cb));
		Rune mixed = me.hasRune.Values.Single(rune => rune.id > 6);
		Assert.Equal(2, mixed.GetGrade());
		Assert.True(me.runeCollectIds.ContainsKey(mixed.runeId));
		Assert.False(me.hasRune.ContainsKey(3) || me.hasRune.ContainsKey(4));

		int gold = me.hasRune[6].GetSellPrice() + me.hasRune[1].GetSellPrice() + me.hasRune[5].GetSellPrice();
		Assert.Equal(me.hasRune[6].GetSellPrice(), Call(cb => Rune.SellRune(me.hasRune[6], cb)).GetInt("rewardGold"));
		Call(cb => Rune.SellRunes(new List<Rune> { me.hasRune[1], me.hasRune[5] }, cb));
		Assert.Equal(gold, me.wealth.gold);
		Assert.Equal(new[] { mixed.id }, me.hasRune.Keys.ToArray());
		Refresh(LobbyUIManager.LobbyState.MyHero);
		Assert.Null(me.heroSlot.equipRune[1]);
	}

	// A complete collection's reward once, with the new marks of units, enemies and runes newly collected; an
	// incomplete collection gives nothing
	[Fact]
	public void CompleteCollectionGivesItsRewardOnceAndMarksNewCollects()
	{
		GameServer server = LogIn(user => user["unitCollects"] = Json("[1,2]"));
		User.UserInfo me = User.myInfo;
		Assert.Equal(GameServer.StatusInvalid, Call(cb => User.RequestCollectReward(0, cb)).GetInt("status"));
		Assert.Empty(me.userCollectIds);

		// a battle's capture and a draw brought unit 3, enemy 1002 and rune 1 to the stored player
		server.user["unitCollects"] = Json("[1,2,3,1002]");
		server.user["runeCollects"] = Json("[1]");
		Assert.True(Call(cb => User.RequestCollectReward(0, cb)).GetBoolean("success"));
		Assert.Equal(new List<int> { 0 }, me.userCollectIds);
		Assert.Equal(20, me.wealth.stone);
		Assert.True(me.isNewCollect && me.isNewEnemyCollect && me.isNewRuneCollect);
		Assert.True(me.unitCollectIds[3]);

		me.isNewCollect = false;
		Assert.False(me.unitCollectIds[3]);
		Assert.True(me.unitCollectIds[1002]);
		me.isNewRuneCollect = false;
		Assert.False(me.runeCollectIds[1]);
		Assert.Equal(GameServer.StatusReceived, Call(cb => User.RequestCollectReward(0, cb)).GetInt("status"));
		Assert.Equal(20, me.wealth.stone);
	}

	// Products bought with free then paid stones within their limits, the wallet shown free and paid; a store
	// product is delivered only when the store's purchase is paid
	[Fact]
	public void ProductsAreBoughtWithinLimitsAndStoreProductsOnlyWhenPaid()
	{
		LogIn(user => {
			user["wealth"]["freeStone"] = 5;
			user["wealth"]["stone"] = 400;
		});
		User.UserInfo me = User.myInfo;
		Call(cb => Wealth.BuyProduct(101, cb));
		Assert.Equal(2000, me.wealth.gold);
		Assert.Equal(0, me.wealth.freeStone);
		Assert.Equal(395, me.wealth.paidStone);

		ProductData package = ProductTable.GetProductData(1102);
		for (int i = 0; i < 3; i++)
		{
			Assert.True(me.IsBuyProduct(package));
			Call(cb => Wealth.BuyProduct(1102, cb));
		}
		Assert.Equal(3, me.hasRune.Values.Count(rune => rune.runeId == 1));
		Assert.Equal(GameServer.StatusLimit, Call(cb => Wealth.BuyProduct(1102, cb)).GetInt("status"));
		Assert.Equal(95, me.wealth.stone);
		// the purchase history comes with the next login (or draw)
		Call(cb => User.Login(cb));
		Assert.Equal(3, me.PurchaseCount(1102));
		Assert.False(me.IsBuyProduct(package));

		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.None);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
		Engine.Run(0.2f);
		EarthKeeperPopupUI.ShowPurchaseInfoPopup(LobbyUIManager.Instance.uiCamera.transform);
		PurchaseInfoPopup wallet = UnityEngine.Object.FindObjectOfType<PurchaseInfoPopup>();
		Assert.Equal("2000", wallet.freeGold.text);
		Assert.Equal("0", wallet.paidGold.text);
		Assert.Equal("95", wallet.paidCash.text);

		ProductData stones = ProductTable.GetProductData(201);
		bool? paid = null;
		SA_Singleton<BillingManager>.Instance.BuyItem(stones.data, (ok, message) => paid = ok);
		Engine.Run(5f, () => paid != null);
		Assert.False(paid);
		Assert.Equal(95, me.wealth.stone);

		NE.Hsp.HspNativeBridge.PurchasePaid = true;
		JSONObject delivered = null;
		SA_Singleton<BillingManager>.Instance.BuyItem(stones.data, (ok, message) => {
			if (ok)
				Wealth.DeliveryProduct(stones.id, false, (status, data) => delivered = data);
		});
		Engine.Run(5f, () => delivered != null);
		Assert.True(delivered.GetBoolean("success"));
		Assert.Equal(105, me.wealth.paidStone);
	}

	// Stars come back one per charge time (15 minutes) up to five, on the server from the wallet's last change (a
	// refresh goes on counting) and on the device between answers; gold and stones are free plus paid. An ad's
	// reward once.
	[Fact]
	public void StarsRegenerateUpToFiveAndAnAdRewardsOnce()
	{
		GameServer server = LogIn(user => {
			user["wealth"]["freeGold"] = 100;
			user["wealth"]["gold"] = 50;
		});
		Wealth wallet = User.myInfo.wealth;
		Assert.Equal(4, wallet.star);		// the seed's: the fifth in 15 minutes
		Assert.InRange(wallet.RemainTime(), 14 * 60000, 15 * 60000);
		// two stars spent 20 minutes ago: one is back, the next in 10 minutes
		server.user["wealth"]["star"] = 2;
		server.user["wealth"]["lastUpdated"] = DateTime.UtcNow.AddMinutes(-20).ToString("yyyyMMddHHmmss");
		Refresh(LobbyUIManager.LobbyState.Main);
		Assert.Equal(3, wallet.star);
		Assert.InRange(wallet.RemainTime(), 9 * 60000, 10 * 60000);
		Timef.timestamp += 10 * 60000;
		Assert.Equal(new[] { 4, 4 }, new[] { wallet.star, wallet.star });
		Timef.timestamp += 15 * 60000;
		Assert.Equal(new[] { 5, 5 }, new[] { wallet.star, wallet.star });
		Assert.Equal(0L, wallet.RemainTime());
		Assert.Equal(150, wallet.gold);
		Assert.Equal(10, wallet.stone);

		Call(cb => User.RequestADReward("lobby", cb));
		Assert.Equal(15, wallet.stone);
		Assert.Equal(GameServer.StatusReceived, Call(cb => User.RequestADReward("lobby", cb)).GetInt("status"));
		Assert.Equal(15, wallet.stone);
	}

	// A message accepted is gone with its reward (then the entities of the kind granted), all the rest at once, a
	// friend point sent to a friend; a message already taken is not found
	[Fact]
	public void MessagesAreAcceptedWithTheirRewardsAndFriendPointsSent()
	{
		LogIn(user => {
			user["messages"] = Json("[{\"id\":1,\"text\":\"u\",\"takeType\":\"unit\",\"takeId\":23,\"takeNumber\":1},{\"id\":2,\"takeType\":\"gold\",\"takeNumber\":500},{\"id\":3,\"takeType\":\"friendPoint\",\"takeNumber\":10}]");
			user["friends"] = Json("[{\"id\":7,\"fullName\":\"f\",\"lastFriendShip\":\"20261201000000\"}]");
		});
		User.UserInfo me = User.myInfo;
		Refresh(LobbyUIManager.LobbyState.Main);
		Assert.Equal(3, me.messages.Count);
		Assert.Equal(TakeType.unit, me.messages[1].rewardType);

		JSONObject followUp = Call(cb => Message.AsseptMessage(1, cb));
		Assert.NotNull(followUp.GetJSONObject("user").Get("hasUnits"));
		Assert.Contains(me.hasUnits.Values, unit => unit.unitID == 23);
		Assert.True(me.unitCollectIds.ContainsKey(23));
		Assert.False(me.messages.ContainsKey(1));
		Assert.Equal(GameServer.StatusNotFound, Call(cb => Message.AsseptMessage(1, cb)).GetInt("status"));

		JSONObject all = Call(cb => Message.AsseptAllMessage(cb));
		Assert.Equal(2, all.GetJSONList("takes").Count);
		Assert.Empty(me.messages);
		Assert.Equal(1500, me.wealth.gold);
		Assert.Equal(10, me.wealth.friendPoint);

		Refresh(LobbyUIManager.LobbyState.Friends);
		Call(cb => Message.SendFP(me.friends[7], cb));
		Assert.True((Timef.time - me.friends[7].lastFriendShip).TotalMinutes < 1);
	}

	// The seed's daily mission (a stage played today) clears when today's record reaches its target and gives its
	// reward once; before, nothing
	[Fact]
	public void MissionClearsOnTodaysRecordAndGivesItsRewardOnce()
	{
		GameServer server = LogIn();
		User.UserInfo me = User.myInfo;
		Refresh(LobbyUIManager.LobbyState.Main);
		Mission mission = me.hasmissions[1];
		Assert.False(me.CheckMissionClear(mission));
		Assert.Equal(GameServer.StatusInvalid, Call(cb => Mission.AsseptReward(mission, cb)).GetInt("status"));
		Assert.Equal(10, me.wealth.stone);

		// a stage played today
		server.user["userRecord"]["today"]["playCount"] = 1;
		Refresh(LobbyUIManager.LobbyState.Main);
		Assert.True(mission.clear);
		Assert.True(me.isRewardMission(true));
		Assert.True(Call(cb => Mission.AsseptReward(mission, cb)).GetBoolean("success"));
		Refresh(LobbyUIManager.LobbyState.Main);
		Assert.Equal(15, me.wealth.stone);
		Assert.True(mission.acceptReward);
		Assert.False(me.isRewardMission());
	}

	// An achievement's grade reached gives its reward and moves on; the star reward's button accepts the star
	// achievement; a grade not reached gives nothing
	[Fact]
	public void AchievementGradesAndStarRewardsAreAccepted()
	{
		LogIn(user => {
			user["userRecord"]["total"]["reinforceCount"] = 3;
			user["userStage"]["stageScores"] = Json("[3,1]");
		});
		User.UserInfo me = User.myInfo;
		Refresh(LobbyUIManager.LobbyState.Main);
		Achievement mix = me.achievements[AchievementData.AchievementType.UnitMix];
		Assert.True(me.CheckAchievementClear(mix));
		Assert.True(Call(cb => Achievement.AsseptReward(mix, cb)).GetBoolean("success"));
		Assert.Equal(1, mix.grade);
		Assert.Equal(1100, me.wealth.gold);
		Assert.False(me.CheckAchievementClear(mix));
		Assert.Equal(GameServer.StatusInvalid, Call(cb => Achievement.AsseptReward(mix, cb)).GetInt("status"));
		Assert.Equal(1, mix.grade);

		LobbyUIManager.SetLobbyState(LobbyUIManager.LobbyState.None);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
		Engine.Run(0.2f);
		Assert.Equal(4, me.stage.GetStarScore());
		new GameObject("StarRewardObject").AddComponent<StarRewardObject>().OnClickAccept();
		Engine.Run(5f, () => me.achievements[AchievementData.AchievementType.Star].grade == 1);
		Assert.Equal(20, me.wealth.stone);
	}

	// The attendance count: the first login is day 1, a login on a new day counts one more, another the same day
	// nothing
	[Fact]
	public void AttendanceCountsTheDaysOfLogin()
	{
		GameServer server = LogIn();
		Assert.Equal(1, User.myInfo.attendance);
		server.account["lastLogin"] = DateTime.UtcNow.AddDays(-1).ToString("yyyyMMdd");
		Call(cb => User.Login(cb));
		Assert.Equal(2, User.myInfo.attendance);
		Call(cb => User.Login(cb));
		Assert.Equal(2, User.myInfo.attendance);
	}
}
