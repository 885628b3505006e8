// The lobby scene: the UI root with the lobby's manager (its camera and title screen are wired as its fields).
// The tutorial's story scenes that the title starts for a new player are in Scenes.WorldMap.cs.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterLobby()
	{
		Engine.RegisterScene("Lobby", () => {
			GameObject root = new GameObject("UI Root");
			root.AddComponent<UIRoot>();
			root.AddComponent<LobbyUIManager>();
		});
	}
}
