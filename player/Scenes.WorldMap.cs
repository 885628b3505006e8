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
			map.mapCamera = MapChild(map, "Camera").AddComponent<Camera>();
			for (int id = 1; id <= 40; id++)
			{
				StageObject stage = MapChild(map, "Stage" + id).AddComponent<StageObject>();
				stage.stageId = id;
				stage.lockObject = MapChild(stage, "Lock");
				stage.currentMark = MapChild(stage, "CurrentMark");
				stage.score = MapChild(stage, "Score").AddComponent<StageScore>();
				stage.score.stars = new[] { MapChild(stage.score, "Star1"), MapChild(stage.score, "Star2"), MapChild(stage.score, "Star3") };
				stage.heroReward = MapChild(stage, "HeroReward").AddComponent<StageHeroReward>();
				stage.speedReward = MapChild(stage, "SpeedReward").AddComponent<StageSpeedReward>();
				MapChild(map, "Cloud" + id).AddComponent<StageCloud>().stageId = id;
			}
			WorldMapMapIcon nextArea = MapChild(map, "NextAreaIcon").AddComponent<WorldMapMapIcon>();
			nextArea.stageIds = new[] { 31, 41 };
			nextArea.positions = new[] { Vector3.zero, Vector3.zero };
		});

		foreach (string name in new[] { "Synopsys0", "Synopsys1", "Synopsys2", "Synopsys3" })
		{
			Engine.RegisterScene(name, () => {
				GameObject root = new GameObject("Synopsys");
				GameObject skip = MapChild(root, "SkipButton");
				skip.AddComponent<UISprite>();
				skip.AddComponent<AutoAlpaAnimte>();
				skip.SetActive(false);
				Synopsys synopsys = root.AddComponent<Synopsys>();
				synopsys.skipButton = skip.AddComponent<UIButton>();
				synopsys.synopsysScene = MapChild(root, "SynopsysScene").AddComponent<Spine.Unity.SkeletonAnimation>();
				synopsys.spineScene = MapChild(root, "SpineScene").AddComponent<Spine.Unity.SkeletonAnimation>();
			});
		}
	}

	static GameObject MapChild(Component parent, string name)
	{
		return MapChild(parent.gameObject, name);
	}

	static GameObject MapChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
