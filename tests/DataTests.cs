using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class DataTests
{
	// Every table from src/Resources; a cached, encrypted table file is preferred; a file with the wrong key leaves the table empty
	[Fact]
	public void LoadTableFillsEveryTableAndPrefersTheEncryptedCache()
	{
		TestEnv.Reset();
		AssetManager.LoadTable();

		Assert.True(LangPack.ContainsKey("LoadingTip0"));
		Assert.Equal(6, ItemTable.itemDataList.Count);
		Assert.NotNull(AchievementTable.GetData(AchievementData.AchievementType.Star));
		foreach (int id in new[] { 47, 23, 24, 48, 46, 41 })
			Assert.NotNull(UnitTable.GetUnitData(id));
		Assert.NotNull(UnitTable.GetUnitData(1001));
		Assert.NotNull(UnitTable.GetUnitData(4001));
		Assert.Equal(47, StageTable.stageDataList[1001].GetRewardUnit(0));
		Assert.True(StageTable.stageDataList[4].vConditionType == StageData.VConditionType.Capture);
		Assert.Equal(20, CommanderTable.baseCommanderData.TaticAttackPrice.Length);
		Assert.Equal(2, UnitGrowthTable.itemDataList.Count);
		Assert.Equal(new[] { 23, 24, 41, 47 }, CollectTable.itemDataList[1].unitList);
		Assert.Contains(ProductTable.itemDataList, p => p.productType == ProductData.ProductType.Slot);
		Assert.Equal(new[] { 1, 2, 3, 23, 24 }, SlotMachineTable.itemDataList[2].pool.ToArray());
		Assert.Equal(new[] { 50f, 30f, 20f }, RuneSlotMachineTable.itemDataList[2].ratios);
		Assert.Equal(8, ClassForPVPTable.data.Count);
		Assert.Equal(8, RewardForPVPTable.weeklyRewards.Count);
		Assert.Equal(new[] { 10, 15, 20 }, GameStatusTable.pvpCost);
		Assert.Equal(new[] { 30, 60, 90 }, GameStatusTable.pvpTime);
		Assert.Equal(2, EKSkillTable.GetSkillData("cold").attributes.Count);
		Assert.Equal(EKUnitStatusType.Cold, EKActionTable.GetData("debuff_Cold").statusType);
		Assert.Equal(new[] { 4001, 4001 }, EKActionTable.GetData("spell_summon").GetSummonId(2).ToArray());
		Assert.Equal("fireball", EKRuneTable.GetData(1).GetSkills().key);
		Assert.Equal(EKRuneType.Rune_Summon, HeroTable.GetData(5001).GetRuneSlotType(3));
		Assert.Equal(101, HeroTable.GetData(5001).GetSpecialSkillRuneData().id);

		string cache = Path.Combine(Application.temporaryCachePath, "Assets");
		Directory.CreateDirectory(cache);
		WriteEncrypted(Path.Combine(cache, "units"), "{\"units\":[{\"id\":7,\"name\":\"cached\",\"grade\":2}]}", Aes.Type.Simple);
		WriteEncrypted(Path.Combine(cache, "items"), "{\"items\":[{\"id\":1,\"name\":\"x\"}]}", Aes.Type.Default);
		UnitTable.LoadTable();
		ItemTable.LoadTable();

		Assert.Single(UnitTable.playerUnitDataList);
		Assert.Equal(2, UnitTable.GetUnitData(7).grade);
		Assert.Empty(ItemTable.itemDataList);

		// the tables are static: leave them as loaded from Resources for the tests after this one
		Directory.Delete(cache, true);
		AssetManager.LoadTable();
	}

	// Both languages, the key itself when missing; ChangeLangType saves LangType and LangPackUI relabels through UIRoot.Broadcast
	[Fact]
	public void LangPackSpeaksBothLanguagesAndRelabelsTheUI()
	{
		TestEnv.Reset();
		LangPack.ChangeLangType(LangPack.LangType.JPN);
		GameObject root = new GameObject("UI Root");
		root.AddComponent<UIRoot>();
		GameObject labelObject = new GameObject("Label");
		labelObject.transform.parent = root.transform;
		UILabel label = labelObject.AddComponent<UILabel>();
		labelObject.AddComponent<LangPackUI>().key = "Setting";
		Engine.Frame();

		Assert.Equal("設定", label.text);
		Assert.Equal("通信エラーが発生しました。\nもう一度お試しください。", LangPack.Get("ConnectError"));
		Assert.Equal("NoSuchKey", LangPack.Get("NoSuchKey"));

		LangPack.ChangeLangType(LangPack.LangType.ENG);

		Assert.Equal((int)LangPack.LangType.ENG, PlayerPrefs.GetInt("LangType"));
		Assert.Equal("Settings", label.text);
		Assert.Equal("Stage {0}", LangPack.Get("StageTitle_1"));
	}

	// A LoadingTipN text and a player unit (never the flag bearer 901 and up); a cached lang without tips leaves the label alone
	[Fact]
	public void LoadingTipScreenShowsATipAndAPlayerUnit()
	{
		TestEnv.Reset();
		AssetManager.LoadTable();
		LoadingTipScreen screen = SceneManager.Instance.loadingTipScreen;
		Assert.False(screen.gameObject.activeSelf);

		var tips = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 60; i++)
		{
			screen.ShowUI();
			tips.Add(screen.tipLabel.text);
			Assert.InRange(screen.unitInfoUI.unitData.unitID, 1, 900);
		}
		Assert.True(screen.gameObject.activeSelf);
		Assert.Equal(5, tips.Count);
		Assert.Contains(LangPack.Get("LoadingTip4"), tips);

		Directory.CreateDirectory(Path.Combine(Application.temporaryCachePath, "Assets"));
		File.WriteAllText(Path.Combine(Application.temporaryCachePath, "Assets", "lang"), "Key\tJPN\tENG\nOK\tOK\tOK\n");
		LangPack.LoadTable();
		LoadingTipScreen fresh = new GameObject("LoadingTipScreen").AddComponent<LoadingTipScreen>();
		fresh.ShowUI();
		Assert.True(string.IsNullOrEmpty(fresh.tipLabel.text));
		Assert.NotNull(fresh.unitInfoUI.unitData);

		File.Delete(Path.Combine(Application.temporaryCachePath, "Assets", "lang"));
		LangPack.LoadTable();
	}

	// tactics: base value at level 1, base + rate at the last price level, linear between
	[Fact]
	public void CommanderValuesGrowWithTacticLevelOverThePriceList()
	{
		TestEnv.Reset();
		CommanderTable.LoadTable();
		CommanderData c = CommanderTable.baseCommanderData;

		Assert.Equal(15000, c.GetHitPointForLevel(1));
		Assert.Equal(16579, c.GetHitPointForLevel(3));
		Assert.Equal(30000, c.GetHitPointForLevel(20));
		Assert.Equal(200, c.GetAttackForLevel(20));
		Assert.Equal(600, c.GetSpecialAttackForLevel(20));
		Assert.Equal(420, c.GetMaxEnergyForLevel(2));
		Assert.Equal(60, c.GetChargeEnergyForTickForLevel(20));
		Assert.Equal(1f, c.GetCoolTimeForLevel(1), 3);
		Assert.Equal(0.5f, c.GetCoolTimeForLevel(20), 3);
		Assert.Equal(70, c.GetCalcUnitSpendEnergyForLeadershipLv(20, 100));
		Assert.Equal(150, c.GetCalcStageClearGoldFor(20, 100));
		Assert.Equal(107, c.GetCalcStageClearExpFor(4, 100));
	}

	// expUnit_N rows replace the compiled-in tables; the unit's grade picks the row, the level is clamped into it
	[Fact]
	public void UnitExpComesFromTheGradeRowOfGameStatus()
	{
		TestEnv.Reset();
		UnitTable.LoadTable();
		UnitGrowthTable.LoadTable();
		GameStatusTable.LoadTable();

		Unit rookie = new Unit(-1, 1, 1, 0, 0);
		Unit brave = new Unit(-1, 47, 1, 0, 0);
		Assert.Equal(30, GameStatusTable.expUnit[0].Length);
		Assert.Equal(0, rookie.GetDemandingExp(0));
		Assert.Equal(GameStatusTable.expUnit[0][0], rookie.GetDemandingExp(1));
		Assert.Equal(GameStatusTable.expUnit[0][29], rookie.GetDemandingExp(99));
		Assert.Equal(GameStatusTable.expUnit[4][9], brave.GetDemandingExp(10));
		Assert.Equal(200, GameStatusTable.maxInventory);
		Assert.Equal(3, GameStatusTable.OpenStageLv_Auto);
	}

	// normal stages open up to clearStageId + 1; an event stage is valid only when a running bonus or extra event lists it;
	// an event with no stage list (a gold bonus) loads, and an empty list in its update keeps its times
	[Fact]
	public void StageLockAndValidityFollowTheClearedStageAndEvents()
	{
		TestEnv.Reset();
		StageTable.LoadTable();
		User.UpdateMyInfo(new JSONObject("{\"user\":{\"id\":1,\"userStage\":{\"clearStageId\":2}}}"));

		Assert.False(Stage.isLock(3));
		Assert.True(Stage.isLock(4));
		Assert.False(Stage.isLock(1001));
		Assert.True(Stage.ValidStage(3, User.myInfo));
		Assert.False(Stage.ValidStage(4, User.myInfo));
		Assert.False(Stage.ValidStage(999, User.myInfo));
		Assert.False(Stage.ValidStage(1001, User.myInfo));

		User.myInfo.UpdateEvents(new JSONObject("{\"e\":[{\"id\":1,\"type\":\"bonusStage\",\"datas\":\"1002\"},{\"id\":2,\"type\":\"extraStage\",\"datas\":\"1003\"}]}").GetJSONList("e"));
		Assert.False(Stage.ValidStage(1001, User.myInfo));
		User.myInfo.UpdateEvents(new JSONObject("{\"e\":[{\"id\":1,\"type\":\"bonusStage\",\"datas\":\"1001,1002\"},{\"id\":2,\"type\":\"extraStage\",\"datas\":\"1003\"}]}").GetJSONList("e"));
		Assert.True(Stage.ValidStage(1001, User.myInfo));
		User.myInfo.UpdateEvent(new JSONObject("{\"id\":3,\"type\":\"goldBonus\",\"value\":2}"));
		User.myInfo.UpdateEvent(new JSONObject("{\"id\":3,\"type\":\"goldBonus\",\"datas\":\"\",\"endTime\":\"20000101000000\"}"));
		EventData gold = User.myInfo.GetEventData(EventData.EventType.goldBonus)[0];
		Assert.Equal(new object[] { 2, 0, false }, new object[] { gold.value, gold.datas.Count, gold.isOnEvent() });
		User.myInfo.UpdateEvents(new System.Collections.Generic.List<JSONObject>());
	}

	// hp / attack grow by the growth type's rate per level (grade adds 10 levels, the level is capped by grade and reinforcement); heal attack stays flat
	[Fact]
	public void UnitStatsGrowByTheirGrowthTypeRates()
	{
		TestEnv.Reset();
		UnitTable.LoadTable();
		UnitGrowthTable.LoadTable();

		Assert.Equal(0.12f, UnitGrowthTable.itemDataList[Lorneren.GrowthType.Defense].hpRate);
		Assert.Equal(1040, new Unit(-1, 2, 11, 0, 0).GetHitPoint());
		Assert.Equal(57, new Unit(-1, 1, 10, 0, 0).GetAttack());
		Assert.Equal(2100, new Unit(-1, 47, 11, 4, 0).GetSpecialAttack(11));
		Assert.Equal(52, new Unit(-1, 1, 11, 0, 0).GetSpendResource(11));
		Assert.Equal(40, new Unit(-1, 41, 30, 0, 0).GetAttack());
	}

	// TsvToJson cells: empty = no key, numbers, "007" stays text, booleans, comma lists; getters fall back to defaults
	[Fact]
	public void TsvCellsReadThroughTheGetters()
	{
		TestEnv.Reset();
		JSONObject row = new JSONObject("{\"t\":" + JSONObject.TsvToJson("a\tb\tc\td\te\tf\n1.5\t007\t\tTRUE\t[1,2]\t3/4\n") + "}").GetJSONList("t")[0];

		Assert.Equal(1.5f, row.GetFloat("a"));
		Assert.Equal(1, row.GetInt("a"));
		Assert.Equal("007", row.GetString("b"));
		Assert.Null(row.Get("c"));
		Assert.Equal(9, row.GetInt("c", 9));
		Assert.True(row.GetBoolean("d"));
		Assert.Equal(new[] { 1, 2 }, row.GetIntList("e").ToArray());
		Assert.Equal("3/4", row.GetString("f"));
		Assert.Equal("x", row.GetString("missing", "x"));
		Assert.Throws<FormatException>(() => new JSONObject("{\"a\":}"));
	}

	static void WriteEncrypted(string path, string json, Aes.Type type)
	{
		byte[] encrypted;
		Assert.True(Aes.Encrypt(Encoding.UTF8.GetBytes(json), type, out encrypted));
		File.WriteAllText(path, Convert.ToBase64String(encrypted));
	}
}
