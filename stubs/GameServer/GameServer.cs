// Stands in for the game's server: answers the game's POSTs (Config.URL_*) for one player kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

// One endpoint: a method of GameServer (any file of the partial class) taking the request and returning the answer.
// Areas add theirs in files of their own: [Endpoint("/unit/sell")] JsonObject UnitSell(JsonObject request) { ... }
[AttributeUsage(AttributeTargets.Method)]
public class EndpointAttribute : Attribute
{
	public readonly string path;
	public bool session = true;	// false: answered without a login (login, register, user info)

	public EndpointAttribute(string path)
	{
		this.path = path;
	}
}

public partial class GameServer : IDisposable
{
	public const string DefaultUrl = "http://127.0.0.1:5080";
	public const string CookieName = "EKSESSION";
	public const string AesHeader = "X-Aes-Type";

	// the stored data: "user" (the player, in the shape the game reads, sub-entities inside), "users" (other players),
	// "coupons" (number -> reward), and the top-level entities (efc, pvp, ...) that areas add
	public JsonObject data;

	private readonly string m_seedPath;
	private readonly Dictionary<string, KeyValuePair<EndpointAttribute, MethodInfo>> m_routes = new Dictionary<string, KeyValuePair<EndpointAttribute, MethodInfo>>();
	private readonly object m_lock = new object();
	private HttpListener m_listener;
	private string m_session;

	public GameServer(string seedPath = null)
	{
		m_seedPath = seedPath ?? Path.Combine(AppContext.BaseDirectory, "player.json");
		foreach (MethodInfo method in typeof(GameServer).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			EndpointAttribute endpoint = method.GetCustomAttribute<EndpointAttribute>();
			if (endpoint != null)
				m_routes.Add(endpoint.path, new KeyValuePair<EndpointAttribute, MethodInfo>(endpoint, method));
		}
		Reset();
	}

	// back to the seed: the stored player as in player.json, nobody logged in
	public void Reset()
	{
		lock (m_lock)
		{
			data = JsonNode.Parse(File.ReadAllText(m_seedPath)).AsObject();
			m_session = null;
		}
	}

	public JsonObject user
	{
		get { return data["user"].AsObject(); }
	}

	public void Start(string url)
	{
		m_listener = new HttpListener();
		m_listener.Prefixes.Add(url.TrimEnd('/') + "/");
		m_listener.Start();
		Task.Run(Listen);
	}

	public void Dispose()
	{
		if (m_listener != null)
			m_listener.Close();
		m_listener = null;
	}

	private async Task Listen()
	{
		HttpListener listener = m_listener;
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;	// closed
			}
			try
			{
				Serve(context);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: " + e);
				context.Response.StatusCode = 500;
			}
			context.Response.Close();
		}
	}

	private void Serve(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		HttpListenerResponse response = context.Response;
		string path = request.Url.AbsolutePath.TrimEnd('/');
		KeyValuePair<EndpointAttribute, MethodInfo> route;
		if (request.HttpMethod != "POST" || !m_routes.TryGetValue(path, out route))
		{
			response.StatusCode = 404;
			return;
		}

		string body;
		using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
			body = reader.ReadToEnd();
		string aesType = request.Headers[AesHeader];
		if (aesType != null)
			body = Crypt(body, aesType, false);
		JsonObject query = string.IsNullOrWhiteSpace(body) ? new JsonObject() : JsonNode.Parse(body).AsObject();

		JsonObject answer;
		lock (m_lock)
		{
			Cookie cookie = request.Cookies[CookieName];
			if (route.Key.session && (m_session == null || cookie == null || cookie.Value != m_session))
				answer = Fail(StatusNotLoggedIn, "Not logged in.");
			else
			{
				ChargeStars();
				answer = (JsonObject)route.Value.Invoke(this, new object[] { query });
			}
			answer["serverTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			Console.WriteLine("GameServer: " + path + " status " + answer["status"]);
			if (m_session != null)
				response.AppendHeader("Set-Cookie", CookieName + "=" + m_session + "; Path=/");
		}

		string text = answer.ToJsonString();
		if (aesType != null)
		{
			text = Crypt(text, aesType, true);
			response.AddHeader(AesHeader, aesType);
		}
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		response.ContentType = aesType != null ? "text/plain" : "application/json";
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
	}

	// base64 of the AES cipher text <-> the JSON text
	private static string Crypt(string text, string aesType, bool encrypt)
	{
		Aes.Type type = Enum.Parse<Aes.Type>(aesType);
		byte[] output;
		if (encrypt)
		{
			Aes.Encrypt(Encoding.UTF8.GetBytes(text), type, out output);
			return Convert.ToBase64String(output);
		}
		if (!Aes.Decrypt(Convert.FromBase64String(text), type, out output))
			throw new InvalidDataException("the body does not decrypt with " + aesType);
		return Encoding.UTF8.GetString(output);
	}

	#region answers

	// success, with the entities that the request's "entities" names (read after the change was made, the stars as of now)
	protected JsonObject Ok(JsonObject query, JsonObject answer = null)
	{
		ChargeStars();
		if (answer == null)
			answer = new JsonObject();
		answer["success"] = true;
		answer["status"] = 0;
		JsonArray entities = query["entities"] as JsonArray;
		if (entities != null)
		{
			foreach (JsonNode entity in entities)
				AddEntity(answer, entity.AsObject());
		}
		return answer;
	}

	protected static JsonObject Fail(int status, string message)
	{
		return new JsonObject
		{
			["success"] = false,
			["status"] = status,
			["error"] = new JsonObject { ["message"] = message },
		};
	}

	protected static string Text(JsonObject query, string key, string defaultValue = null)
	{
		JsonNode node = query[key];
		return node == null ? defaultValue : node.ToString();
	}

	// the stored time format of the game's entities
	protected static string Now()
	{
		return DateTime.UtcNow.ToString("yyyyMMddHHmmss");
	}

	#endregion
}
