using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class DataTests
{
	// J10: every table from src/Resources; a cached, encrypted table file is preferred; a file with the wrong key leaves the table empty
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
		Assert.Equal(6, CommanderTable.baseCommanderData.TaticAttackPrice.Length);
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
	}

	static void WriteEncrypted(string path, string json, Aes.Type type)
	{
		byte[] encrypted;
		Assert.True(Aes.Encrypt(Encoding.UTF8.GetBytes(json), type, out encrypted));
		File.WriteAllText(path, Convert.ToBase64String(encrypted));
	}
}
