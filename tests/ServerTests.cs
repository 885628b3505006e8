extern alias StandIn;
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using GameServer = StandIn::GameServer;

// The game server's stand-in, in this process on a free loopback port (GAME_SERVER_URL, set before Config is read).
public static class TestServer
{
	static GameServer s_server;
	static bool s_listening;

	[ModuleInitializer]
	internal static void PickPort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
	}

	// running, with the seed's player (not registered yet); the game forgets the player of the test before
	public static GameServer Start()
	{
		if (s_server == null)
			s_server = new GameServer();
		s_server.Reset();
		typeof(User).GetProperty("myInfo").SetValue(null, null);
		Resume();
		return s_server;
	}

	// not listening (the data kept): a post fails to connect
	public static void Stop()
	{
		s_server.Dispose();
		s_listening = false;
	}

	public static void Resume()
	{
		if (!s_listening)
			s_server.Start(Config.BASE_URL);
		s_listening = true;
	}

	// the title's part: the first scene (the HSP plug-in's controller), the tables, HSP guest login and profile
	public static HSPManager HspLogIn()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		AssetManager.LoadTable();
		Engine.Frame();
		HSPManager hsp = SA_Singleton<HSPManager>.Instance;
		Engine.Frame();
		var hspDone = new HspCallbacks();
		hsp.Login(HSPCore.HSPLoginType.GUEST, hspDone);
		Engine.Run(5f, () => hspDone.loggedIn);
		hsp.LoadProfile(hspDone);
		Engine.Run(5f, () => hspDone.profile);
		Assert.True(hsp.hasProfile);
		return hsp;
	}

	// HspLogIn, then the game server's register and login
	public static HSPManager LogIn()
	{
		HSPManager hsp = HspLogIn();
		bool done = false;
		User.Register((status, data) => {
			User.Login((s, d) => done = d.GetBoolean("success"));
		});
		Engine.Run(5f, () => done);
		Assert.NotNull(User.myInfo);
		return hsp;
	}

	public class HspCallbacks : HSPCore.HSPLoginCB, HSPMyProfile.HSPLoadMyProfileCB
	{
		public bool loggedIn, profile;
		public void OnLogin(HSPResult result, bool isPlayable) { loggedIn = result.IsSuccess(); }
		public void OnMyProfileLoad(HSPMyProfile myProfile, HSPResult result) { profile = result.IsSuccess(); }
	}
}

public class ServerTests
{
	// A new player is refused, registers with the HSP member number and logs in; the callback sees myInfo filled
	[Fact]
	public void NewPlayerRegistersWithTheMemberNumberAndLogsIn()
	{
		TestEnv.Reset();
		var server = TestServer.Start();
		HSPManager hsp = TestServer.HspLogIn();
		string memberNo = hsp.profile.GetMemberNo().ToString();

		int refused = -1;
		User.Login((status, data) => refused = data.GetInt("status"));
		Engine.Run(5f, () => refused >= 0);
		Assert.Equal(GameServer.StatusNotFound, refused);
		Assert.Null(User.myInfo);

		string usernameInCallback = null;
		User.Register((status, data) => {
			Assert.True(data.GetBoolean("success"));
			User.Login((s, d) => usernameInCallback = User.myInfo.username);
		});
		Engine.Run(5f, () => usernameInCallback != null);
		Assert.Equal(memberNo, usernameInCallback);
		Assert.Equal(memberNo, (string)server.user["username"]);
		Assert.Equal(1000, User.myInfo.wealth.freeGold);
		Assert.False(User.myInfo.tutorial);
	}

	// RetryAuth: a lost session is authenticated again and the call sent once more; when that fails the caller
	// gets the server's "please log in"
	[Fact]
	public void LostSessionIsAuthenticatedAgainOnce()
	{
		TestEnv.Reset();
		var server = TestServer.Start();
		TestServer.LogIn();

		PlayerPrefsManager.SetCookieInfo(string.Empty);
		bool renamed = false;
		User.UpdateName("Keeper", (status, data) => renamed = data.GetBoolean("success"));
		Engine.Run(5f, () => renamed);
		Assert.Equal("Keeper", User.myInfo.fullname);
		Assert.NotEqual(string.Empty, PlayerPrefsManager.GetCookieInfo());

		server.Reset();
		int status14 = -1;
		User.UpdateName("Other", (status, data) => status14 = data.GetInt("status"));
		Engine.Run(5f, () => status14 >= 0);
		Assert.Equal(GameServer.StatusNotLoggedIn, status14);
		Assert.Equal("Keeper", User.myInfo.fullname);
	}

