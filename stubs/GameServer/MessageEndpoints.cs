// Stands in for the game server's mailbox calls (/message/accept, /message/acceptAll, /message/friend).
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// the message is gone and its reward granted
	[Endpoint("/message/accept")]
	private JsonObject MessageAccept(JsonObject query)
	{
		JsonObject message = FindIn("messages", (int)query["messageId"]);
		if (message == null)
			return Fail(StatusNotFound, "No message " + query["messageId"] + ".");
		return Ok(query, Take(message));
	}

	// every message is gone and its reward granted: takes[]
	[Endpoint("/message/acceptAll")]
	private JsonObject MessageAcceptAll(JsonObject query)
	{
		JsonArray takes = new JsonArray();
		foreach (JsonObject message in List("messages").ToList())
			takes.Add(Take(message));
		return Ok(query, new JsonObject { ["takes"] = takes });
	}

	private JsonObject Take(JsonObject message)
	{
		List("messages").Remove(message);
		string takeType = Text(message, "takeType", "");
		int takeId = message["takeId"] == null ? 0 : (int)message["takeId"];
		int takeNumber = message["takeNumber"] == null ? 0 : (int)message["takeNumber"];
		Give(takeType, takeId, takeNumber);
		return new JsonObject { ["takeType"] = takeType, ["takeId"] = takeId, ["takeNumber"] = takeNumber, ["friendPointOver"] = false };
	}

	// a friend point to a friend, once a day (the friend's lastFriendShip)
	[Endpoint("/message/friend")]
	private JsonObject MessageFriend(JsonObject query)
	{
		JsonObject friend = FindIn("friends", (int)query["friendId"]);
		if (friend == null)
			return Fail(StatusNotFound, "No friend " + query["friendId"] + ".");
		DateTime last = DateTime.ParseExact(Text(friend, "lastFriendShip", "20000101000000"), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		if (DateTime.UtcNow - last < TimeSpan.FromHours(24))
			return Fail(StatusReceived, "A friend point was already sent today.");
		friend["lastFriendShip"] = Now();
		return Ok(query, new JsonObject { ["friendPointOver"] = false });
	}
}
