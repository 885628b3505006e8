using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The game server's stand-in, in this process on a free loopback port (GAME_SERVER_URL, set before Config is read).
public static class TestServer
{
	static GameServer s_server;

	[ModuleInitializer]
	internal static void PickPort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
	}

	// running, with the seed's player (not registered yet)
	public static GameServer Start()
	{
		if (s_server == null)
		{
			s_server = new GameServer();
			s_server.Start(Config.BASE_URL);
		}
		s_server.Reset();
		return s_server;
	}

	public static void Stop()
	{
		s_server.Dispose();
		s_server = null;
	}

	// HSP guest login and profile through HSPManager (the title's part), then the game server's register and login
	public static HSPManager LogIn()
	{
		LoadTitle();
		HSPManager hsp = SA_Singleton<HSPManager>.Instance;
		var hspDone = new HspCallbacks();
		hsp.Login(HSPCore.HSPLoginType.GUEST, hspDone);
		Engine.Run(5f, () => hspDone.loggedIn);
		hsp.LoadProfile(hspDone);
		Engine.Run(5f, () => hspDone.profile);
		Assert.True(hsp.hasProfile);

		bool done = false;
		User.Register((status, data) => {
			User.Login((s, d) => done = d.GetBoolean("success"));
		});
		Engine.Run(5f, () => done);
		Assert.NotNull(User.myInfo);
		return hsp;
	}

	// the first scene (the HSP plug-in's controller) and HSPManager started
	public static void LoadTitle()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		Engine.Frame();
		var hsp = SA_Singleton<HSPManager>.Instance;
		Engine.Frame();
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
	// J02: a new player is refused, registers with the HSP member number and logs in; the callback sees myInfo filled
	[Fact]
	public void NewPlayerRegistersWithTheMemberNumberAndLogsIn()
	{
		TestEnv.Reset();
		var server = TestServer.Start();
		TestServer.LoadTitle();
		HSPManager hsp = SA_Singleton<HSPManager>.Instance;
		var hspDone = new TestServer.HspCallbacks();
		hsp.Login(HSPCore.HSPLoginType.GUEST, hspDone);
		Engine.Run(5f, () => hspDone.loggedIn);
		hsp.LoadProfile(hspDone);
		Engine.Run(5f, () => hspDone.profile);
		string memberNo = hsp.profile.GetMemberNo().ToString();

		int refused = -1;
		User.Login((status, data) => refused = data.GetInt("status"));
		Engine.Run(5f, () => refused >= 0);
		Assert.Equal(GameServer.StatusNotFound, refused);
		Assert.Null(User.myInfo);

		string fullNameInCallback = null;
		User.Register((status, data) => {
			Assert.True(data.GetBoolean("success"));
			User.Login((s, d) => fullNameInCallback = User.myInfo.username);
		});
		Engine.Run(5f, () => fullNameInCallback != null);
		Assert.Equal(memberNo, fullNameInCallback);
		Assert.Equal(memberNo, (string)server.user["username"]);
		Assert.Equal(1000, User.myInfo.wealth.freeGold);
		Assert.False(User.myInfo.tutorial);
	}
}
