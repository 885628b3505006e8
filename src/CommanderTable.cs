/*
 * Turns the rows of the "tactics" table into one static CommanderData object and derives the
 * commander's per-level stats from it. CommanderTable.LoadTable passes the table name to
 * DataTable.LoadFile, which calls back InsertData with the parsed rows. Each row starts from
 * built-in defaults, overwrites whatever columns it has, and then replaces the static instance, so
 * the last row wins. CommanderData keeps its base stats and upgrade rates in CSecureVar wrappers
 * behind properties. Its Get...ForLevel and GetCalc... methods scale a base value linearly by
 * level, taking the number of levels from the length of the matching price array.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

#region classDefine
//--------------------------------------------------------------------------
public class CommanderData
{
	/// <summary>
	/// Each Tatic...Price array is parsed from a '/'-separated column. Within this class only its
	/// Length is read, as the number of upgrade levels: level 1 gives the base value and level
	/// Length gives the full rate. The formulas divide by Length - 1, so they need a non-null array
	/// with at least two entries.
	/// </summary>
	public int[] TaticAttackPrice;

	public int[] TaticEnergyChargePrice;

	public int[] TaticMaxEnergyPrice;

	public int[] TaticGatherGoldPrice;

	public int[] TaticGatherExpPrice;

	public int[] TaticLeaderShipPrice;

	public int[] TaticCoolTimePrice;

	public int[] TaticHitPointPrice;

	/// <summary>
	/// Base stats are reached only through the properties below, which call Get and Set on these
	/// wrappers. The constructor is the only place that fills them, apart from the public
	/// specialAttackAreaRange setter.
	/// </summary>
	private CytaVan.CSecureVar<int> se_hitPoint = new CytaVan.CSecureVar<int>();
	private CytaVan.CSecureVar<float> se_maxEnergy = new CytaVan.CSecureVar<float>();
	private CytaVan.CSecureVar<float> se_chargeEnergyForTick = new CytaVan.CSecureVar<float>();

	private CytaVan.CSecureVar<int> se_attack = new CytaVan.CSecureVar<int>();
	private CytaVan.CSecureVar<int> se_specialAttack = new CytaVan.CSecureVar<int>();
	
	private CytaVan.CSecureVar<float> se_attackAreaRange = new CytaVan.CSecureVar<float>();
	private CytaVan.CSecureVar<float> se_specialAttackAreaRange = new CytaVan.CSecureVar<float>();
	
	private CytaVan.CSecureVar<int> se_attackMaxCnt = new CytaVan.CSecureVar<int>();
	private CytaVan.CSecureVar<float> se_attackChargeTime = new CytaVan.CSecureVar<float>();

	// 지휘관 특성
	private CytaVan.CSecureVar<float> se_taticHitPointRate = new CytaVan.CSecureVar<float>();
	/// <summary>
	/// These rates are read by the level formulas below. Their setters are private, so the
	/// constructor is the only writer.
	/// </summary>
	public float TaticHitPointRate 				{ get { return se_taticHitPointRate.Get(); } private set { se_taticHitPointRate.Set(value); } }
	private CytaVan.CSecureVar<float> se_taticAttackRate = new CytaVan.CSecureVar<float>();
	public float TaticAttackRate				{ get { return se_taticAttackRate.Get(); } private set { se_taticAttackRate.Set(value); } }
	private CytaVan.CSecureVar<float> se_taticEnergyChargeRate = new CytaVan.CSecureVar<float>();
	public float TaticEnergyChargeRate			{ get { return se_taticEnergyChargeRate.Get(); } private set { se_taticEnergyChargeRate.Set(value); } }
	private CytaVan.CSecureVar<float> se_taticMaxEnergyRate = new CytaVan.CSecureVar<float>();
	public float TaticMaxEnergyRate				{ get { return se_taticMaxEnergyRate.Get(); } private set { se_taticMaxEnergyRate.Set(value); } }
	private CytaVan.CSecureVar<float> se_taticGatherGoldRate = new CytaVan.CSecureVar<float>();
	public float TaticGatherGoldRate			{ get { return se_taticGatherGoldRate.Get(); } private set { se_taticGatherGoldRate.Set(value); } }
	private CytaVan.CSecureVar<float> se_taticGatherExpRate = new CytaVan.CSecureVar<float>();
	public float TaticGatherExpRate				{ get { return se_taticGatherExpRate.Get(); } private set { se_taticGatherExpRate.Set(value); } }
	private CytaVan.CSecureVar<float> se_taticLeaderShipRate = new CytaVan.CSecureVar<float>();
	public float TaticLeaderShipRate			{ get { return se_taticLeaderShipRate.Get(); } private set { se_taticLeaderShipRate.Set(value); } }
	private CytaVan.CSecureVar<float> se_taticCoolTime = new CytaVan.CSecureVar<float>();
	/// <summary>
	/// TaticCoolTime is not added to a base value. GetCoolTimeForLevel treats it as the value
	/// reached at the last level, falling from 1 at level 1.
	/// </summary>
	public float TaticCoolTime					{ get { return se_taticCoolTime.Get(); } private set { se_taticCoolTime.Set(value); } }

	/// <summary>
	/// Takes the base stats first, then each upgrade rate followed by its price array, in the order
	/// InsertData passes them. The arrays are stored by reference, not copied.
	/// </summary>
	public CommanderData(int hitPoint, float maxEnergy, float chargeEnergyForTick, int attack, float attackAreaRange, int specialAttack, float specialAttackAreaRange, int attackMaxCnt, float attackChargeTime, 
		float	hitPointRate,	int[] hitPointPrice,	float	attackRate,		int[] attackPrice,					float	energyChargeRate,	int[] energyChargePrice,		float 	maxEnergyRate,	int[] maxEnergyPrice,	float	gatherGoldRate,	int[] gatherGoldPrice,	float	gatherExpRate,	int[] gatherExpPrice,	float	leaderShipRate,	int[] leaderShipPrice,	float taticCoolTime,	int[] taticCoolTimePrice
		)
    {
		this.hitPoint = hitPoint;
		this.maxEnergy = maxEnergy;
		this.chargeEnergyForTick = chargeEnergyForTick;
		this.attack = attack;
		this.attackAreaRange = attackAreaRange;
		
		this.specialAttack = specialAttack;
		this.specialAttackAreaRange = specialAttackAreaRange;
		
		this.attackMaxCnt = attackMaxCnt;
		this.attackChargeTime = attackChargeTime;

		TaticHitPointRate = hitPointRate;
		TaticHitPointPrice = hitPointPrice;

		TaticAttackRate = attackRate;
		TaticAttackPrice = attackPrice;

		TaticEnergyChargeRate = energyChargeRate;
		TaticEnergyChargePrice = energyChargePrice;

		TaticMaxEnergyRate = maxEnergyRate;
		TaticMaxEnergyPrice = maxEnergyPrice;

		TaticGatherGoldRate = gatherGoldRate;
		TaticGatherGoldPrice = gatherGoldPrice;

		TaticGatherExpRate = gatherExpRate;
		TaticGatherExpPrice = gatherExpPrice;

		TaticLeaderShipRate = leaderShipRate;
		TaticLeaderShipPrice = leaderShipPrice;

		TaticCoolTime = taticCoolTime;
		TaticCoolTimePrice = taticCoolTimePrice;
    }

	public int hitPoint { get { return se_hitPoint.Get(); } private set { se_hitPoint.Set(value); } }
	public float maxEnergy { get { return se_maxEnergy.Get(); } private set { se_maxEnergy.Set(value); } }
	public float chargeEnergyForTick { get { return se_chargeEnergyForTick.Get(); } private set { se_chargeEnergyForTick.Set(value); } }

	public int attack { get { return se_attack.Get(); } private set { se_attack.Set(value); } }
	public int specialAttack { get { return se_specialAttack.Get(); } private set { se_specialAttack.Set(value); } }
	
	public float attackAreaRange { get { return se_attackAreaRange.Get(); } private set { se_attackAreaRange.Set(value); } }
	/// <summary>
	/// Unlike the other stats, this one has a public setter, so code outside the class can change
	/// it after construction.
	/// </summary>
	public float specialAttackAreaRange { get { return se_specialAttackAreaRange.Get(); } set { se_specialAttackAreaRange.Set(value); } }
	
	public int attackMaxCnt { get { return se_attackMaxCnt.Get(); } private set { se_attackMaxCnt.Set(value); } }
	public float attackChargeTime { get { return se_attackChargeTime.Get(); } private set { se_attackChargeTime.Set(value); } }

	// 롤포인트
	public int GetHitPointForLevel(int level)
	{
		// Adds a linear share of the rate to the base. With hitPoint 15000, rate 3000 and 11
		// prices, level 6 gives 15000 + 3000 * 5 / 10 = 16500. The product is already a float
		// before the division, so the fraction is not truncated.
		return Mathf.RoundToInt(hitPoint + TaticHitPointRate * (level - 1) / (TaticHitPointPrice.Length - 1));
	}
	public int GetMaxEnergyForLevel(int level)
	{
		// Uses the same linear step as hit points, but divides the sum by 10, rounds, and
		// multiplies back, so the result is a multiple of 10. For example, 400 + 100 * 1 / 3 =
		// 433.3, which becomes 43.3, rounds to 43, and gives 430.
		return Mathf.RoundToInt((maxEnergy + TaticMaxEnergyRate * (level - 1) / (TaticMaxEnergyPrice.Length - 1)) / 10f) * 10;
	}
	public int GetChargeEnergyForTickForLevel(int level)
	{
		// Additive like hit points. The float result is rounded to a whole number, so any
		// fractional per-tick charge is lost.
		return Mathf.RoundToInt(chargeEnergyForTick + TaticEnergyChargeRate * (level - 1) / (TaticEnergyChargePrice.Length - 1));
	}
	public int GetAttackForLevel(int level)
	{
		// Scales attack by a percentage rather than adding a flat amount. With attack 100, rate
		// 0.5 and 6 prices, level 3 gives 100 + 100 * (0.5 * 2 / 5) = 120.
		return Mathf.RoundToInt(attack + attack * (TaticAttackRate * (level - 1) / (TaticAttackPrice.Length - 1)));
	}
	public float GetCoolTimeForLevel(int level)
	{
		// Falls linearly from 1 at level 1 to TaticCoolTime at the last level. With TaticCoolTime
		// 0.7 and 6 prices, level 3 gives 0.7 + 0.3 * (1 - 2 / 5) = 0.88. The casts make the level
		// fraction a float division.
		return TaticCoolTime + (1f - TaticCoolTime) * (1f - (float) (level - 1) / (float) (TaticCoolTimePrice.Length - 1));
	}
	public int GetSpecialAttackForLevel(int level)
	{
		// Uses the attack rate and attack price array, so special attack grows on the same track,
		// by the same percentage, as normal attack.
		return Mathf.RoundToInt(specialAttack + specialAttack * (TaticAttackRate * (level - 1) / (TaticAttackPrice.Length - 1)));
	}

	// 리더쉽
	public int GetCalcUnitSpendEnergyForLeadershipLv(int leaderShipLv, int spendUnitEnergy)
	{
		// Lowers a unit's energy cost as the leadership level rises. With cost 50, rate 0.4 and 5
		// prices, level 3 gives 50 * (1 - 0.4 * 2 / 4) = 40. The product is rounded to the nearest
		// whole number.
		return Mathf.FloorToInt((float)Mathf.RoundToInt((float)spendUnitEnergy * (1f - TaticLeaderShipRate * ((float)(leaderShipLv - 1) / ((float)TaticLeaderShipPrice.Length - 1f)))));
	}
	public int GetCalcStageClearGoldFor(int gatherGoldLv, int stageClearGold)
	{
		// Raises stage clear gold and rounds down. With 1000 gold, rate 0.5 and 11 prices, level 5
		// gives 1000 * (1 + 0.5 * 4 / 10) = 1200; a result such as 1150.9 would become 1150.
		return Mathf.FloorToInt(stageClearGold * (1f + TaticGatherGoldRate * ((float)(gatherGoldLv - 1) / ((float)TaticGatherGoldPrice.Length - 1))));
	}
	public int GetCalcStageClearExpFor(int lv, int exp)
	{
		// Gives stage clear experience the same bonus shape as gold, rounded down the same way.
		return Mathf.FloorToInt(exp * (1f + TaticGatherExpRate * (float)(lv - 1) / ((float)TaticGatherExpPrice.Length - 1f)));

	}
}

//--------------------------------------------------------------------------
#endregion

public class CommanderTable : Lorneren.DataTable
{
	/// <summary>
	/// This name serves as both the file or resource name and the JSON key that DataTable.LoadFile
	/// reads the rows from.
	/// </summary>
	private const string tableName = "tactics";

	/// <summary>
	/// Stays null until InsertData has run with at least one row; every row replaces it.
	/// </summary>
	private static CommanderData s_baseCommanderData;

	public static CommanderData baseCommanderData{ get { return s_baseCommanderData; } }

	/// <summary>
	/// InsertData checks these columns in this order. "class" and "id" have no case in the switch
	/// and are skipped; any column not listed here is never read.
	/// </summary>
	string[] keyNames = new string[]{
		"class", 
		"id", 
		"attack",				
		"attackAreaRange",
		"attackChargeTime",
		"attackMaxCount",
		"chargeEnergyForTick",
		"hitPoint",
		"maxEnergy",
		"spacialAttack",
		"spacialAttackAreaRange",

		"tacticAttackPrice",
		"tacticAttackRate",
		"tacticEnergyChargePrice",
		"tacticEnergyChargeRate",
		"tacticGatherExpPrice",
		"tacticGatherExpRate",
		"tacticGatherGoldPrice",
		"tacticGatherGoldRate",
		"tacticHpPrice",
		"tacticHpRate",
		"tacticLeadershipPrice",
		"tacticLeadershipRate",
		"tacticMaxEnergyPrice",
		"tacticMaxEnergyRate",
		"coolTime",
		"coolTimePrice"
	};

	//--------------------

	public CommanderTable()
	{
	}
	
	//--------------------------------------------------------------------------

	public static void LoadTable() {
		// LoadFile reads the table and calls InsertData on this instance, which sets the static
		// s_baseCommanderData. The instance itself is not kept.
		CommanderTable table = new CommanderTable();
		table.LoadFile(tableName);
	}

	//--------------------------------------------------------------------------
	
	public override void InsertData(List<JSONObject> datas)
	{
		// Every row builds a new CommanderData and assigns it to the static, so with several rows
		// only the last row's values remain.
		foreach(JSONObject data in datas)
		{		
			//--------------

			int hitPoint = 15000;
			// These base-stat defaults are kept for any column the row lacks.
			float maxEnergy = 400f;
			float chargeEnergyForTick = 40f;

			int attack = 100;
			float attackAreaRange = 0.0f;
			int specialAttack = 300;
			float specialAttackAreaRange = 2.0f;
			int attackMaxCnt = 6;
			float attackChargeTime = 20f;
			
			// Rates default to 0 and price arrays to null when their columns are missing. A null
			// array makes the level methods throw when they read its Length.
			float taticHitPointRate = 0f;
			int[] taticHitPointPrice = null;	
			float taticAttackRate = 0f;
			int[] taticAttackPriceGroup = null;
			float taticEnergyChargeRate = 0f;
			int[] taticEnergyChargePriceGroup = null;
			float taticMaxEnergyRate = 0f;
			int[] taticMaxEnergyPriceGroup = null;
			float taticGatherGoldRate = 0f;
			int[] TaticGatherGoldPriceGroup = null;			
			float taticGatherExpRate = 0f;
			int[] TaticGatherExpPriceGroup = null;			
			float taticLeaderShipRate = 0f;
			int[] taticLeaderShipPriceGroup = null;		
			float taticCool = 0f;
			int[] taticCoolTimePriceGroup = null;

			//--------------

			foreach(string keyName in keyNames)
			{	
				// A column missing from the row keeps the default set above.
				if( data.Get(keyName) == null ) continue;

				switch(keyName)
				{
					case "hitPoint": 					hitPoint = data.GetInt(keyName); break;
					case "maxEnergy": 					maxEnergy = data.GetFloat(keyName); break;
					case "chargeEnergyForTick": 		chargeEnergyForTick = data.GetFloat(keyName);  break;
					case "attack": 						attack = data.GetInt(keyName); break;
					// Range columns are divided by 10 as they are read, so a stored 25 becomes
					// 2.5. The special attack range below is handled the same way.
					case "attackAreaRange": 			attackAreaRange = data.GetFloat(keyName) / 10f; break;
					case "spacialAttack": 				specialAttack = data.GetInt(keyName);  break;
					case "spacialAttackAreaRange": 		specialAttackAreaRange = data.GetFloat(keyName) / 10f; break;
					case "attackMaxCount": 				attackMaxCnt = data.GetInt(keyName);  break;
					case "attackChargeTime": 			attackChargeTime = data.GetFloat(keyName);  break;
					
					case "tacticHpRate":				taticHitPointRate = data.GetFloat(keyName); break;
					case "tacticHpPrice":
						{
							// An empty cell leaves the array null. Otherwise the '/'-separated
							// text becomes an int array: "100/200/400" gives [100, 200, 400],
							// which means three levels. int.Parse throws on a blank or non-numeric
							// part, as in "100//200", and that stops the rest of the table from
							// loading. The other price columns below are parsed the same way.
							if(data.GetString(keyName) != string.Empty)
							{
								string[] others = data.GetString(keyName).Split('/');
								if(others != null)
								{
									taticHitPointPrice = new int[others.Length];
									for(int k=0; k<taticHitPointPrice.Length; ++k)
										taticHitPointPrice[k] = int.Parse(others[k]);
								}
							}
						} break;
					
					case "tacticAttackRate":			taticAttackRate = data.GetFloat(keyName); break;
					case "tacticAttackPrice": 
						{
							if(data.GetString(keyName) != string.Empty)
							{
								string[] others = data.GetString(keyName).Split('/');
								if(others != null)
								{
									taticAttackPriceGroup = new int[others.Length];
									for(int k=0; k<taticAttackPriceGroup.Length; ++k)
										taticAttackPriceGroup[k] = int.Parse(others[k]);
								}
							}
						} break;
					
					case "tacticEnergyChargeRate":		taticEnergyChargeRate = data.GetFloat(keyName); break;
					case "tacticEnergyChargePrice": 
						{
							if(data.GetString(keyName) != string.Empty)
							{
								string[] others = data.GetString(keyName).Split('/');
								if(others != null)
								{
									taticEnergyChargePriceGroup = new int[others.Length];
									for(int k=0; k<taticEnergyChargePriceGroup.Length; ++k)
										taticEnergyChargePriceGroup[k] = int.Parse(others[k]);
								}
							}
						} break;
					
					case "tacticMaxEnergyRate":			taticMaxEnergyRate = data.GetFloat(keyName); break;
					case "tacticMaxEnergyPrice": 
						{
							if(data.GetString(keyName) != string.Empty)
							{
								string[] others = data.GetString(keyName).Split('/');
								if(others != null)
								{
									taticMaxEnergyPriceGroup = new int[others.Length];
									for(int k=0; k<taticMaxEnergyPriceGroup.Length; ++k)
										taticMaxEnergyPriceGroup[k] = int.Parse(others[k]);
								}
							}
						} break; 
					
					case "tacticGatherGoldRate":		taticGatherGoldRate = data.GetFloat(keyName); break;
					case "tacticGatherGoldPrice": 
						{
							if(data.GetString(keyName) != string.Empty)
							{
								string[] others = data.GetString(keyName).Split('/');
								if(others != null)
								{
									TaticGatherGoldPriceGroup = new int[others.Length];
									for(int k=0; k<TaticGatherGoldPriceGroup.Length; ++k)
										TaticGatherGoldPriceGroup[k] = int.Parse(others[k]);
								}
							}
						} break;
					
					case "tacticGatherExpRate":			taticGatherExpRate = data.GetFloat(keyName); break;
					case "tacticGatherExpPrice": 
						{
							if(data.GetString(keyName) != string.Empty)
							{
								string[] others = data.GetString(keyName).Split('/');
								if(others != null)
								{
									TaticGatherExpPriceGroup = new int[others.Length];
									for(int k=0; k<TaticGatherExpPriceGroup.Length; ++k)
										TaticGatherExpPriceGroup[k] = int.Parse(others[k]);
								}
							}
						} break;
					
					case "tacticLeadershipRate":		taticLeaderShipRate = data.GetFloat(keyName); break;
					case "tacticLeadershipPrice": 
						{
							if(data.GetString(keyName) != string.Empty)
							{
								string[] others = data.GetString(keyName).Split('/');
								if(others != null)
								{
									taticLeaderShipPriceGroup = new int[others.Length];
									for(int k=0; k<taticLeaderShipPriceGroup.Length; ++k)
										taticLeaderShipPriceGroup[k] = int.Parse(others[k]);
								}
							}
						} break;

					// The coolTime column becomes TaticCoolTime, the value GetCoolTimeForLevel
					// reaches at the last coolTimePrice level.
					case "coolTime":	taticCool = data.GetFloat(keyName); break;

					case "coolTimePrice": 
						{
							if(data.GetString(keyName) != string.Empty)
							{
								string[] others = data.GetString(keyName).Split('/');
								if(others != null)
								{
									taticCoolTimePriceGroup = new int[others.Length];
									for(int k=0; k<taticCoolTimePriceGroup.Length; ++k)
										taticCoolTimePriceGroup[k] = int.Parse(others[k]);
								}
							}
						} break;
				}
			}

			// Arguments follow the constructor's order: base stats, then each rate before its
			// price array.
			s_baseCommanderData = new CommanderData( hitPoint, maxEnergy, chargeEnergyForTick, attack, attackAreaRange, specialAttack, specialAttackAreaRange, attackMaxCnt, attackChargeTime,
				taticHitPointRate,		taticHitPointPrice,		taticAttackRate,	taticAttackPriceGroup,	taticEnergyChargeRate,	taticEnergyChargePriceGroup,	taticMaxEnergyRate,	taticMaxEnergyPriceGroup,	taticGatherGoldRate,	TaticGatherGoldPriceGroup,	taticGatherExpRate,	TaticGatherExpPriceGroup,	taticLeaderShipRate,	taticLeaderShipPriceGroup,		taticCool,	taticCoolTimePriceGroup
			);
		}
	}
}
