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
				ObjectManager objectManager = new GameObject("ObjectManager").AddComponent<ObjectManager>();
				// the units and heroes ObjectManager follows are found at run time: none in the scene
				foreach (UnitObject unit in new UnitObject[] { objectManager.m_firstPlayerUnit, objectManager.m_firstEnemyUnit, objectManager.playerHero, objectManager.emenyHero })
					Object.DestroyImmediate(unit.gameObject);
				objectManager.m_firstPlayerUnit = objectManager.m_firstEnemyUnit = objectManager.playerHero = objectManager.emenyHero = null;
				objectManager.bulletGuideLines.Add(new ObjectManager.BulletGuidLineInfo(0, "straight", new AnimationCurve()));
				new GameObject("MapManager").AddComponent<MapManager>();
				new GameObject("EffectObjectPool").AddComponent<EffectObjectPool>();
				new GameObject("CameraManObject").AddComponent<CameraManObject>();
				IngameUIManager ui = new GameObject("IngameUIManager").AddComponent<IngameUIManager>();
				ui.screenEffect.spineAnimationObject = SpineObject(ui.screenEffect.transform, "spineAnimationObject");
				new GameObject("TimeScaleButton").AddComponent<TimeScaleButton>();
				// the result screen with its buttons, hidden until the stage ends (IngameUIManager shows it)
				ResultScreen result = new GameObject("ResultScreen").AddComponent<ResultScreen>();
				WireResultScreen(result);
				Child(result, "ResultButtons").AddComponent<ResultButtons>();
				result.HideUI();
			});
		}
	}

	// A Spine object as prefabs have it: the SpineAnimationManager beside its SkeletonAnimation.
	static SpineAnimationManager SpineObject(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.AddComponent<Spine.Unity.SkeletonAnimation>();
		return go.AddComponent<SpineAnimationManager>();
	}
}
