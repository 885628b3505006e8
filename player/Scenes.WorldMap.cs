// The world map (loaded additively on the lobby: the map with its camera, a button per stage with its lock, mark,
// stars and rewards, a cloud over each stage not yet in the game, the icon of the next area) and the tutorial's
// cut-scenes Synopsys0..3 (the Synopsys player with its Spine scenes and its hidden skip button).
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterWorldMap()
	{
		Engine.RegisterScene("WorldMap", () => {
			WorldMapScript map = new GameObject("WorldMap").AddComponent<WorldMapScript>();
			map.mapCamera = Child(map, "Camera").AddComponent<Camera>();
			for (int id = 1; id <= 40; id++)
			{
				StageObject stage = Child(map, "Stage" + id).AddComponent<StageObject>();
				stage.stageId = id;
				stage.lockObject = Child(stage, "Lock");
				stage.currentMark = Child(stage, "CurrentMark");
				stage.score = Child(stage, "Score").AddComponent<StageScore>();
				stage.score.stars = new[] { Child(stage.score, "Star1"), Child(stage.score, "Star2"), Child(stage.score, "Star3") };
				stage.heroReward = Child(stage, "HeroReward").AddComponent<StageHeroReward>();
				stage.speedReward = Child(stage, "SpeedReward").AddComponent<StageSpeedReward>();
				Child(map, "Cloud" + id).AddComponent<StageCloud>().stageId = id;
			}
			WorldMapMapIcon nextArea = Child(map, "NextAreaIcon").AddComponent<WorldMapMapIcon>();
			nextArea.stageIds = new[] { 31, 41 };
			nextArea.positions = new[] { Vector3.zero, Vector3.zero };
		});

		foreach (string name in new[] { "Synopsys0", "Synopsys1", "Synopsys2", "Synopsys3" })
		{
			Engine.RegisterScene(name, () => {
				GameObject root = new GameObject("Synopsys");
				GameObject skip = Child(root, "SkipButton");
				skip.AddComponent<UISprite>();
				skip.AddComponent<AutoAlpaAnimte>();
				skip.SetActive(false);
				Synopsys synopsys = root.AddComponent<Synopsys>();
				synopsys.skipButton = skip.AddComponent<UIButton>();
				synopsys.synopsysScene = Child(root, "SynopsysScene").AddComponent<Spine.Unity.SkeletonAnimation>();
				synopsys.spineScene = Child(root, "SpineScene").AddComponent<Spine.Unity.SkeletonAnimation>();
			});
		}
	}

	static GameObject Child(Component parent, string name)
	{
		return Child(parent.gameObject, name);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
