// The player's scene builders: each scene as the root objects and components that the game's code expects there.
using UnityEngine;

public static class Scenes
{
	public const string First = "Splash";

	public static void Register()
	{
		Engine.RegisterScene(First, () => {
			new GameObject("HSPUnityPluginController").AddComponent<HSPUnityPluginController>();
			new GameObject("SplashUI").AddComponent<SplashUI>();
		});
		Engine.RegisterScene("Loading", () => { });
	}
}
