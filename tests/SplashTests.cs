using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SplashTests
{
	[Fact]
	public void SplashShowsItsLogosAndThenAsksForTheLobby()
	{
		TestEnv.Reset();
		float lobbyAskedAt = -1f;
		Engine.RegisterScene("Lobby", () => lobbyAskedAt = Time.realtimeSinceStartup);

		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		Engine.Frame();
		var splash = Object.FindObjectOfType<SplashUI>();
		Engine.Run(1.5f);
		Assert.Equal(1f, splash.bg_1.alpha);
		Assert.True(splash.logo_1.alpha > 0f);
		Assert.True(lobbyAskedAt < 0f);

		Engine.Run(8f, () => lobbyAskedAt >= 0f);
		Assert.InRange(lobbyAskedAt, 4.9f, 5.3f);
		Assert.True(splash == null);
	}
}
