// Stands in for the game server's stage preparation calls: the team (/slot/change) and a stage's start
// (/stage/start, /efc/start) that takes a star, the items named (one owned, else bought with gold at the items
// table's price) and the helper named (a friend's call time, or an NPC product's price). The summon named stays
// owned: the game drops an equipped summon that its answer no longer lists, and fights with it after the start.
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

public partial class GameServer
{
	public const int StatusNoGold = 2;		// ErrorMessage2
	public const int StatusNoStar = 5;		// ErrorMessage5 (stamina)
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
		JsonObject wealth = user["wealth"].AsObject();
		if ((int)wealth["star"] < StageStar)
			return Fail(StatusNoStar, "Not enough stars.");

		// what the items not owned cost, before anything is taken
		JsonArray hasItems = user["hasItems"].AsArray();
		List<int> bought = new List<int>();
		int gold = 0;
		if (query["items"] != null)
		{
			foreach (JsonNode item in query["items"].AsArray())
			{
				JsonNode owned = FindByField(hasItems, "itemId", (int)item);
				if (owned == null || (int)owned["hasCount"] < 1)
				{
					bought.Add((int)item);
					gold += TablePrice("items.txt", (int)item);
				}
			}
		}
		if (query["productId"] != null && (int)query["friendId"] == -1)
			gold += TablePrice("products.txt", (int)query["productId"]);
		if (Gold(wealth) < gold)
			return Fail(StatusNoGold, "Not enough gold.");

		wealth["star"] = (int)wealth["star"] - StageStar;
		TakeGold(wealth, gold);
		if (query["items"] != null)
		{
			foreach (JsonNode item in query["items"].AsArray())
			{
				JsonNode owned = FindByField(hasItems, "itemId", (int)item);
				if (!bought.Contains((int)item))
					owned["hasCount"] = (int)owned["hasCount"] - 1;
			}
		}
		if (query["friendId"] != null && (int)query["friendId"] != -1)
		{
			JsonNode friend = FindById(user["friends"].AsArray(), (int)query["friendId"]);
			if (friend != null)
				friend["lastCall"] = Now();
		}
		return Ok(query);
	}

	private static int Gold(JsonObject wealth)
	{
		return (int)wealth["freeGold"] + (int)wealth["gold"];
	}

	// free gold first, then bought gold
	private static void TakeGold(JsonObject wealth, int gold)
	{
		int free = System.Math.Min((int)wealth["freeGold"], gold);
		wealth["freeGold"] = (int)wealth["freeGold"] - free;
		wealth["gold"] = (int)wealth["gold"] - (gold - free);
	}

	private static JsonNode FindById(JsonArray list, int id)
	{
		return FindByField(list, "id", id);
	}

	private static JsonNode FindByField(JsonArray list, string field, int value)
	{
		foreach (JsonNode node in list)
		{
			if (node[field] != null && (int)node[field] == value)
				return node;
		}
		return null;
	}

	// the "price" column of the game's table (Resources/<table>) for that id
	private static int TablePrice(string table, int id)
	{
		string[] lines = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources", table));
		List<string> columns = new List<string>(lines[0].Split('\t'));
		foreach (string line in lines)
		{
			string[] cells = line.Split('\t');
			if (cells[0] == id.ToString())
				return int.Parse(cells[columns.IndexOf("price")]);
		}
		return 0;
	}
}
