// Stands in for the game server's mission and achievement calls (/mission/accept, /achievement/accept).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// a cleared mission (its record counter at its target: today for a daily one, else the total) gives its reward once
	[Endpoint("/mission/accept")]
	private JsonObject MissionAccept(JsonObject query)
	{
		JsonObject mission = FindIn("hasMissions", (int)query["missionId"]);
		if (mission == null)
			return Fail(StatusNotFound, "No mission " + query["missionId"] + ".");
		if (mission["acceptReward"] != null && (bool)mission["acceptReward"])
			return Fail(StatusReceived, "The mission's reward is already received.");
		string type = Text(mission, "type");
		int value = type == "efcRoundClear" ? (int)user["maximumClearRound"] : Record((int)mission["term"] == 0 ? "today" : "total", type == "reinfoceCount" ? "reinforceCount" : type);
		if (value < (int)mission["target"])
			return Fail(StatusInvalid, "The mission is not cleared.");
		mission["acceptReward"] = true;
		Reward(Text(mission, "takeType"), (int)mission["takeValue"]);
		return Ok(query);
	}

	private int Record(string period, string field)
	{
		JsonNode value = user["userRecord"][period][field];
		return value == null ? 0 : (int)value;
	}

	// wallet values are that many; a unit, rune, hero or item is one of that id
	private void Reward(string takeType, int value)
	{
		if (takeType == "unit" || takeType == "rune" || takeType == "hero" || takeType == "item")
			Give(takeType, value, 1);
		else
			Give(takeType, 0, value);
	}

	// type, grade: the achievement's next grade of the achievements table, reached (as UserInfo.CheckAchievementClear
	// counts it), gives that grade's reward and moves to the next grade
	[Endpoint("/achievement/accept")]
	private JsonObject AchievementAccept(JsonObject query)
	{
		string type = Text(query, "type", "");
		Dictionary<string, string> achievementRow = Row("achievements", "type", type);
		JsonObject achievement = List("userAchievements").FirstOrDefault(a => Text(a.AsObject(), "type") == type) as JsonObject;
		if (achievementRow == null || achievement == null)
			return Fail(StatusNotFound, "No achievement " + type + ".");
		int grade = (int)achievement["grade"];
		string[] goals = achievementRow["goal"].Split('/');
		if ((int)query["grade"] != grade || grade >= goals.Length)
			return Fail(StatusReceived, "The grade's reward is already received.");
		if (AchievementValue(type) < int.Parse(goals[grade]))
			return Fail(StatusInvalid, "The achievement is not reached.");
		Reward(achievementRow["rewardType"].Split('/')[grade], int.Parse(achievementRow["rewardVal"].Split('/')[grade]));
		achievement["grade"] = grade + 1;
		return Ok(query);
	}

	private int AchievementValue(string type)
	{
		switch (type)
		{
			case "StageClear": return (int)user["userStage"]["clearStageId"];
			case "StageWin": return Record("total", "winCount");
			case "StageLose": return Record("total", "loseCount");
			case "UserLV": return (int)user["level"];
			case "GainGold": return Record("total", "obtainGold");
			case "TowerCaptuer": return Record("total", "captureCount");
			case "UnitRecu": return Record("total", "drawCount");
			case "Collect": return List("unitCollects").Count;
			case "UnitMix": return Record("total", "reinforceCount");
			case "Star": return user["userStage"]["stageScores"].AsArray().Sum(score => (int)score);
		}
		return -1;
	}
}
