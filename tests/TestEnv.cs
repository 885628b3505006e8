using System;
using System.IO;
using System.Reflection;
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
		// The game's own static state, as a fresh app start has it: no player, no tutorial story running (it swaps the
		// deck, items and helper for the synopsis' own), PlayerPrefs read again from the new folder, no popup or loading open.
		Field(typeof(User), "<myInfo>k__BackingField").SetValue(null, null);
		Synopsys.showSynopsys = false;
		Field(typeof(Synopsys), "currentScene").SetValue(null, Synopsys.SynopsysScene.OutOfIndex);
		Field(typeof(PlayerPrefsManager), "isGetData").SetValue(null, false);
		EarthKeeperPopupUI.popupStack.Clear();
		((System.Collections.IDictionary)Field(typeof(Loading), "m_list").GetValue(null)).Clear();
		Scenes.Register();
	}

	static FieldInfo Field(Type type, string name)
	{
		return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
	}
}
