// The battle's scenes: Ingame (a stage) and PVP, each with the managers that the battle's code finds at its root.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterIngame()
	{
		foreach (string name in new[] { "Ingame", "PVP" })
		{
			Engine.RegisterScene(name, () => {
				new GameObject("StageManager").AddComponent<StageManager>();
				new GameObject("ObjectManager").AddComponent<ObjectManager>();
				new GameObject("MapManager").AddComponent<MapManager>();
				new GameObject("EffectObjectPool").AddComponent<EffectObjectPool>();
				new GameObject("CameraManObject").AddComponent<CameraManObject>();
				new GameObject("IngameUIManager").AddComponent<IngameUIManager>();
				new GameObject("TimeScaleButton").AddComponent<TimeScaleButton>();
				WireResultScreen(new GameObject("ResultScreen").AddComponent<ResultScreen>());
				new GameObject("ResultButtons").AddComponent<ResultButtons>();
			});
		}
	}
}
