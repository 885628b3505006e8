// Stands in for the game server's end of a stage and of an EFC round (/stage/end, /stage/redraw, /efc/end, /efc/reset):
// the stage's rewards from the game's own stages table, the result slot machine drawn from the stage's reward units.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	public const int SlotUnit = 100000;
	public const int SlotHero = 600000;

	// a row of the game's stages table, or null
	public static Dictionary<string, string> StageRow(int stageId)
	{
		return Row("stages", "id", stageId);
	}

	[Endpoint("/stage/end")]
	private JsonObject StageEnd(JsonObject query)
	{
		return EndStage(query, false);
	}

	[Endpoint("/efc/end")]
	private JsonObject EFCEnd(JsonObject query)
	{
		return EndStage(query, true);
	}

	// the round (EFC) or stage played: rewards and the slot machine on a win, the record either way (the items were
	// taken at the start)
	private JsonObject EndStage(JsonObject query, bool isEFC)
	{
		int stageId = (int)query["stageId"];
		Dictionary<string, string> stage = StageRow(stageId);
		if (stage == null)
			return Fail(StatusNotFound, "No such stage.");
		bool success = (bool)query["success"];
		int captureCount = query["captureCount"] == null ? 0 : (int)query["captureCount"];

		Count(isEFC ? "efcPlayCount" : "playCount", 1);
		Count(isEFC ? (success ? "efcWinCount" : "efcLoseCount") : (success ? "winCount" : "loseCount"), 1);
		Count("captureCount", captureCount);

		JsonObject answer = new JsonObject();
		if (success)
		{
			int gold = Cell(stage, "rewardMoney");
			AddWealth("freeGold", gold);
			Count("obtainGold", gold);
			AddExp(Cell(stage, "rewardExp"));

			if (isEFC)
			{
				int round = (int)query["round"];
				user["clearRound"] = Math.Max((int)user["clearRound"], round);
				user["clearTime"] = (long)user["clearTime"] + (long)query["clearTime"];
				if ((int)user["clearRound"] > (int)user["maximumClearRound"])
				{
					user["maximumClearRound"] = user["clearRound"].DeepClone();
					user["maximumClearTime"] = user["clearTime"].DeepClone();
				}
			}
			else
			{
				ClearStage(stageId, stage, captureCount, (bool)query["gmSuccess"], answer);
			}
			DrawSlot(stage, answer);
		}
		return Ok(query, answer);
	}

	// a normal stage cleared: the next one opens, its stars (the win, every tower captured, the NPC rescued) kept at
	// their best; a first rescue gives the NPC unit (the bonus mission)
	private void ClearStage(int stageId, Dictionary<string, string> stage, int captureCount, bool gmSuccess, JsonObject answer)
	{
		JsonObject userStage = user["userStage"].AsObject();
		if (stageId < 1000)
			userStage["clearStageId"] = Math.Max((int)userStage["clearStageId"], stageId);

		int stars = 1 + (captureCount >= Cell(stage, "towerCount") ? 1 : 0) + (gmSuccess ? 1 : 0);
		JsonArray scores = userStage["stageScores"].AsArray();
		while (scores.Count < stageId)
			scores.Add(0);
		scores[stageId - 1] = Math.Max((int)scores[stageId - 1], stars);	// index stageId - 1 (Stage.GetScore)

		JsonArray rescued = userStage["gmSuccessStageIds"].AsArray();
		int npcUnit = Cell(stage, "appearNpcUnit");
		if (gmSuccess && npcUnit > 0 && !rescued.Any(id => (int)id == stageId))
		{
			rescued.Add(stageId);
			AddUnit(npcUnit);
			answer["gainUnitId"] = npcUnit;
		}
	}

	// the result slot machine: a reel of the stage's reward units (heroes 5001-8000), one of them won and owned
	private void DrawSlot(Dictionary<string, string> stage, JsonObject answer)
	{
		int[] rewards = stage["rewardUnits"].Split('/').Where(s => s != "").Select(int.Parse).ToArray();
		if (rewards.Length == 0)
			return;
		int target = Random.Shared.Next(rewards.Length);
		answer["slots"] = new JsonArray(rewards.Select(id => (JsonNode)((IsHero(id) ? SlotHero : SlotUnit) + id)).ToArray());
		answer["targetSlot"] = target;
		JsonObject prize = IsHero(rewards[target]) ? AddHero(rewards[target]) : AddUnit(rewards[target]);
		if (!IsHero(rewards[target]))
			answer["takeUnit"] = prize.DeepClone();	// the unit won (the end's entities name hasHeros, not hasUnits)
	}

	private static bool IsHero(int id)
	{
		return id > 5000 && id <= 8000;
	}

	// the slot machine spun again for the stage just won
	[Endpoint("/stage/redraw")]
	private JsonObject StageRedraw(JsonObject query)
	{
		Dictionary<string, string> stage = StageRow((int)query["stageId"]);
		if (stage == null)
			return Fail(StatusNotFound, "No such stage.");
		JsonObject answer = new JsonObject();
		DrawSlot(stage, answer);
		return Ok(query, answer);
	}

	// a new EFC run from round 1
	[Endpoint("/efc/reset")]
	private JsonObject EFCReset(JsonObject query)
	{
		user["clearRound"] = 0;
		user["clearTime"] = 0;
		JsonObject efc = data["efc"].AsObject();
		efc["resetCount"] = (int)efc["resetCount"] + 1;
		return Ok(query);
	}

	#region the stored player

	public void AddWealth(string name, int value)
	{
		wealth[name] = (int)wealth[name] + value;
	}

	// exp for the next level: the seed's "levelExp" (index = level - 1; the last one for the levels after)
	public void AddExp(int exp)
	{
		JsonArray levelExp = data["levelExp"].AsArray();
		int level = (int)user["level"];
		int total = (int)user["exp"] + exp;
		int need;
		while (total >= (need = (int)levelExp[Math.Min(level - 1, levelExp.Count - 1)]))
		{
			total -= need;
			level++;
		}
		user["level"] = level;
		user["exp"] = total;
	}

	#endregion
}
