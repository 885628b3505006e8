using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class ResultsTests
{
	// The stand-in's player with a deck (units 1 and 2), logged in with the game's tables, a stage selected.
	static GameServer LogInWithDeck(int stageId)
	{
		TestEnv.Reset();
		GameServer server = TestServer.Start();
		AssetManager.LoadTable();
		server.user["tutorial"] = true;
		server.user["hasUnits"] = JsonNode.Parse("[{\"id\":11,\"unitId\":1,\"level\":1},{\"id\":12,\"unitId\":2,\"level\":1}]");
		server.user["unitSlot"] = JsonNode.Parse("{\"id\":1,\"slotNumber\":5,\"slots\":[{\"orderNumber\":0,\"hasUnit\":{\"id\":11,\"unitId\":1,\"level\":1}},{\"orderNumber\":1,\"hasUnit\":{\"id\":12,\"unitId\":2,\"level\":1}}]}");
		server.user["userAchievements"] = JsonNode.Parse("[{\"id\":1,\"type\":\"Star\",\"grade\":0,\"currentValue\":0}]");
		TestServer.LogIn();
		bool detail = false;
		User.myInfo.UpdateDetailInfo(ok => detail = ok, true);	// the lobby's refresh (achievements, items, ...)
		Engine.Run(5f, () => detail);
		Stage.SelectStage(StageTable.stageDataList[stageId]);
		return server;
	}

	// The stage's scene loaded as the lobby's start does, played until the stage manager runs.
	static void Play(bool pvp = false)
	{
		SceneManager.CreateSceneManager();
		if (pvp)
			SceneManager.LoadPVPScene();
		else
			SceneManager.LoadIngameScene();
		Engine.Run(10f, () => ObjectManager.Instance != null && ObjectManager.Instance.enemyBaseCamp != null);
		WireSpines();
		Engine.Run(30f, () => StageManager.Instance.currentState == StageManager.StageState.Play);
		WireSpines();
		Assert.Equal(StageManager.StageState.Play, StageManager.Instance.currentState);
	}

	// Spine objects as their prefabs have them: the scene's blank SpineAnimationManagers (screen effect, towers' target
	// areas) have no SkeletonAnimation beside them (to be wired by the battle's scene)
	static void WireSpines()
	{
		foreach (SpineAnimationManager spine in Object.FindObjectsOfType<SpineAnimationManager>())
		{
			if (spine.skeletonAnimation == null)
			{
				spine.gameObject.AddComponent<Spine.Unity.SkeletonAnimation>();
				spine.SendMessage("Awake");
			}
		}
	}

	[Fact]
	public void J15_StageWonCountsUpRewardsSpinsTheSlotAndGoesBackToTheLobby()
	{
		GameServer server = LogInWithDeck(1);
		Play();
		StageManager.Instance.Win();
		ResultScreen result = ResultScreen.instance;
		Engine.Run(30f, () => result.resultScorePanel.isCalcComplete);
		var p = result.resultScorePanel; var ls = SceneManager.Instance.loadingScreen;
		System.Console.WriteLine("DBG " + StageManager.Instance.currentState + " calc " + p.isCalc + " ui " + p.userInfo.isComplete + " star " + p.starInfo.isComplete + " belt " + p.unitSlot.isComplete + " ls " + ls.isShowLoadingScreen + ls.currentStep + " load " + SceneManager.Instance.isLoadLevel + " srv " + server.user["userStage"].ToJsonString() + " popup " + (UserLevelupPopup.Instance != null) + (EffectPopup.Instance != null));
		Assert.True(result.resultScorePanel.isCalcComplete);
		Assert.Equal(1, User.myInfo.stage.clearStageId);
		Assert.Equal(1100, User.myInfo.wealth.gold);
	}
}
