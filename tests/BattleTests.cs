using System.Collections;
using UnityEngine;
using Xunit;

public class BattleTests
{
	// A player with the tutorial deck's units in slots 0..5, a hero, items 1..6 owned, stage 5 cleared, stars and gold.
	const string UserJson = @"{""user"":{""id"":7,""username"":""tester"",""level"":10,""tutorial"":true,
		""hasUnits"":[{""id"":11,""unitId"":1,""level"":5},{""id"":12,""unitId"":3,""level"":5},{""id"":13,""unitId"":23,""level"":5},
			{""id"":14,""unitId"":24,""level"":5},{""id"":15,""unitId"":41,""level"":5},{""id"":16,""unitId"":46,""level"":5}],
		""unitSlot"":{""id"":1,""slots"":[{""orderNumber"":0,""hasUnit"":{""id"":11}},{""orderNumber"":1,""hasUnit"":{""id"":12}},
			{""orderNumber"":2,""hasUnit"":{""id"":13}},{""orderNumber"":3,""hasUnit"":{""id"":14}}]},
		""hasItems"":[{""id"":1,""itemId"":1,""hasCount"":3},{""id"":2,""itemId"":2,""hasCount"":3},{""id"":3,""itemId"":3,""hasCount"":3},
			{""id"":4,""itemId"":4,""hasCount"":3},{""id"":5,""itemId"":5,""hasCount"":3},{""id"":6,""itemId"":6,""hasCount"":3}],
		""hasSummons"":[{""id"":21,""unitId"":4001}],
		""userStage"":{""clearStageId"":5,""stageScores"":[3,3,3,3,3],""gmSuccessStageIds"":[]},
		""userTactic"":{""energyCharge"":1,""maxEnergy"":1,""hitPoint"":1,""attack"":1,""leadership"":1,""gatherGold"":1,""gatherExp"":1,""coolTime"":1},
		""wealth"":{""star"":10,""gold"":5000,""stone"":10}}}";

	static void SignIn()
	{
		AssetManager.LoadTable();
		User.UpdateMyInfo(new JSONObject(UserJson));
	}

	// The scene path of SceneManager.LoadALevel for Ingame: LoadStageData, then StartStageManager.
	static StageManager PlayScene(int stageId)
	{
		Stage.SelectStage(StageTable.stageDataList[stageId]);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Ingame");
		Engine.Frame();
		StageManager stage = StageManager.Instance;
		stage.StartCoroutine(stage.LoadStageData());
		Engine.Run(2f, () => stage.currentState == StageManager.StageState.Ready);
		stage.StartStageManager();
		return stage;
	}

	[Fact]
	public void AStageIsPlayedToItsResult()
	{
		TestEnv.Reset();
		SignIn();
		StageManager stage = PlayScene(1);
		Engine.Run(3f, () => stage.currentState == StageManager.StageState.Play);
		Assert.Equal(StageManager.StageState.Play, stage.currentState);
		Engine.Run(200f, () => stage.isEnd);
		Assert.True(stage.isEnd);
	}
}
