using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class EconomyTests
{
	// the stand-in's stored player changed by seed, the tables loaded and the player logged in
	static GameServer LogIn(Action<JsonObject> seed = null)
	{
		TestEnv.Reset();
		GameServer server = TestServer.Start();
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

	// J19: a tactic one level up for its price; the base camp's figures follow; the next level's price is not affordable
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

	// J20, J21: a drawn unit and rune are owned, collected and marked new; a draw not affordable gives nothing
	[Fact]
	public void DrawnUnitAndRuneAreOwnedAndCollected()
	{
		LogIn(user => user["wealth"]["freeGold"] = 5000);
		User.UserInfo me = User.myInfo;
		Assert.False(me.isNewCollect);

		JSONObject drawn = Call(cb => Unit.DrawUnit(2, false, cb));
		Unit unit = me.hasUnits.Values.Single();
		Assert.Contains(unit.unitID, SlotMachineTable.itemDataList[2].pool);
		Assert.Equal(unit.id, drawn.GetJSONObject("takeUnit").GetInt("id"));
		Assert.True(me.unitCollectIds.ContainsKey(unit.unitID));
		Assert.True(me.isNewCollect);

		Call(cb => Rune.DrawRune(1, false, cb));
		Rune rune = me.hasRune.Values.Single();
		Assert.Contains(rune.runeData.id, new[] { 1, 2, 3, 4 });
		Assert.True(me.runeCollectIds.ContainsKey(rune.runeData.id));
		Assert.True(me.isNewRuneCollect);
		Assert.Equal(0, me.wealth.gold);

		Assert.Equal(GameServer.StatusGold, Call(cb => Unit.DrawUnit(2, false, cb)).GetInt("status"));
		Assert.Single(me.hasUnits);
	}
}
