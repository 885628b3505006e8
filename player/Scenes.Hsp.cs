// The HSP sample app's scene: one object with the menu, the seven sample screens and the plug-in's controller
// (HSPExample.LoadExample finds each screen on its own object).
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterHsp()
	{
		Engine.RegisterScene("HSPExample", () => {
			GameObject example = new GameObject("HSPExample");
			example.AddComponent<HSPUnityPluginController>();
			example.AddComponent<HSPExample>();
			example.AddComponent<HSPCoreExample>();
			example.AddComponent<ProfileExample>();
			example.AddComponent<RankingExample>();
			example.AddComponent<PurchaseExample>();
			example.AddComponent<UtilExample>();
			example.AddComponent<HSPUiExample>();
			example.AddComponent<SocialExample>();
		});
	}
}
