using System;
using System.IO;
using UnityEngine;

// Each test starts from a fresh engine (new PlayerPrefs folder, no objects, HSP signed out) with the player's scenes.
public static class TestEnv
{
	public static void Reset()
	{
		Engine.Reset();
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "earthkeeper-tests", Guid.NewGuid().ToString("N"));
		NE.Hsp.HspNativeBridge.Reset();
		// The C# half of HSP keeps the session in static state: a test starts signed out, as the app does.
		NE.Hsp.HspCoreImpl.Instance.IsLoggedIn = false;
		NE.Hsp.HspCoreImpl.Instance.LoginType = HSPCore.HSPLoginType.UNKNOWN;
		NE.Hsp.HspCoreImpl.Instance.MemberNo = -1;
		Scenes.Register();
	}
}
