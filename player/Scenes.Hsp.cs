// The HSP sample app's scene: one object with the menu, the seven sample screens and the plug-in's controller
// (HSPExample.LoadExample finds each screen on its own object), and a clock that runs its frames in real time so
// that labels typed on standard input reach the screens while they are shown.
using System.Threading;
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
			new GameObject("RealTimeClock").AddComponent<RealTimeClock>();
		});
	}

	// One frame per Engine.FrameTime of wall-clock time.
	public class RealTimeClock : MonoBehaviour
	{
		void Update()
		{
			Thread.Sleep((int)(Engine.FrameTime * 1000f));
		}
	}
}
