// Stands in for the game server's coupon call (/product/coupon): a known number sends its reward to the mailbox once.
using System.Text.Json.Nodes;

public partial class GameServer
{
	public const int StatusCouponUsed = 2;		// ErrorCouponMessage2
	public const int StatusCouponUnknown = 100;	// no text in the game's lang table: the game shows the server's message

	// "coupons": { number: { text, textEng, takeType, takeId, takeNumber } }; "usedCoupons": [number, ...]
	[Endpoint("/product/coupon")]
	private JsonObject ProductCoupon(JsonObject query)
	{
		string number = Text(query, "number", "");
		JsonObject coupons = data["coupons"] as JsonObject;
		JsonObject reward = coupons == null ? null : coupons[number] as JsonObject;
		if (reward == null)
			return Fail(StatusCouponUnknown, "The coupon number " + number + " does not exist.");
		if (data["usedCoupons"] == null)
			data["usedCoupons"] = new JsonArray();
		JsonArray used = data["usedCoupons"].AsArray();
		foreach (JsonNode usedNumber in used)
		{
			if (usedNumber.ToString() == number)
				return Fail(StatusCouponUsed, "The coupon has already been used.");
		}
		used.Add(number);
		SendMessage(reward, 0);
		return Ok(query);
	}

	// a new message in the player's mailbox carrying the reward (takeType, takeId, takeNumber, text, textEng)
	protected JsonObject SendMessage(JsonObject reward, int senderId)
	{
		if (user["messages"] == null)
			user["messages"] = new JsonArray();
		JsonArray messages = user["messages"].AsArray();
		int id = 1;
		foreach (JsonNode message in messages)
			id = System.Math.Max(id, (int)message["id"] + 1);
		JsonObject added = reward.DeepClone().AsObject();
		added["id"] = id;
		added["senderId"] = senderId;
		added["dateCreated"] = Now();
		added["dateEnd"] = System.DateTime.UtcNow.AddDays(7).ToString("yyyyMMddHHmmss");
		messages.Add(added);
		return added;
	}
}
