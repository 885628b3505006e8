// Stands in for the game server's rankings: "ranking" (EFC: best round, then the shorter time), "pvpRanking" (the
// player and his friends by PVP points) and "pvpTotalRanking" (every player by PVP points), built from the stored
// players each time they are asked for, one entry per player; each player's place is kept in his "rank" / pvpInfo.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	partial void BuildComputed(string name)
	{
		List<JsonObject> players = new List<JsonObject> { user };
		AddPlayers(players, user["friends"]);
		switch (name)
		{
			case "ranking":
				AddPlayers(players, data["users"]);
				data[name] = Ranked(players.OrderByDescending(p => Number(p, "maximumClearRound")).ThenBy(p => Number(p, "maximumClearTime")), null, "rank");
				break;
			case "pvpRanking":
				data[name] = Ranked(players.OrderByDescending(PvpPoint), "pvpInfo", "pvpRank");
				break;
			case "pvpTotalRanking":
				AddPlayers(players, data["users"]);
				data[name] = Ranked(players.OrderByDescending(PvpPoint), "pvpInfo", "pvpTotalRank");
				break;
		}
	}

	// the list's players not among the players yet (a friend is also among "users": his record as a friend is kept)
	private static void AddPlayers(List<JsonObject> players, JsonNode list)
	{
		if (list is JsonArray)
			players.AddRange(list.AsArray().OfType<JsonObject>().Where(p => !players.Any(known => Number(known, "id") == Number(p, "id"))).ToList());
	}

	private static long Number(JsonObject player, string key)
	{
		return player[key] == null ? 0 : long.Parse(player[key].ToString());
	}

	private static long PvpPoint(JsonObject player)
	{
		return player["pvpInfo"] is JsonObject ? Number(player["pvpInfo"].AsObject(), "pvpPoint") : 0;
	}

	// the players in order, each with its place (from 1) written in holder.key; the list holds copies
	private static JsonArray Ranked(IEnumerable<JsonObject> ordered, string holder, string key)
	{
		JsonArray list = new JsonArray();
		int place = 1;
		foreach (JsonObject player in ordered)
		{
			if (holder != null && !(player[holder] is JsonObject))
				player[holder] = new JsonObject();
			(holder == null ? player : player[holder].AsObject())[key] = place++;
			list.Add(player.DeepClone());
		}
		return list;
	}
}
