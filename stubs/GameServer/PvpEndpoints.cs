// Stands in for the game server's PVP calls (/pvp/enemy, /pvp/start, /pvp/end, /pvp/slotChange, /pvpProduct/buy):
// the other players stored as "users" are the enemies; points and ticket counts from the seed's "pvpPoints", the class
// from the game's own pvpClassSheet table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	public const int StatusPVPTicket = 12;

	// the other stored players with a PVP deck
	[Endpoint("/pvp/enemy")]
	private JsonObject PVPEnemy(JsonObject query)
	{
		JsonArray enemies = new JsonArray();
		foreach (JsonNode other in data["users"].AsArray().Where(u => u["pvpSlot"] != null))
			enemies.Add(other.DeepClone());
		return Ok(query, new JsonObject { ["enemies"] = enemies });
	}

	// a match starts: one PVP ticket
	[Endpoint("/pvp/start")]
	private JsonObject PVPStart(JsonObject query)
	{
		if (Find("userInfo", (int)query["enemyId"]) == null)
			return Fail(StatusNotFound, "No such enemy.");
		if ((int)wealth["pvpTicket"] < 1)
			return Fail(StatusPVPTicket, "No PVP ticket.");
		AddWealth("pvpTicket", -1);
		Count("pvpPlayCount", 1);
		return Ok(query);
	}

	// result: 0 Win, 1 Draw, 2 Lose; the points of the seed's "pvpPoints" by result, the class they reach
	[Endpoint("/pvp/end")]
	private JsonObject PVPEnd(JsonObject query)
	{
		int result = (int)query["result"];
		if (result < 0 || result > 2)
			return Fail(StatusInvalid, "No such result.");
		JsonObject info = user["pvpInfo"].AsObject();
		string[] names = { "win", "draw", "lose" };
		info["pvpPoint"] = Math.Max(0, (int)info["pvpPoint"] + (int)data["pvpPoints"][names[result]]);
		if (result == 0)
		{
			info["winCount"] = (int)info["winCount"] + 1;
			info["winningStreak"] = (int)info["winningStreak"] + 1;
			Count("pvpWinCount", 1);
		}
		else if (result == 2)
		{
			info["loseCount"] = (int)info["loseCount"] + 1;
			info["winningStreak"] = 0;
			Count("pvpLoseCount", 1);
		}
		Count("captureCount", (int)query["captureCount"]);
		info["classForPVP"] = PVPClass((int)info["pvpPoint"], (int)info["pvpTotalRank"]);
		return Ok(query);
	}

	// the best class (1 is the top) whose points are reached and whose rank, if it asks one, too
	private static int PVPClass(int point, int rank)
	{
		foreach (Dictionary<string, string> row in Table("pvpClassSheet").OrderBy(r => Cell(r, "rank")))
		{
			int needRank = Cell(row, "needRank");
			if (point >= Cell(row, "needPoint") && (needRank == 0 || (rank > 0 && rank <= needRank)))
				return Cell(row, "rank");
		}
		return (int)User.ClassForPVP.White;
	}

	// the deck for PVP: each slot the player's own unit, summon or item with its appear time
	[Endpoint("/pvp/slotChange")]
	private JsonObject PVPSlotChange(JsonObject query)
	{
		JsonArray slotInfos = new JsonArray();
		foreach (JsonNode slot in query["pvpslots"].AsArray())
		{
			int slotType = (int)slot["slotType"];
			string list = slotType == 0 ? "hasUnits" : slotType == 1 ? "hasItems" : "hasSummons";
			JsonNode owned = user[list].AsArray().FirstOrDefault(o => (int)o["id"] == (int)slot["slot"]);
			if (owned == null)
				return Fail(StatusNotFound, "Not the player's.");
			slotInfos.Add(new JsonObject { ["id"] = slotInfos.Count + 1, ["appearTime"] = slot["appearTime"].DeepClone(), ["slotType"] = slotType, ["slot"] = owned.DeepClone() });
		}
		JsonObject pvpSlot = user["pvpSlot"] as JsonObject;
		user["pvpSlot"] = new JsonObject { ["id"] = pvpSlot == null ? 1 : (int)pvpSlot["id"], ["slotInfos"] = slotInfos };
		return Ok(query);
	}

	// a product of the stored "pvpProducts", paid in its price type (4 = PVP shop points); a wealth (type 0-5) or a
	// package "unit/id", "hero/id", "rune/id"
	[Endpoint("/pvpProduct/buy")]
	private JsonObject PVPProductBuy(JsonObject query)
	{
		int productId = (int)query["pvpProductId"];
		JsonNode product = data["pvpProducts"].AsArray().FirstOrDefault(p => (int)p["id"] == productId);
		if (product == null)
			return Fail(StatusNotFound, "No such product.");
		int priceType = (int)product["priceType"];
		int price = (int)(double)product["price"];
		JsonArray history = user["purchaseHistory"].AsArray();
		JsonNode bought = history.FirstOrDefault(h => (int)h["id"] == productId);
		int quantity = (int)product["quantity"];
		if (quantity > 0 && bought != null && (int)bought["buyCount"] >= quantity)
			return Fail(StatusLimit, "Bought as often as it may be.");

		JsonObject failed = Pay(priceType, price);
		if (failed != null)
			return failed;
		int type = (int)product["type"];
		if (type >= 0 && type < s_wealthTakes.Length)
			Give(s_wealthTakes[type], 0, (int)product["takePrice"]);
		else if (type == 4 || type == 5)
			AddWealth(type == 4 ? "pvpShopPoint" : "pvpTicket", (int)product["takePrice"]);
		else
		{
			string[] package = Text(product.AsObject(), "data").Split('/');
			Give(package[0], int.Parse(package[1]), 1);
		}
		if (bought == null)
			history.Add(new JsonObject { ["id"] = productId, ["buyCount"] = 1 });
		else
			bought["buyCount"] = (int)bought["buyCount"] + 1;
		return Ok(query);
	}
}