	// Logging out clears the player and the login flags and asks for the title (Lobby); with no connection it
	// shows the connection error and keeps the player
	[Fact]
	public void LogoutClearsThePlayerAndReturnsToTheTitle()
	{
		TestEnv.Reset();
		TestServer.Start();
		TestServer.LogIn();
		UICamera.currentCamera = new GameObject("UICamera").AddComponent<Camera>();
		bool lobbyAsked = false;
		Engine.RegisterScene("Lobby", () => lobbyAsked = true);
		PlayerPrefsManager.SetAlreadyLogin();

		TestServer.Stop();
		User.Logout();
		Engine.Run(2f, () => UnityEngine.Object.FindObjectOfType<ConnectErrorPopup>() != null);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<ConnectErrorPopup>());
		Assert.NotNull(User.myInfo);

		TestServer.Resume();
		User.Logout();
		Engine.Run(10f, () => lobbyAsked);
		Assert.True(lobbyAsked);
		Assert.Null(User.myInfo);
		Assert.Equal((int)HSPCore.HSPLoginType.UNKNOWN, PlayerPrefs.GetInt("userType", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("AlreadyLogin", -1));
	}

	// The nickname popup refuses one letter and a forbidden word, and stores a good name on the server
	[Fact]
	public void NicknamePopupRefusesOneLetterAndStoresAGoodName()
	{
		TestEnv.Reset();
		var server = TestServer.Start();
		TestServer.LogIn();
		UICamera.currentCamera = new GameObject("UICamera").AddComponent<Camera>();
		bool? closed = null;
		InputPopup.ShowInputPopup(InputPopup.InputType.NickName, ok => closed = ok);
		var popup = InputPopup.Instance;

		popup.inputText.label.text = "K";
		popup.OnClickOK();
		Assert.Equal(LangPack.Get("InvalidNickName"), InfoPopup.Instance.descLabel.text);
		popup.inputText.label.text = "admin1";
		popup.OnClickOK();
		Assert.Equal(LangPack.Get("InvalidNickName2"), InfoPopup.Instance.descLabel.text);
		Engine.Run(1f);
		Assert.Null(closed);
		Assert.Equal("", (string)server.user["fullName"]);

		popup.inputText.label.text = "Keeper";
		popup.OnClickOK();
		Engine.Run(5f, () => closed != null);
		Assert.True(closed);
		Assert.Equal("Keeper", User.myInfo.fullname);
		Assert.Equal("Keeper", (string)server.user["fullName"]);
	}

	// A coupon's reward arrives as a mailbox message; an unknown number shows the server's text, a used one the
	// game's own text
	[Fact]
	public void CouponRewardArrivesAsAMessage()
	{
		TestEnv.Reset();
		TestServer.Start();
		TestServer.LogIn();
		UICamera.currentCamera = new GameObject("UICamera").AddComponent<Camera>();
		bool? closed = null;
		InputPopup.ShowInputPopup(InputPopup.InputType.Coupon, ok => closed = ok);
		var popup = InputPopup.Instance;

		popup.inputText.label.text = "ABCDEFGH12345678";
		popup.OnClickOK();
		Engine.Run(5f, () => InfoPopup.Instance != null);
		Assert.Equal("The coupon number ABCDEFGH12345678 does not exist.", InfoPopup.Instance.descLabel.text);
		Assert.Empty(User.myInfo.messages);

		popup.inputText.label.text = "EARTHKEEPER20261";
		popup.OnClickOK();
		Engine.Run(5f, () => closed != null);
		Assert.True(closed);
		var message = Assert.Single(User.myInfo.messages).Value;
		Assert.Equal(TakeType.stone, message.rewardType);
		Assert.Equal("クーポンの報酬です。", message.text);

		bool used = false;
		Wealth.InputCoupon("EARTHKEEPER20261", (status, data) => used = data.GetInt("status") == GameServer.StatusCouponUsed);
		Engine.Run(5f, () => used);
		Assert.True(LangPack.ContainsKey("ErrorCouponMessage" + GameServer.StatusCouponUsed));
		Assert.Single(User.myInfo.messages);
	}

