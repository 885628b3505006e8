// Stands in for the game server's account calls (/user/*): the one stored player registers, logs in and changes its settings.
using System;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// the codes of the game's lang table (ErrorMessage{status})
	public const int StatusInvalid = 1;
	public const int StatusNotFound = 6;
	public const int StatusNotLoggedIn = 14;

	// what the account keeps besides the player: password, osType, lang, push, lastLogin (the day, yyyyMMdd)
	public JsonObject account
	{
		get
		{
			if (data["account"] == null)
				data["account"] = new JsonObject();
			return data["account"].AsObject();
		}
	}

	private bool IsRegistered(string username)
	{
		string stored = Text(user, "username", "");
		return stored != "" && stored == username;
	}

	// the player of the stored data becomes this account (the stand-in keeps one player)
	[Endpoint("/user/register", session = false)]
	private JsonObject UserRegister(JsonObject query)
	{
		string username = Text(query, "username", "");
		if (username == "")
			return Fail(StatusInvalid, "No user name.");
		if (Text(user, "username", "") != "")
			return Fail(StatusInvalid, "The account is already registered.");
		user["username"] = username;
		user["deviceId"] = Text(query, "deviceId");
		user["userType"] = Text(query, "userType", "guest");
		account["password"] = Text(query, "password");
		account["osType"] = Text(query, "osType");
		account["lang"] = Text(query, "lang");
		user["wealth"]["lastUpdated"] = Now();	// the new account's wallet: its stars count from now
		return Ok(query);
	}

	[Endpoint("/user/login", session = false)]
	private JsonObject UserLogin(JsonObject query)
	{
		if (!IsRegistered(Text(query, "username")))
			return Fail(StatusNotFound, "The user is not registered.");
		if (Text(query, "password") != Text(account, "password"))
			return Fail(StatusInvalid, "The password does not match.");

		foreach (string key in new string[] { "userType", "deviceId", "profileURL" })
		{
			if (query[key] != null)
				user[key] = Text(query, key);
		}
		foreach (string key in new string[] { "osType", "lang" })
		{
			if (query[key] != null)
				account[key] = Text(query, key);
		}
		// a login on a day not logged in yet counts one more day of attendance
		string today = Now().Substring(0, 8);
		if (Text(account, "lastLogin") != today)
			user["attendance"] = (int)user["attendance"] + 1;
		account["lastLogin"] = today;
		m_session = Guid.NewGuid().ToString("N");
		return Ok(query);
	}

	[Endpoint("/user/info", session = false)]
	private JsonObject UserInfo(JsonObject query)
	{
		if (!IsRegistered(Text(query, "username")))
			return Fail(StatusNotFound, "The user is not registered.");
		return Ok(query, new JsonObject { ["username"] = Text(user, "username"), ["fullName"] = Text(user, "fullName", "") });
	}

	[Endpoint("/user/logout")]
	private JsonObject UserLogout(JsonObject query)
	{
		m_session = null;
		return Ok(query);
	}

	// push on/off, or the language
	[Endpoint("/user/setup")]
	private JsonObject UserSetup(JsonObject query)
	{
		if (query["push"] != null)
			account["push"] = (bool)query["push"];
		string lang = Text(query, "lang");
		if (lang != null)
			account["lang"] = lang;
		return Ok(query);
	}

	[Endpoint("/user/update")]
	private JsonObject UserUpdate(JsonObject query)
	{
		string fullName = Text(query, "fullName", "");
		if (fullName == "")
			return Fail(StatusInvalid, "No name.");
		user["fullName"] = fullName;
		return Ok(query);
	}

	[Endpoint("/user/tutorial")]
	private JsonObject UserTutorial(JsonObject query)
	{
		user["tutorial"] = true;
		return Ok(query);
	}
}
