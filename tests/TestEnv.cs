using System;
using System.IO;
using UnityEngine;

// Each test starts from a fresh engine (new PlayerPrefs folder, no objects) with the player's scenes.
public static class TestEnv
{
	public static void Reset()
	{
		Engine.Reset();
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "earthkeeper-tests", Guid.NewGuid().ToString("N"));
		NE.Hsp.HspNativeBridge.Reset();
		Scenes.Register();
	}
}
