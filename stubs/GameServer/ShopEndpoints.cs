// Stands in for the game server's shop, collection and ad calls (/product/buy, /product/delivery, /user/collect, /ad/reward).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// the reward names of the tables' wealth types (Wealth.WealthType)
	private static readonly string[] s_wealthTakes = { "star", "gold", "stone", "friendPoint" };

	// a product of the products table paid in game money at its price, within its purchase limit
	[Endpoint("/product/buy")]
	private JsonObject ProductBuy(JsonObject query)
	{
		Dictionary<string, string> product = Row("products", "id", Text(query, "productId", ""));
		if (product == null || Cell(product, "priceType") < 0)
			return Fail(StatusNotFound, "No product " + Text(query, "productId") + " sold for game money.");
		if (!UnderLimit(product))
			return Fail(StatusLimit, "The product's purchase limit is reached.");
		JsonObject failed = Pay(Cell(product, "priceType"), Cell(product, "price"));
		if (failed != null)
			return failed;
		Deliver(product, false);
		return Ok(query);
	}

	// itemId: the store SKU of a market product that the client's store purchase paid for
	[Endpoint("/product/delivery")]
	private JsonObject ProductDelivery(JsonObject query)
	{
		string sku = Text(query, "itemId", "");
		Dictionary<string, string> product = Table("products").FirstOrDefault(row => row["data"] == sku && Cell(row, "priceType") < 0);
		if (product == null || sku == "")
			return Fail(StatusNotFound, "No store product " + sku + ".");
		if (!UnderLimit(product))
			return Fail(StatusLimit, "The product's purchase limit is reached.");
		Deliver(product, true);
		return Ok(query);
	}

	private bool UnderLimit(Dictionary<string, string> product)
	{
		JsonObject bought = FindIn("purchaseHistory", Cell(product, "id"));
		return Cell(product, "quantity") <= 0 || bought == null || (int)bought["buyCount"] < Cell(product, "quantity");
	}

	// what the product's type gives, takePrice of it (paid money goes to the paid gold/stone); counted in the history
	private void Deliver(Dictionary<string, string> product, bool paid)
	{
		int type = Cell(product, "type");
		int number = Cell(product, "takePrice");
		if (type == (int)ProductData.ProductType.Slot)
		{
			JsonObject team = user["unitSlot"].AsObject();
			team["slotNumber"] = (int)team["slotNumber"] + number;
		}
		else if (type == (int)ProductData.ProductType.Package)
		{
			string[] contents = product["data"].Split('/');
			Give(contents[0], int.Parse(contents[1]), number);
		}
		else if (paid && (type == 1 || type == 2))
		{
			string key = type == 1 ? "gold" : "stone";
			wealth[key] = (int)wealth[key] + number;
		}
		else if (type < s_wealthTakes.Length)
		{
			Give(s_wealthTakes[type], 0, number);
		}
		JsonObject bought = FindIn("purchaseHistory", Cell(product, "id"));
		if (bought == null)
			List("purchaseHistory").Add(new JsonObject { ["id"] = Cell(product, "id"), ["buyCount"] = 1 });
		else
			bought["buyCount"] = (int)bought["buyCount"] + 1;
		Count("buyItemCount");
	}

	// a collection of the collects table whose units are all collected gives its reward once
	[Endpoint("/user/collect")]
	private JsonObject UserCollect(JsonObject query)
	{
		Dictionary<string, string> collect = Row("collects", "id", Text(query, "collectId", ""));
		if (collect == null)
			return Fail(StatusNotFound, "No collection " + Text(query, "collectId") + ".");
		if (List("userCollects").Any(id => (int)id == Cell(collect, "id")))
			return Fail(StatusReceived, "The collection's reward is already received.");
		if (collect["units"].Split('/').Any(unit => !List("unitCollects").Any(id => id.ToString() == unit)))
			return Fail(StatusInvalid, "The collection is not complete.");
		Give(s_wealthTakes[Cell(collect, "rewardType")], 0, Cell(collect, "rewardValue"));
		List("userCollects").Add(Cell(collect, "id"));
		return Ok(query);
	}

	// id: an ad reward of the stored data ("adRewards": id -> {takeType, takeId, takeNumber}), once
	[Endpoint("/ad/reward")]
	private JsonObject AdReward(JsonObject query)
	{
		string id = Text(query, "id", "");
		JsonObject reward = data["adRewards"] == null ? null : data["adRewards"][id] as JsonObject;
		if (reward == null)
			return Fail(StatusNotFound, "No ad reward " + id + ".");
		if (data["adRewarded"] == null)
			data["adRewarded"] = new JsonArray();
		if (data["adRewarded"].AsArray().Any(done => done.ToString() == id))
			return Fail(StatusReceived, "The ad reward is already received.");
		data["adRewarded"].AsArray().Add(id);
		Give(Text(reward, "takeType"), (int)reward["takeId"], (int)reward["takeNumber"]);
		return Ok(query);
	}
}
