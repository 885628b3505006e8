// Stands in for the game server's economy rules shared by the areas' calls: the game's own tables (Resources/*.txt that the
// client ships), paying a price from the wallet (free first, then paid) and granting a reward to the stored player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// the error statuses the game shows as ErrorMessage<status> (with StatusInvalid 1 and StatusNotFound 6)
	public const int StatusGold = 2;
	public const int StatusStone = 3;
	public const int StatusFriendPoint = 4;
	public const int StatusStar = 5;
	public const int StatusLimit = 10;
	public const int StatusReceived = 13;

	private static readonly Dictionary<string, List<Dictionary<string, string>>> s_tables = new Dictionary<string, List<Dictionary<string, string>>>();
	private static readonly Random s_random = new Random();

	// a table of the game (first line = column names), rows as column -> cell
	protected static List<Dictionary<string, string>> Table(string name)
	{
		lock (s_tables)
		{
			List<Dictionary<string, string>> rows;
			if (s_tables.TryGetValue(name, out rows))
				return rows;
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt"));
			string[] columns = lines[0].Split('\t');
			rows = new List<Dictionary<string, string>>();
			foreach (string line in lines.Skip(1).Where(line => line.Trim() != ""))
			{
				string[] cells = line.Split('\t');
				Dictionary<string, string> row = new Dictionary<string, string>();
				for (int i = 0; i < columns.Length; i++)
					row[columns[i]] = i < cells.Length ? cells[i] : "";
				rows.Add(row);
			}
			s_tables[name] = rows;
			return rows;
		}
	}

	protected static Dictionary<string, string> Row(string table, string key, object value)
	{
		return Table(table).FirstOrDefault(row => row[key] == value.ToString());
	}

	protected static int Cell(Dictionary<string, string> row, string column)
	{
		string text = row[column];
		return text == "" ? 0 : (int)double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
	}

	protected JsonObject wealth
	{
		get { return user["wealth"].AsObject(); }
	}

	// Wealth.star's maximum: the stars the wallet regenerates up to
	public const int MaxStar = 5;

	// the wallet's stars as of now: one more each chargeTime minutes from its lastUpdated, up to MaxStar (a full
	// wallet's count starts now); remainTimeStar is the time left to the next one. No account yet: no wallet yet
	// (register starts its count)
	protected void ChargeStars()
	{
		if (Text(user, "username", "") == "")
			return;
		long charge = (long)wealth["chargeTime"] * 60000;
		DateTime now = DateTime.UtcNow;
		DateTime last = DateTime.ParseExact(Text(wealth, "lastUpdated"), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		int star = (int)wealth["star"];
		if (star < MaxStar)
		{
			int charged = (int)Math.Min(MaxStar - star, (long)(now - last).TotalMilliseconds / charge);
			star += charged;
			last = last.AddMilliseconds(charged * charge);
		}
		if (star >= MaxStar)
			last = now;
		wealth["star"] = star;
		wealth["lastUpdated"] = last.ToString("yyyyMMddHHmmss");
		wealth["remainTimeStar"] = charge - (long)(now - last).TotalMilliseconds;
	}

	protected JsonArray List(string name)
	{
		return List(user, name);
	}

	// the stored entity with that id in the list, or null
	protected JsonObject FindIn(string list, int id)
	{
		return List(list).FirstOrDefault(item => (int)item["id"] == id) as JsonObject;
	}

	protected int NextId(string list)
	{
		return List(list).Select(item => (int)item["id"]).DefaultIfEmpty(0).Max() + 1;
	}

	// price type (Wealth.WealthType): 0 star, 1 gold, 2 stone, 3 friend point, 4 PVP shop point. null: paid; else the failure
	protected JsonObject Pay(int priceType, int price)
	{
		string[] keys = { "star", "freeGold", "freeStone", "friendPoint", "pvpShopPoint" };
		int[] statuses = { StatusStar, StatusGold, StatusStone, StatusFriendPoint, StatusInvalid };
		if (priceType < 0 || priceType >= keys.Length)
			return Fail(StatusInvalid, "The price type " + priceType + " is not paid in the game.");
		string free = keys[priceType];
		string paid = priceType == 1 ? "gold" : priceType == 2 ? "stone" : null;
		int has = (int)wealth[free] + (paid == null ? 0 : (int)wealth[paid]);
		if (has < price)
			return Fail(statuses[priceType], "Not enough " + free + ": " + has + " < " + price + ".");
		int fromFree = Math.Min(price, (int)wealth[free]);
		wealth[free] = (int)wealth[free] - fromFree;
		if (paid != null)
			wealth[paid] = (int)wealth[paid] - (price - fromFree);
		return null;
	}

	// the reward (TakeType name) granted: wallet values, or that many new units/runes/heroes/items of takeId
	protected void Give(string takeType, int takeId, int takeNumber)
	{
		switch (takeType)
		{
			case "gold":
				wealth["freeGold"] = (int)wealth["freeGold"] + takeNumber;
				Count("obtainGold", takeNumber);
				break;
			case "stone": wealth["freeStone"] = (int)wealth["freeStone"] + takeNumber; break;
			case "star": wealth["star"] = (int)wealth["star"] + takeNumber; break;
			case "friendPoint": wealth["friendPoint"] = (int)wealth["friendPoint"] + takeNumber; break;
			case "unit":
				for (int i = 0; i < takeNumber; i++)
					AddUnit(takeId);
				break;
			case "rune":
				for (int i = 0; i < takeNumber; i++)
					AddRune(takeId);
				break;
			case "hero":
				for (int i = 0; i < takeNumber; i++)
					AddHero(takeId);
				break;
			case "item":
				JsonObject item = List("hasItems").FirstOrDefault(it => (int)it["itemId"] == takeId) as JsonObject;
				if (item == null)
					List("hasItems").Add(new JsonObject { ["id"] = NextId("hasItems"), ["itemId"] = takeId, ["hasCount"] = takeNumber });
				else
					item["hasCount"] = (int)item["hasCount"] + takeNumber;
				break;
		}
	}

	// one more in each period of the record
	protected void Count(string field, int number = 1)
	{
		foreach (KeyValuePair<string, JsonNode> period in user["userRecord"].AsObject())
			period.Value[field] = (period.Value[field] == null ? 0 : (int)period.Value[field]) + number;
	}

	protected JsonObject AddUnit(int unitId)
	{
		JsonObject unit = new JsonObject { ["id"] = NextId("hasUnits"), ["unitId"] = unitId, ["level"] = 1, ["reinforcement"] = 0, ["exp"] = 0, ["lastUsed"] = Now(), ["dateCreated"] = Now() };
		List("hasUnits").Add(unit);
		Collect("unitCollects", unitId);
		return unit;
	}

	protected JsonObject AddRune(int runeId)
	{
		JsonObject rune = new JsonObject { ["id"] = NextId("hasRunes"), ["userId"] = (int)user["id"], ["runeId"] = runeId, ["reinforce"] = 0, ["dateCreated"] = Now() };
		List("hasRunes").Add(rune);
		Collect("runeCollects", runeId);
		return rune;
	}

	protected JsonObject AddHero(int unitId)
	{
		JsonObject hero = new JsonObject { ["id"] = NextId("hasHeros"), ["unitId"] = unitId, ["level"] = 1, ["reinforcement"] = 0, ["exp"] = 0, ["lastUsed"] = Now(), ["dateCreated"] = Now(), ["equipSlot"] = new JsonArray() };
		List("hasHeros").Add(hero);
		return hero;
	}

	protected void Collect(string list, int id)
	{
		if (!List(list).Any(item => (int)item == id))
			List(list).Add(id);
	}

	// the ids the request names: one number or a list
	protected static List<int> Ids(JsonNode node)
	{
		if (node is JsonArray)
			return node.AsArray().Select(item => (int)item).ToList();
		return node == null ? new List<int>() : new List<int> { (int)node };
	}

	protected static Dictionary<string, string> DrawFrom(List<Dictionary<string, string>> pool)
	{
		return pool.Count == 0 ? null : pool[s_random.Next(pool.Count)];
	}

	// the machine's pool ("[1,2,3]"), else the drawable ones of its grades
	protected static List<Dictionary<string, string>> Pool(Dictionary<string, string> machine, string table, string drawColumn)
	{
		List<int> pool = machine["pool"].Trim('[', ']').Split(',').Where(id => id.Trim() != "").Select(id => int.Parse(id)).ToList();
		if (pool.Count > 0)
			return Table(table).Where(row => pool.Contains(Cell(row, "id"))).ToList();
		return Table(table).Where(row => row[drawColumn] == "true" && Cell(row, "grade") >= Cell(machine, "minGrade") && Cell(row, "grade") <= Cell(machine, "maxGrade")).ToList();
	}
}
