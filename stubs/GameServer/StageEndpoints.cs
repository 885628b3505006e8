// Stands in for the game server's stage start
// (/stage/start, /efc/start) that takes a star, the items named (one owned, else bought with gold at the items
// table's price) and the helper named (a friend's call time, or an NPC product's price). The summon named stays
// owned: the game drops an equipped summon that its answer no longer lists, and fights with it after the start.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	public const int StageStar = 1;

	[Endpoint("/stage/start")]
	private JsonObject StageStart(JsonObject query)
	{
		return Start(query);
	}

	[Endpoint("/efc/start")]
	private JsonObject EfcStart(JsonObject query)
	{
		return Start(query);
	}

	private JsonObject Start(JsonObject query)
	{
		if ((int)wealth["star"] < StageStar)
			return Fail(StatusStar, "Not enough stars.");

		// an item owned is used, one not owned is bought with gold at the items table's price
		List<JsonNode> used = new List<JsonNode>();
		int gold = 0;
		foreach (JsonNode item in query["items"] as JsonArray ?? new JsonArray())
		{
			JsonNode owned = List("hasItems").FirstOrDefault(has => (int)has["itemId"] == (int)item && (int)has["hasCount"] > 0);
			if (owned != null)
				used.Add(owned);
			else
				gold += Cell(Row("items", "id", (int)item), "price");
		}
		if (query["productId"] != null && (int)query["friendId"] == -1)
			gold += Cell(Row("products", "id", (int)query["productId"]), "price");
		JsonObject failed = Pay(1, gold);
		if (failed != null)
			return failed;

		wealth["star"] = (int)wealth["star"] - StageStar;
		foreach (JsonNode owned in used)
			owned["hasCount"] = (int)owned["hasCount"] - 1;
		if (query["friendId"] != null && (int)query["friendId"] != -1)
		{
			JsonObject friend = FindIn("friends", (int)query["friendId"]);
			if (friend != null)
				friend["lastCall"] = Now();
		}
		return Ok(query);
	}
}
