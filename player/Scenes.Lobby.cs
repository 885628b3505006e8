// The lobby scene: the UI root with the lobby's manager (its camera and title screen are wired as its fields);
// the tutorial's story scenes that the title starts for a new player: the Synopsys cut-scene player.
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
		foreach (string name in new[] { "Synopsys0", "Synopsys1", "Synopsys2", "Synopsys3" })
			Engine.RegisterScene(name, () => new GameObject("Synopsys").AddComponent<Synopsys>());
	}
}
