// Stands in for the game server's rune and hero calls (/rune/*, /hero/rune, /user/hero).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// a rune of the rune slot machine's pool, paid at its price
	[Endpoint("/rune/draw")]
	private JsonObject RuneDraw(JsonObject query)
	{
		Dictionary<string, string> machine = Row("runeSlotMachine", "id", Text(query, "slotMachineId", ""));
		if (machine == null)
			return Fail(StatusNotFound, "No rune slot machine " + Text(query, "slotMachineId") + ".");
		Dictionary<string, string> drawn = DrawFrom(Pool(machine, "runes", "isDraw"));
		if (drawn == null)
			return Fail(StatusInvalid, "The slot machine has nothing to draw.");
		JsonObject failed = Pay(Cell(machine, "priceType"), Cell(machine, "priceValue"));
		if (failed != null)
			return failed;
		JsonObject rune = AddRune(Cell(drawn, "id"));
		Count("drawCount");
		return Ok(query, new JsonObject { ["takeRune"] = rune.DeepClone() });
	}

	// the target is reinforced one step for its level-up price (Rune.GetLevelUpPrice) in gold; the material is gone
	[Endpoint("/rune/reinforce")]
	private JsonObject RuneReinforce(JsonObject query)
	{
		JsonObject target = FindIn("hasRunes", (int)query["targetHasRuneId"]);
		JsonObject material = FindIn("hasRunes", (int)query["useHasRuneId"]);
		if (target == null || material == null || target == material)
			return Fail(StatusNotFound, "The runes are not owned.");
		JsonObject failed = Pay(1, 100 + 150 * ((int)target["reinforce"] * 5));
		if (failed != null)
			return failed;
		target["reinforce"] = (int)target["reinforce"] + 1;
		RemoveRunes(new List<int> { (int)material["id"] });
		Count("reinforceCount");
		return Ok(query);
	}

	// both runes are gone for one of the next grade of the base rune's type (or of any type)
	[Endpoint("/rune/combine")]
	private JsonObject RuneCombine(JsonObject query)
	{
		JsonObject first = FindIn("hasRunes", (int)query["hasRuneId1"]);
		JsonObject second = FindIn("hasRunes", (int)query["hasRuneId2"]);
		if (first == null || second == null || first == second)
			return Fail(StatusNotFound, "The runes are not owned.");
		Dictionary<string, string> baseRune = Row("runes", "id", first["runeId"]);
		List<Dictionary<string, string>> next = Table("runes").Where(row => Cell(row, "grade") == Cell(baseRune, "grade") + 1).ToList();
		Dictionary<string, string> made = next.FirstOrDefault(row => row["type"] == baseRune["type"]) ?? next.FirstOrDefault();
		if (made == null)
			return Fail(StatusInvalid, "No rune of a higher grade.");
		RemoveRunes(new List<int> { (int)first["id"], (int)second["id"] });
		JsonObject rune = AddRune(Cell(made, "id"));
		return Ok(query, new JsonObject { ["takeRune"] = rune.DeepClone() });
	}

	// the runes are gone for their sale price (Rune.GetSellPrice) in gold
	[Endpoint("/rune/sell")]
	private JsonObject RuneSell(JsonObject query)
	{
		List<int> ids = Ids(query["hasRuneId"]);
		if (ids.Count == 0 || ids.Any(id => FindIn("hasRunes", id) == null))
			return Fail(StatusNotFound, "The runes are not owned.");
		int gold = ids.Select(id => FindIn("hasRunes", id)).Sum(rune => SellPrice(Cell(Row("runes", "id", rune["runeId"]), "grade"), (int)rune["reinforce"] + 1));
		RemoveRunes(ids);
		Give("gold", 0, gold);
		return Ok(query, new JsonObject { ["rewardGold"] = gold });
	}

	// gone from the list and from the heroes' slots
	private void RemoveRunes(List<int> ids)
	{
		foreach (JsonNode rune in List("hasRunes").Where(rune => ids.Contains((int)rune["id"])).ToList())
			List("hasRunes").Remove(rune);
		foreach (JsonNode hero in List("hasHeros").Where(hero => hero["equipSlot"] != null))
		{
			JsonArray slots = hero["equipSlot"].AsArray();
			foreach (JsonNode slot in slots.Where(slot => ids.Contains((int)slot["hasRune"]["id"])).ToList())
				slots.Remove(slot);
		}
		HeroSlot();
	}

	// slots: [{slotNumber, hasRuneId (-1 = take off)}] of an owned hero, each an owned rune
	[Endpoint("/hero/rune")]
	private JsonObject HeroRune(JsonObject query)
	{
		JsonObject hero = FindIn("hasHeros", (int)query["hasHeroId"]);
		if (hero == null)
			return Fail(StatusNotFound, "The hero is not owned.");
		foreach (JsonNode change in query["slots"].AsArray())
		{
			int runeId = (int)change["hasRuneId"];
			if ((int)change["slotNumber"] < 1 || (runeId != -1 && FindIn("hasRunes", runeId) == null))
				return Fail(StatusNotFound, "No slot " + change["slotNumber"] + " or the rune is not owned.");
		}
		if (hero["equipSlot"] == null)
			hero["equipSlot"] = new JsonArray();
		JsonArray slots = hero["equipSlot"].AsArray();
		foreach (JsonNode change in query["slots"].AsArray())
		{
			int number = (int)change["slotNumber"];
			int runeId = (int)change["hasRuneId"];
			foreach (JsonNode slot in slots.Where(slot => (int)slot["slotNumber"] == number).ToList())
				slots.Remove(slot);
			if (runeId != -1)
				slots.Add(new JsonObject { ["slotNumber"] = number, ["hasRune"] = FindIn("hasRunes", runeId).DeepClone() });
		}
		HeroSlot();
		return Ok(query);
	}

	// equip: the owned hero who leads
	[Endpoint("/user/hero")]
	private JsonObject UserHero(JsonObject query)
	{
		JsonObject hero = FindIn("hasHeros", (int)query["equip"]);
		if (hero == null)
			return Fail(StatusNotFound, "The hero is not owned.");
		user["heroSlot"] = hero.DeepClone();
		return Ok(query);
	}

	// heroSlot: the leading hero as it is now
	private void HeroSlot()
	{
		if (user["heroSlot"] != null)
			user["heroSlot"] = FindIn("hasHeros", (int)user["heroSlot"]["id"]).DeepClone();
	}
}
