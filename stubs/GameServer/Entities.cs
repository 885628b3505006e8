// Stands in for the game server's entity requests: each entry of "entities" answered from the stored data.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	[Endpoint("/entity")]
	private JsonObject Entity(JsonObject query)
	{
		return Ok(query);
	}

	// an entity built from the others when asked for (rankings)
	partial void BuildComputed(string name);

	// { "name", "id" (-1 = me), "fields" (names; "*" = every plain field), "entities" (sub-entity requests) }
	private void AddEntity(JsonObject answer, JsonObject request)
	{
		string name = Text(request, "name");
		int id = request["id"] == null ? -1 : (int)request["id"];
		JsonNode stored = Find(name, id);
		if (stored == null)
			return;
		JsonNode selected = Select(name, stored, request);
		JsonObject already = answer[name] as JsonObject;
		if (already != null && selected is JsonObject)
		{
			foreach (KeyValuePair<string, JsonNode> field in selected.AsObject().ToList())
				already[field.Key] = field.Value.DeepClone();
		}
		else
		{
			answer[name] = selected;
		}
	}

	// me: the stored entity of that name (the player for "user"); someone else: the player with that id among the
	// player's friends (his record as a friend: lastFriendShip, lastCall) or "users"
	private JsonNode Find(string name, int id)
	{
		BuildComputed(name);
		if (id == -1 || (name == "user" && id == (int)user["id"]))
			return data[name];
		foreach (string list in new string[] { "friends", "users" })
		{
			JsonArray others = (list == "users" ? data[list] : user[list]) as JsonArray;
			if (others == null)
				continue;
			foreach (JsonNode other in others)
			{
				if ((int)other["id"] == id)
					return other;
			}
		}
		return null;
	}

	private static JsonNode Select(string name, JsonNode stored, JsonObject request)
	{
		JsonArray list = stored as JsonArray;
		if (list != null)
			return new JsonArray(list.Select(item => Select(name, item, request)).ToArray());
		JsonObject obj = stored as JsonObject;
		JsonArray fields = request["fields"] as JsonArray;
		if (obj == null || fields == null)
			return stored.DeepClone();

		// the record keeps its counts per period: the fields name the counts
		if (name == "userRecord")
		{
			JsonObject periods = new JsonObject();
			foreach (KeyValuePair<string, JsonNode> period in obj)
				periods[period.Key] = Select(period.Key, period.Value, request);
			return periods;
		}

		// "*": the plain fields; of another player's record (friends, requests, rankings, ...) also his heroSlot and
		// pvpInfo, which FriendInfo.Init reads with it (his PVP places are there)
		HashSet<string> names = new HashSet<string>(fields.Select(field => field.ToString()));
		JsonObject result = new JsonObject();
		foreach (KeyValuePair<string, JsonNode> field in obj)
		{
			if (names.Contains(field.Key) || (names.Contains("*") && (IsPlain(field.Value) || (name != "user" && (field.Key == "heroSlot" || field.Key == "pvpInfo")))))
				result[field.Key] = field.Value == null ? null : field.Value.DeepClone();
		}
		JsonArray subs = request["entities"] as JsonArray;
		if (subs != null)
		{
			foreach (JsonNode sub in subs)
			{
				string subName = Text(sub.AsObject(), "name");
				if (obj[subName] != null)
					result[subName] = Select(subName, obj[subName], sub.AsObject());
			}
		}
		return result;
	}

	// a value, or a list of values; not an entity (object) nor a list of entities (an empty list may be either: not sent)
	private static bool IsPlain(JsonNode node)
	{
		if (node is JsonObject)
			return false;
		JsonArray list = node as JsonArray;
		return list == null || (list.Count > 0 && list.All(item => !(item is JsonObject)));
	}
}
