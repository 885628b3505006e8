// Stands in for the game server's friend calls (/friend/*): the other players ("users") are suggested and found by
// name; the player's friends ("friends") and the requests it received ("friendRequests") change as asked.
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	private JsonArray List(JsonObject owner, string name)
	{
		if (owner[name] == null)
			owner[name] = new JsonArray();
		return owner[name].AsArray();
	}

	private static JsonNode ById(JsonArray list, string key, int id)
	{
		return list.FirstOrDefault(item => item[key] != null && (int)item[key] == id);
	}

	// the other players who are not friends yet
	[Endpoint("/friend/suggest")]
	private JsonObject FriendSuggest(JsonObject query)
	{
		JsonArray friends = List(user, "friends");
		JsonArray users = new JsonArray(List(data, "users").Where(other => ById(friends, "id", (int)other["id"]) == null)
			.Select(other => other.DeepClone()).ToArray());
		return Ok(query, new JsonObject { ["users"] = users });
	}

	// the other players whose name holds the text
	[Endpoint("/friend/find")]
	private JsonObject FriendFind(JsonObject query)
	{
		string name = Text(query, "name", "");
		JsonArray users = new JsonArray(List(data, "users").Where(other => Text(other.AsObject(), "fullName", "").Contains(name))
			.Select(other => other.DeepClone()).ToArray());
		return Ok(query, new JsonObject { ["users"] = users });
	}

	// a request sent to another player: that player is marked as asked
	[Endpoint("/friend/request")]
	private JsonObject FriendRequest(JsonObject query)
	{
		JsonNode other = ById(List(data, "users"), "id", (int)query["userId"]);
		if (other == null)
			return Fail(StatusNotFound, "No such user.");
		other["requested"] = true;
		return Ok(query);
	}

	// another player made a friend at once
	[Endpoint("/friend/add")]
	private JsonObject FriendAdd(JsonObject query)
	{
		JsonNode other = ById(List(data, "users"), "id", (int)query["userId"]);
		if (other == null)
			return Fail(StatusNotFound, "No such user.");
		JsonArray friends = List(user, "friends");
		if (ById(friends, "id", (int)other["id"]) == null)
			friends.Add(other.DeepClone());
		return Ok(query);
	}

	// a received request (by requestId) accepted (the sender becomes a friend: his stored record among "users", with his
	// decks, else the request's) or refused; it is gone either way
	[Endpoint("/friend/accept")]
	private JsonObject FriendAccept(JsonObject query)
	{
		JsonArray requests = List(user, "friendRequests");
		JsonNode request = ById(requests, "requestId", (int)query["requestId"]);
		if (request == null)
			return Fail(StatusNotFound, "No such request.");
		requests.Remove(request);
		if ((bool)query["accept"])
			List(user, "friends").Add((ById(List(data, "users"), "id", (int)request["id"]) ?? request).DeepClone());
		return Ok(query);
	}

	[Endpoint("/friend/delete")]
	private JsonObject FriendDelete(JsonObject query)
	{
		JsonArray friends = List(user, "friends");
		JsonNode friend = ById(friends, "id", (int)query["userId"]);
		if (friend == null)
			return Fail(StatusNotFound, "Not a friend.");
		friends.Remove(friend);
		return Ok(query);
	}
}
