// Stands in for the game server's tactic, unit and team-slot calls (/tactic/up, /unit/*, /slot/change).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// the price list of each tactic in the tactics table (level n -> n+1 costs gold price[n])
	private static readonly Dictionary<string, string> s_tacticPrices = new Dictionary<string, string>
	{
		{ "energyCharge", "tacticEnergyChargePrice" }, { "maxEnergy", "tacticMaxEnergyPrice" }, { "hitPoint", "tacticHpPrice" },
		{ "attack", "tacticAttackPrice" }, { "leadership", "tacticLeadershipPrice" }, { "gatherGold", "tacticGatherGoldPrice" },
		{ "gatherExp", "tacticGatherExpPrice" }, { "coolTime", "coolTimePrice" },
	};

	[Endpoint("/tactic/up")]
	private JsonObject TacticUp(JsonObject query)
	{
		string tactic = Text(query, "tactic", "");
		JsonObject tactics = user["userTactic"].AsObject();
		if (!s_tacticPrices.ContainsKey(tactic))
			return Fail(StatusInvalid, "No tactic " + tactic + ".");
		int level = (int)tactics[tactic];
		string[] prices = Table("tactics")[0][s_tacticPrices[tactic]].Split('/');
		if (level >= prices.Length)
			return Fail(StatusInvalid, "The tactic " + tactic + " is at its last level.");
		JsonObject failed = Pay(1, int.Parse(prices[level]));
		if (failed != null)
			return failed;
		tactics[tactic] = level + 1;
		return Ok(query);
	}

	// chip: the slot machine; a unit of its pool, paid at its price
	[Endpoint("/unit/draw")]
	private JsonObject UnitDraw(JsonObject query)
	{
		Dictionary<string, string> machine = Row("slotMachine", "id", Text(query, "chip", ""));
		if (machine == null)
			return Fail(StatusNotFound, "No slot machine " + Text(query, "chip") + ".");
		Dictionary<string, string> drawn = DrawFrom(Pool(machine, "units", "isDrawUnit"));
		if (drawn == null)
			return Fail(StatusInvalid, "The slot machine has nothing to draw.");
		JsonObject failed = Pay(Cell(machine, "priceType"), Cell(machine, "priceValue"));
		if (failed != null)
			return failed;
		JsonObject unit = AddUnit(Cell(drawn, "id"));
		user["gachaTutorial"] = true;
		Count("drawCount");
		return Ok(query, new JsonObject { ["takeUnit"] = unit.DeepClone() });
	}

	// the target gains the material's exp (as the client's Unit.GetMixExp previews) and the levels it reaches, for the
	// level-up price (Unit.GetLevelUpPrice) in gold; the material is gone
	[Endpoint("/unit/reinforce")]
	private JsonObject UnitReinforce(JsonObject query)
	{
		JsonObject target = FindIn("hasUnits", (int)query["targetHasUnitId"]);
		JsonObject material = FindIn("hasUnits", (int)query["useHasUnitId"]);
		if (target == null || material == null || target == material)
			return Fail(StatusNotFound, "The units are not owned.");
		int level = (int)target["level"];
		JsonObject failed = Pay(1, 100 + 150 * (level - 1));
		if (failed != null)
			return failed;
		Dictionary<string, string> targetData = Row("units", "id", target["unitId"]);
		Dictionary<string, string> materialData = Row("units", "id", material["unitId"]);
		int exp = (int)target["exp"] + MixExp(materialData, (int)material["exp"], targetData);
		int grade = Cell(targetData, "grade");
		string[] needs = Table("gameStatus").First(row => row["key"] == "expUnit_" + grade)["value"].Split('/');
		int maxLevel = 10 * grade + 5 * (int)target["reinforcement"];
		while (level < maxLevel && level - 1 < needs.Length && needs[level - 1] != "" && exp >= int.Parse(needs[level - 1]))
			level++;
		target["exp"] = exp;
		target["level"] = level;
		RemoveUnits(new List<int> { (int)material["id"] });
		Count("reinforceCount");
		RefreshSlots();
		return Ok(query);
	}

	private static int MixExp(Dictionary<string, string> material, int materialExp, Dictionary<string, string> target)
	{
		int grade = Cell(material, "grade");
		bool support = material["type"].StartsWith("SupportL");
		int[] expByGrade = support ? new int[] { 0, 6000, 12000, 30000, 70000, 100000, 250000 } : new int[] { 0, 1000, 2000, 6000, 15000, 30000, 60000 };
		int exp = expByGrade[Math.Clamp(grade, 0, 6)];
		if (support && target["type"].Split('_').Intersect(material["type"].Split('_')).Any(type => type != "SupportL"))
			exp *= 2;
		return exp + (int)Math.Floor(materialExp * (0.9f - 0.1f * Math.Max(0, Cell(target, "grade") - grade)));
	}

	// the base unit is reinforced one step by the material, which is gone
	[Endpoint("/unit/combine")]
	private JsonObject UnitCombine(JsonObject query)
	{
		JsonObject target = FindIn("hasUnits", (int)query["hasUnitId1"]);
		JsonObject material = FindIn("hasUnits", (int)query["hasUnitId2"]);
		if (target == null || material == null || target == material)
			return Fail(StatusNotFound, "The units are not owned.");
		target["reinforcement"] = (int)target["reinforcement"] + 1;
		RemoveUnits(new List<int> { (int)material["id"] });
		Collect("unitCollects", (int)target["unitId"]);
		RefreshSlots();
		return Ok(query, new JsonObject { ["takeUnit"] = target.DeepClone() });
	}

	// the units are gone for their sale price (the client's Unit.GetSellPrice) in gold
	[Endpoint("/unit/sell")]
	private JsonObject UnitSell(JsonObject query)
	{
		List<int> ids = Ids(query["hasUnitId"]);
		if (ids.Count == 0 || ids.Any(id => FindIn("hasUnits", id) == null))
			return Fail(StatusNotFound, "The units are not owned.");
		int gold = 0;
		foreach (int id in ids)
		{
			JsonObject unit = FindIn("hasUnits", id);
			int grade = Cell(Row("units", "id", unit["unitId"]), "grade");
			gold += SellPrice(grade, (int)unit["level"]);
		}
		RemoveUnits(ids);
		Give("gold", 0, gold);
		return Ok(query, new JsonObject { ["rewardGold"] = gold });
	}

	// the sale price of a unit or rune of that grade at that level (Unit.GetSellPrice / Rune.GetSellPrice)
	protected static int SellPrice(int grade, int level)
	{
		float[] steps = { 100, 100, 150, 200, 300, 400, 500 };
		float a = steps[Math.Clamp(grade, 0, 6)];
		float x = grade == 6 ? 1.2f : grade >= 1 && grade <= 5 ? 1.1f : 1f;
		return (int)Math.Floor(a + x * a * (level - 1));
	}

	// gone from the list and from the team slots
	private void RemoveUnits(List<int> ids)
	{
		foreach (JsonNode unit in List("hasUnits").Where(unit => ids.Contains((int)unit["id"])).ToList())
			List("hasUnits").Remove(unit);
		JsonArray slots = user["unitSlot"]["slots"].AsArray();
		foreach (JsonNode slot in slots.Where(slot => slot["hasUnit"] != null && ids.Contains((int)slot["hasUnit"]["id"])).ToList())
			slots.Remove(slot);
	}

	// the team's slots carry the units as they are now
	private void RefreshSlots()
	{
		foreach (JsonNode slot in user["unitSlot"]["slots"].AsArray())
			slot["hasUnit"] = FindIn("hasUnits", (int)slot["hasUnit"]["id"]).DeepClone();
	}

	// slots: [{orderNumber, hasUnitId (none = empty)}], each an owned unit within the team's slot number
	[Endpoint("/slot/change")]
	private JsonObject SlotChange(JsonObject query)
	{
		JsonObject team = user["unitSlot"].AsObject();
		JsonArray slots = team["slots"].AsArray();
		foreach (JsonNode change in query["slots"].AsArray())
		{
			int order = (int)change["orderNumber"];
			JsonObject unit = change["hasUnitId"] == null ? null : FindIn("hasUnits", (int)change["hasUnitId"]);
			if (order < 0 || order >= (int)team["slotNumber"] || (change["hasUnitId"] != null && unit == null))
				return Fail(StatusNotFound, "No slot " + order + " or the unit is not owned.");
		}
		foreach (JsonNode change in query["slots"].AsArray())
		{
			int order = (int)change["orderNumber"];
			foreach (JsonNode slot in slots.Where(slot => (int)slot["orderNumber"] == order).ToList())
				slots.Remove(slot);
			if (change["hasUnitId"] != null)
				slots.Add(new JsonObject { ["orderNumber"] = order, ["hasUnit"] = FindIn("hasUnits", (int)change["hasUnitId"]).DeepClone() });
		}
		return Ok(query);
	}
}
