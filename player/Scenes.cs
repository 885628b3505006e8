// The player's scene builders: each scene as the root objects and components that the game's code expects there.
// Each area adds its scenes in a file of its own (Scenes.<Area>.cs) through the partial methods below.
using UnityEngine;

public static partial class Scenes
{
	public const string First = "Splash";

	public static void Register()
	{
		Engine.RegisterScene(First, () => {
			new GameObject("HSPUnityPluginController").AddComponent<HSPUnityPluginController>();
			new GameObject("SplashUI").AddComponent<SplashUI>();
		});
		Engine.RegisterScene("Loading", () => { });
		RegisterHsp();
		RegisterLobby();
		RegisterIngame();
		RegisterWorldMap();
		RegisterPrefabs();
	}

	static partial void RegisterHsp();
	static partial void RegisterLobby();
	static partial void RegisterIngame();
	static partial void RegisterWorldMap();
	static partial void RegisterPrefabs();
}