	// Push and language go to the server, the language also to PlayerPrefs and the texts; sound switches off
	// and on; with no connection the setting's callback gets the failure
	[Fact]
	public void SettingsReachTheServerAndTheSound()
	{
		TestEnv.Reset();
		var server = TestServer.Start();
		TestServer.LogIn();

		var answers = new System.Collections.Generic.List<HttpManager.HttpStatus>();
		User.PushSetting(false, (status, data) => answers.Add(status));
		LangPack.ChangeLangType(LangPack.LangType.ENG);
		User.LangSetting(LangPack.langCode.ToString(), (status, data) => answers.Add(status));
		Engine.Run(5f, () => answers.Count == 2);
		Assert.Equal(new[] { HttpManager.HttpStatus.Ok, HttpManager.HttpStatus.Ok }, answers);
		Assert.False((bool)server.account["push"]);
		Assert.Equal("en", (string)server.account["lang"]);
		Assert.Equal((int)LangPack.LangType.ENG, PlayerPrefs.GetInt("LangType", 0));
		Assert.Equal("Enter a coupon number", LangPack.Get("InputCoupon"));

		var sound = SoundManager.instance;
		sound.PlayBgm(SoundManager.SoundType.bgm, SoundManager.bgmSoundName.main_bgm.ToString());
		Assert.True(sound.bgmSource.isPlaying);
		PlayerPrefsManager.SetMusicOn(false);
		PlayerPrefsManager.SetSFXOn(false);
		sound.ChangeVolum();
		Assert.False(sound.bgmSource.isPlaying);
		Assert.False(PlayerPrefsManager.IsOnSFX());
		PlayerPrefsManager.SetMusicOn(true);
		sound.ChangeVolum();
		Assert.True(sound.bgmSource.isPlaying);

		TestServer.Stop();
		answers.Clear();
		User.PushSetting(true, (status, data) => answers.Add(status));
		Engine.Run(5f, () => answers.Count == 1);
		Assert.Equal(HttpManager.HttpStatus.BadRequest, answers[0]);
		Assert.False((bool)server.account["push"]);
	}

	// Each lobby screen asks for its data once a period (unless forced) and the answer is applied; UpdateInfo
	// asks once a minute; the option screen asks nothing
	[Fact]
	public void LobbyRefreshAsksOncePerPeriodAndAppliesTheAnswer()
	{
		TestEnv.Reset();
		var server = TestServer.Start();
		TestServer.LogIn();
		var wealth = server.user["wealth"];
		bool? result = null;

		wealth["freeGold"] = 1234;
		User.myInfo.UpdateDetailInfo(LobbyUIManager.LobbyState.Main, ok => result = ok);
		Engine.Run(5f, () => result != null);
		Assert.Equal(1234, User.myInfo.wealth.freeGold);

		wealth["freeGold"] = 999;
		result = null;
		User.myInfo.UpdateDetailInfo(LobbyUIManager.LobbyState.Main, ok => result = ok);
		User.myInfo.UpdateDetailInfo(LobbyUIManager.LobbyState.Option, ok => result = result & ok);
		Engine.Run(0.5f);
		Assert.True(result);
		Assert.Equal(1234, User.myInfo.wealth.freeGold);
		User.myInfo.UpdateDetailInfo(LobbyUIManager.LobbyState.Main, ok => result = ok, true);
		Engine.Run(5f, () => User.myInfo.wealth.freeGold == 999);
		Assert.Equal(999, User.myInfo.wealth.freeGold);

		wealth["freeGold"] = 500;
		result = null;
		User.myInfo.UpdateInfo(ok => result = ok);
		Assert.False(result);
		Timef.timestamp += 61000;
		User.myInfo.UpdateInfo(ok => result = ok);
		Engine.Run(5f, () => result == true);
		Assert.Equal(500, User.myInfo.wealth.freeGold);
	}

	// The encrypted overload: the body and the answer go as AES (the server decrypts), the loading spinner shows
	// until the answer, the clock follows the server's and the answer's entities are applied before the callback
	[Fact]
	public void EncryptedPostShowsLoadingAndAppliesTheAnswer()
	{
		TestEnv.Reset();
		var server = TestServer.Start();
		TestServer.LogIn();
		server.user["wealth"]["stone"] = 42;
		Timef.timestamp -= 3600000;

		int stoneInCallback = -1;
		var entities = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>();
		entities.Add(Util.CreateEntityReq("user", -1, new object[] { "id", "wealth" }));
		JSON.post(Config.URL_ENTITY, new System.Collections.Generic.Dictionary<string, object> { { "entities", entities } },
			(status, data) => stoneInCallback = User.myInfo.wealth.paidStone, Aes.Type.Default, true);
		Assert.True(Loading.isEnable);
		Engine.Run(5f, () => stoneInCallback >= 0);
		Assert.Equal(42, stoneInCallback);
		Assert.InRange(Timef.timestamp - System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -60000, 60000);
		Engine.Run(1f);
		Assert.False(Loading.isEnable);
	}
}
