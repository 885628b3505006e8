/*
 * Models one owned game unit: its table id, level, exp and reinforcement held in CSecureVar
 * wrappers, plus last-used and creation times, filled from JSON, from explicit values or by
 * copying another unit. Fixed stats come from UnitTable through unitData. Derived numbers such as
 * hit points, attack, prices, exp thresholds and mix results combine grade, level and
 * reinforcement with UnitGrowthTable and GameStatusTable. GetMixExp, GetLevelUpResult and
 * GetLevelUPResult chain together to preview a fusion on the client without changing this unit.
 * The static Api methods post draw, reinforce, combine and sell requests, name the user entity
 * fields the server should return, pass the reply to the caller's callback and send an analytics
 * log on success.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using CytaVan;
using Lorneren;
using static JSON;

/// <summary>
/// Every constructor except the parameterless one passes null to the Entity base and then fills
/// state through an Init overload; the parameterless one leaves every field at its default.
/// </summary>
public class Unit : Entity
{	
	/// <summary>
	/// The base unitGroup property returns only Player, Enemy or Summon; Hero is never produced
	/// here.
	/// </summary>
	public enum UnitGroup
	{
		Player,
		Enemy,
		Summon,
		Hero
	}

	public enum UnitClass { Support = 4001 }	// 튜토리얼의 소환수 (units 테이블의 Summon 유닛)
	
	protected bool m_isNew;
	/// <summary>
	/// Set from unitID by both Init overloads and Update: true for ids 1001 to 1999, false for ids
	/// up to 1000, and left unchanged for ids of 2000 and above. Id 1000 therefore falls in the
	/// Enemy group of unitGroup but leaves isEnemy false.
	/// </summary>
	protected bool m_isEnemy = false;
	/// <summary>
	/// These four counters are reached only through the properties below, which call the wrapper's
	/// Get and Set.
	/// </summary>
	protected CSecureVar<int> se_unitID = new CSecureVar<int>();
	protected CSecureVar<int> se_level = new CSecureVar<int>();
	protected CSecureVar<int> se_exp = new CSecureVar<int>();
	protected CSecureVar<int> se_reinforcement = new CSecureVar<int>();

	public int unitID
	{
		get { return se_unitID.Get(); }
		protected set { se_unitID.Set (value); }
	}
	
	public virtual int objectID { get { return unitID; } }
	
	public int level
	{
		get { return se_level.Get(); }
		protected set { se_level.Set (value); }
	}
	
	public int exp
	{
		get { return se_exp.Get(); }
		protected set { se_exp.Set (value); }
	}
	
	public int reinforcement
	{
		get { return se_reinforcement.Get(); }
		// Unlike the other counters, reinforcement has a public setter.
		set { se_reinforcement.Set (value); }
	}
	
	public DateTime lastUsed { get; protected set; }
	
	public DateTime dateCreated { get; protected set; }
	
	/// <summary>
	/// Chosen by id range: below 1000 is Player, 1000 to 1999 is Enemy, and everything else is
	/// Summon; for example, id 4001 (UnitClass.Support) is Summon.
	/// </summary>
	public virtual UnitGroup unitGroup
	{
		get
		{
			if( unitID < 1000 )
				return UnitGroup.Player;
			else if( unitID < 2000 )
				return UnitGroup.Enemy;
			else
				return UnitGroup.Summon;
		}
	}
	
	/// <summary>
	/// Looks the table up again on every access. GetGrade, GetUnitName and isSupport check for a
	/// null result; the other getters dereference it directly.
	/// </summary>
	public virtual UnitData unitData { get { return UnitTable.GetUnitData(unitID); } }
	
	public bool isNew
	{
		get { return m_isNew; }
		set { m_isNew = value; } 
	}

	public bool isEnemy
	{
		get { return m_isEnemy; }
		set { m_isEnemy = value; } 
	}
	
	/// <summary>
	/// Needs both conditions; for example, a grade 3 unit with reinforcement 4 must also reach
	/// level 10*3 + 5*4 = 50.
	/// </summary>
	public virtual bool	isMaxLevel  { get { return reinforcement >= 4 && level == GetMaxLevel(); } }
	
	public virtual string skin { get { return unitData.skin; } }

	public virtual string model { get { return unitData.model; } }

	/// <summary>
	/// Creates a unit with no owned id (-1) at level 1 with zero exp and reinforcement, and with
	/// the default timestamps.
	/// </summary>
	public Unit( int unitID )
		: base(null)
	{
		Init( -1, unitID, 1, 0, 0, string.Empty, string.Empty );
	}
	
	public Unit()
		: base(null)
	{
	}

	public Unit( JSONObject jsonData )
		: base(null)
	{
		Init( jsonData );
	}
	
	public Unit( int id, int unitID, int level = 1, int reinforcement = 0, int exp = 0  )
		: base(null)
	{
		Init( id, unitID, level, reinforcement, exp );
	}
	
	/// <summary>
	/// Copies only id, unitID, level, reinforcement and exp. Init sets the copy's lastUsed to one
	/// hour before Timef.time and its dateCreated to Timef.time, and it does not copy isNew.
	/// </summary>
	public Unit( Unit other )
		: base(null)
	{
		Init( other.id, other.unitID, other.level, other.reinforcement, other.exp );
	}

	/// <summary>
	/// Loads the same thumbnail path as GetIcon, built as model_skin.
	/// </summary>
	public virtual Texture2D GetAppearIcon()
	{
		return ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.Texture_Character, String.Format("Character/thumbnail/{0}_{1}", model, skin));
	}

	public virtual Texture2D GetIcon()
	{
		return ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.Texture_Character, String.Format("Character/thumbnail/{0}_{1}", model, skin));
	}

	public virtual Texture2D GetGrayIcon()
	{
		return ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.Texture_Character, String.Format("Character/thumbnail_gray/{0}_{1}", model, skin));
	}
	
	public virtual Texture2D GetLargeIcon()
	{
		return ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.Texture_Character, String.Format("Character/{0}_{1}_large", model, skin));
	}
	
	/// <summary>
	/// Returns the path that GetLargeIcon loads, without loading it.
	/// </summary>
	public virtual string GetLargeIconPath()
	{
		return String.Format("Character/{0}_{1}_large", model, skin);
	}

	/// <summary>
	/// A missing key falls back to id -1, unitId -1, level 1 and zero reinforcement and exp. A
	/// missing lastUsed becomes one hour before Timef.time, so RemainTime starts at zero. Unlike
	/// the other Init, this one does not cap level at GetMaxLevel.
	/// </summary>
	public override void Init( JSONObject jsonData )
	{
		id = jsonData.GetInt( "id", -1 );
		unitID = jsonData.GetInt( "unitId", -1 );
		if( unitID < 2000 ) m_isEnemy = unitID > 1000 ? true : false;
		level = jsonData.GetInt( "level", 1 );
		reinforcement = jsonData.GetInt( "reinforcement", 0 );
		exp = jsonData.GetInt( "exp", 0 );
		// Timestamps use the yyyyMMddHHmmss format; DateTime.ParseExact throws FormatException if
		// the stored string does not match it.
		lastUsed = DateTime.ParseExact( jsonData.GetString( "lastUsed", Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss") ), "yyyyMMddHHmmss", CultureInfo.InvariantCulture );
		dateCreated = DateTime.ParseExact( jsonData.GetString( "dateCreated", Timef.time.ToString("yyyyMMddHHmmss") ), "yyyyMMddHHmmss", CultureInfo.InvariantCulture );
	}

	/// <summary>
	/// Only keys present in jsonData overwrite fields, except lastUsed: it is reassigned on every
	/// call, and when the key is absent the default makes it one hour before Timef.time.
	/// </summary>
	public override void Update( JSONObject jsonData )
	{
		if( jsonData.Get("id") != null ) id = jsonData.GetInt( "id" );
		if( jsonData.Get("unitId") != null )
		{
			unitID = jsonData.GetInt( "unitId" );
			if( unitID < 2000 ) m_isEnemy = unitID > 1000 ? true : false;
		}
		if( jsonData.Get("level") != null ) level = jsonData.GetInt( "level" );
		if( jsonData.Get("reinforcement") != null ) reinforcement = jsonData.GetInt( "reinforcement" );
		if( jsonData.Get("exp") != null ) exp = jsonData.GetInt( "exp" );
		if( jsonData.Get("lastUsed") != null )
			lastUsed = DateTime.ParseExact( jsonData.GetString( "lastUsed", Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss") ), "yyyyMMddHHmmss", CultureInfo.InvariantCulture );
		else
			lastUsed = DateTime.ParseExact( jsonData.GetString( "lastUsed", Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss") ), "yyyyMMddHHmmss", CultureInfo.InvariantCulture );
		if( jsonData.Get("dateCreated") != null ) dateCreated = DateTime.ParseExact( jsonData.GetString( "dateCreated", Timef.time.ToString("yyyyMMddHHmmss") ), "yyyyMMddHHmmss", CultureInfo.InvariantCulture );
	}

	/// <summary>
	/// Reinforcement is stored before level because GetMaxLevel reads it to cap the level. For
	/// example, grade 2 with reinforcement 1 gives a cap of 25, so a requested level 40 becomes 25.
	/// An empty time string means "now", or "an hour ago" for lastUsed.
	/// </summary>
	public virtual void Init( int id, int unitID, int level = 1, int reinforcement = 0, int exp = 0, string lastUsetTime = "", string dateCreated = "" )
	{
		this.id = id;
		this.unitID = unitID;
		if( unitID < 2000 ) m_isEnemy = unitID > 1000 ? true : false;
		this.reinforcement = reinforcement;
		this.level = Mathf.Min( level, GetMaxLevel() );
		this.exp = exp;
		if( lastUsetTime != string.Empty)
			this.lastUsed = DateTime.ParseExact( lastUsetTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture );
		else
			this.lastUsed = Timef.time.AddHours(-1);
		
		if( dateCreated != string.Empty)
			this.dateCreated = DateTime.ParseExact( dateCreated, "yyyyMMddHHmmss", CultureInfo.InvariantCulture );
		else
			this.dateCreated = Timef.time;
	}
	
	/// <summary>
	/// Milliseconds left until one hour after lastUsed; the result is negative once that hour has
	/// passed. For example, if lastUsed is 10:00 and Timef.time is 10:45, the result is 900000.
	/// </summary>
	public long RemainTime()
	{
		return lastUsed.AddHours(1).Ticks/TimeSpan.TicksPerMillisecond - Timef.time.Ticks/TimeSpan.TicksPerMillisecond;
	}
	
	/// <summary>
	/// An exp of -1 keeps the current exp. The level is not capped here.
	/// </summary>
	public void SetLevel( int level, int exp )
	{
		this.level = level;
		if( exp != -1 )
			this.exp = exp;
	}
	
	/// <summary>
	/// Reinforcement must be set first because GetMaxLevel reads it. The exp is then set to the
	/// exp-table threshold for that top level.
	/// </summary>
	public virtual void SetMaxLevel()
	{
		reinforcement = 4;
		this.level = GetMaxLevel();
		this.exp = GetDemandingExp(level);
	}
	
	public int GetHitPoint()
	{
		return GetHitPoint(this.level);
	}
	
	public int GetAttack()
	{
		return GetAttack(this.level);
	}
	
	public int GetSpecialAttack()
	{
		return GetSpecialAttack(this.level);
	}
	
	/// <summary>
	/// Support units are capped at 1. For other units, a grade 3 unit with reinforcement 2 gives 30
	/// + 10 = 40; when unitData is missing, the grade is 0, so only 5 * reinforcement remains.
	/// </summary>
	public virtual int GetMaxLevel()
	{
		if(isSupport()) return 1;
		return 10 * GetGrade() + 5 * reinforcement;
	}
	
	/// <summary>
	/// This is the cap before reinforcement bonuses, 10 per grade.
	/// </summary>
	public virtual int GetMaxBaseLevel()
	{
		if(isSupport()) return 1;
		return 10 * GetGrade();
	}
	
	public int GetGrade()
	{
		if(unitData == null) return 0;
		return unitData.grade;
	}
	
	public string GetUnitName()
	{
		if(unitData == null) return string.Empty;
		return Util.GetUTF16Encoding(unitData.name);
	}
	
	/// <summary>
	/// Unit types not listed here give an empty string, and every SupportL variant shares the text
	/// for key 08.
	/// </summary>
	public string GetUnitTypeText()
	{
		string r = string.Empty;
		switch(unitData.unitType)
		{
			case UnitType.Attack:r = Util.GetUTF16Encoding(LangPack.Get("UnitTypeText01"));break;
			case UnitType.Defense:r = Util.GetUTF16Encoding(LangPack.Get("UnitTypeText02"));break;
			case UnitType.Special:r = Util.GetUTF16Encoding(LangPack.Get("UnitTypeText03"));break;
			case UnitType.Balance:r = Util.GetUTF16Encoding(LangPack.Get("UnitTypeText04"));break;
			case UnitType.Speed:r = Util.GetUTF16Encoding(LangPack.Get("UnitTypeText05"));break;
			case UnitType.Range:r = Util.GetUTF16Encoding(LangPack.Get("UnitTypeText06"));break;
			case UnitType.Summon:r = Util.GetUTF16Encoding(LangPack.Get("UnitTypeText07"));break;
			case UnitType.SupportL:
			case UnitType.SupportL_Attack:
			case UnitType.SupportL_Defense:
			case UnitType.SupportL_Speed:
			case UnitType.SupportL_Balance:
			case UnitType.SupportL_Range:
			case UnitType.SupportL_Special:r = Util.GetUTF16Encoding(LangPack.Get("UnitTypeText08"));break;
			case UnitType.SupportM:r = Util.GetUTF16Encoding(LangPack.Get("UnitTypeText09"));break;
		}
		return r;
	}
	
	public virtual float GetAttackSpeed()
	{
		return unitData.attackSpeed;
	}
	
	/// <summary>
	/// The speed is bucketed at 1.1, 2.1, 3.1 and 4.1; for example, 2.5 selects UnitSpeedText03 and
	/// 5.0 selects UnitSpeedText05.
	/// </summary>
	public string GetAttackSpeedText()
	{
		string r = string.Empty;
		float speed = GetAttackSpeed();
		if( speed < 1.1f )
			r = Util.GetUTF16Encoding(LangPack.Get("UnitSpeedText01"));
		else if( speed < 2.1f )
			r = Util.GetUTF16Encoding(LangPack.Get("UnitSpeedText02"));
		else if( speed < 3.1f )
			r = Util.GetUTF16Encoding(LangPack.Get("UnitSpeedText03"));
		else if( speed < 4.1f )
			r = Util.GetUTF16Encoding(LangPack.Get("UnitSpeedText04"));
		else
			r = Util.GetUTF16Encoding(LangPack.Get("UnitSpeedText05"));
		return r;
	}
	
	public float GetAttackRange()
	{
		return unitData.attackRange;
	}
	
	public float GetAttackAreaRange()
	{
		return unitData.attackAreaRange;
	}
	
	public float GetMoveSpeed()
	{
		return GetMoveSpeed(this.level);
	}
	
	public virtual int GetSpecialAttackRate()
	{
		return unitData.specialAttackRate;
	}

	public virtual float GetSpecialAttackRange()
	{
		return unitData.specialAttackRange;
	}
	
	public virtual float GetSpecialAttackAreaRange()
	{
		return unitData.specialAttackAreaRange;
	}
	
	public float GetDelayTime()
	{
		return unitData.delayTime;
	}
	
	/// <summary>
	/// Enemies show "???". For other units the delay is cut, not rounded, to two decimals, so 1.237
	/// becomes 1.23, and the value is then formatted into the STimeText pattern.
	/// </summary>
	public string GetDelayTimeText()
	{
		string result = "???";
		if( !m_isEnemy )
		{
			float tmpData = GetDelayTime();
			tmpData = Mathf.FloorToInt(tmpData*100f) / 100f;
			result = Util.GetUTF16Encoding(string.Format( LangPack.Get("STimeText"), tmpData ));
		}
		return result;
	}
	
	public UnitType GetUnitType()
	{
		return unitData.unitType;
	}
	
	public bool isSupport()
	{
		return unitData != null ? unitData.isSupport : false;
	}
	
	public string GetUnitTypeIconName()
	{
		return unitData.GetUnitTypeIconName();
	}
	
	public AttackType GetAttackType()
	{
		return unitData.attackType;
	}
	
	public AttackType GetSpecialAttackType()
	{
		return unitData.specialAttackType;
	}
	
	public GrowthType GetGrowthType()
	{
		return unitData.growthType;
	}
	
	public int GetDepth()
	{
		return unitData.depth;
	}
	
	/// <summary>
	/// The table size is divided by ten, so a stored 15 becomes 1.5.
	/// </summary>
	public float GetSize()
	{
		return unitData.size/10f;
	}
	
	public int GetSpendResource()
	{
		return GetSpendResource(this.level);
	}
	
	/// <summary>
	/// The level is first shifted by 10 for each grade above 1. For example, with base hp 100,
	/// grade 2, reinforcement 2, hpRate 0.5 and level 5, the effective level is 15, and the result
	/// is 100 + floor(100 * 1.1 * 0.5 * 14) = 870.
	/// </summary>
	public virtual int GetHitPoint( int targetLevel )
	{
		targetLevel = Mathf.Max( targetLevel, 1 ) + 10 * (GetGrade() - 1);

		float rate = UnitGrowthTable.itemDataList[GetGrowthType()].hpRate;
		return unitData.hitPoint + Mathf.FloorToInt( unitData.hitPoint * (1f + 0.05f*reinforcement) * rate * ( targetLevel - 1 ) );
	}
	
	/// <summary>
	/// Heal attacks return the table value unchanged. Other attacks use the same shifted-level
	/// formula as hit points, scaled by attackRate.
	/// </summary>
	public virtual int GetAttack( int targetLevel )
	{
		if( GetAttackType() == AttackType.Heal )
			return unitData.attack;
		
		targetLevel = Mathf.Max( targetLevel, 1 ) + 10 * (GetGrade() - 1);
		
		float rate = UnitGrowthTable.itemDataList[GetGrowthType()].attackRate;
		return unitData.attack + Mathf.FloorToInt( unitData.attack * (1f + 0.05f*reinforcement) * rate * ( targetLevel - 1 ) );
	}
	
	/// <summary>
	/// Special attack also scales with attackRate, the same growth rate that GetAttack uses.
	/// </summary>
	public virtual int GetSpecialAttack( int targetLevel )
	{
		if( GetSpecialAttackType() == AttackType.Heal )
			return unitData.specialAttack;
		
		targetLevel = Mathf.Max( targetLevel, 1 ) + 10 * (GetGrade() - 1);
		
		float rate = UnitGrowthTable.itemDataList[GetGrowthType()].attackRate;
		return unitData.specialAttack + Mathf.FloorToInt( unitData.specialAttack * (1f + 0.05f*reinforcement) * rate * ( targetLevel - 1 ) );
	}
	
	/// <summary>
	/// The targetLevel argument is ignored; move speed comes straight from the table.
	/// </summary>
	public virtual float GetMoveSpeed( int targetLevel )
	{
		return unitData.moveSpeed;
	}
	
	/// <summary>
	/// The integer division by 10 makes the cost step up only at every tenth level, and no grade
	/// shift is applied. For example, level 25 with rate 3 adds 2 * 3 = 6 to the base cost.
	/// </summary>
	public virtual int GetSpendResource( int targetLevel )
	{
		targetLevel = Mathf.Max( targetLevel, 1 );
		
		float rate = UnitGrowthTable.itemDataList[GetGrowthType()].enegryRate;
		return unitData.spendResource + Mathf.FloorToInt( Mathf.FloorToInt( targetLevel/10 ) * rate );
	}
	
	public virtual int GetCritical()
	{
		return unitData.critical;
	}
	
	public virtual int GetReduceDamage()
	{
		return unitData.reduceDamage;
	}
	
	public virtual int GetDrain()
	{
		return unitData.drain;
	}
	
	/// <summary>
	/// Truncated to one decimal; for example, grade 5 at level 50 gives 2 + 2 + 1 = 5 seconds.
	/// </summary>
	public virtual float GetBurnTime()
	{
		return Mathf.FloorToInt( (2f + 0.4f * GetGrade() + 0.02f * level) * 10 ) / 10f;
	}
	
	/// <summary>
	/// Burn damage is 30% of the unit's attack at its current level.
	/// </summary>
	public virtual float GetBurnDamage()
	{
		return GetAttack() * 0.3f;
	}
	
	/// <summary>
	/// Follows the same pattern as burn time at half the rates: 1 + 0.2 per grade + 0.01 per level,
	/// truncated to one decimal.
	/// </summary>
	public virtual float GetSlowTime()
	{
		return Mathf.FloorToInt( (1f + 0.2f * GetGrade() + 0.01f * level) * 10 ) / 10f;
	}
	
	/// <summary>
	/// Starts at 50 for grade 1 and rises by 6 per grade up to 80 at grade 6; any other grade gives
	/// 0.
	/// </summary>
	public int GetSlowSpeed()
	{
		switch( GetGrade() ){
			case 1:return 50;
			case 2:return 56;
			case 3:return 62;
			case 4:return 68;
			case 5:return 74;
			case 6:return 80;
		}
		return 0;
	}
	
	public int GetLevelUpPrice()
	{
		return GetLevelUpPrice(this.level);
	}
	
	/// <summary>
	/// The price is 100 plus 150 for each level above 1, so level 5 costs 700; levels below 1 cost
	/// nothing.
	/// </summary>
	public virtual int GetLevelUpPrice( int targetLevel )
	{
		if( targetLevel < 1) return 0;
		float a = 100;
		float x = 150;
		
		return Mathf.FloorToInt(a + x * (targetLevel - 1));
	}
	
	public int GetSellPrice()
	{
		return GetSellPrice(this.level);
	}

	/// <summary>
	/// For example, grade 3 at level 5 gives 200 + 1.1 * 200 * 4 = 1080. A grade outside 1 to 6
	/// keeps a = 100 and x = 1.
	/// </summary>
	public virtual int GetSellPrice( int targetLevel )
	{
		float a = 100;
		float x = 1;
		
		switch( GetGrade() ){
			case 1:{ x = 1.1f; a = 100;break;}
			case 2:{ x = 1.1f; a = 150;break;}
			case 3:{ x = 1.1f; a = 200;break;}
			case 4:{ x = 1.1f; a = 300;break;}
			case 5:{ x = 1.1f; a = 400;break;}
			case 6:{ x = 1.2f; a = 500;break;}
		}
		
		return Mathf.FloorToInt(a + x * a * (targetLevel - 1));
	}
	
	public int GetDemandingExp()
	{
		return GetDemandingExp( this.level );
	}
	
	/// <summary>
	/// Reads expUnit as a row per grade and a column per level minus one. Both indexes are clamped,
	/// so grade 0 uses the first row and levels past the end reuse the last entry; for example,
	/// level 3 at grade 2 reads expUnit[1][2].
	/// </summary>
	public virtual int GetDemandingExp( int targetLevel )
	{
		if( targetLevel < 1 ) return 0;
		int gradeIndex = Mathf.Clamp( GetGrade() - 1, 0, GameStatusTable.expUnit.Length - 1 );
		targetLevel = Mathf.Clamp( targetLevel - 1, 0, GameStatusTable.expUnit[gradeIndex].Length - 1 );
		return GameStatusTable.expUnit[gradeIndex][targetLevel];
	}
	
	/// <summary>
	/// Gives progress between the previous level's threshold and this level's threshold, clamped to
	/// 0..1, which treats the table as cumulative. For example, with thresholds 1000 and 3000 and
	/// an exp of 2000, the result is 0.5. At the maximum level it returns 1.
	/// </summary>
	public float GetExpPercent( float targetExp, int targetLevel )
	{
		if( GetMaxLevel() == targetLevel ) return 1f;
		
		float demandingExp = GetDemandingExp( targetLevel );
		float minExp = GetDemandingExp( targetLevel - 1 );
		
		return Mathf.Clamp( (targetExp - minExp)/(demandingExp - minExp), 0f, 1f );
	}
	
	/// <summary>
	/// Returns the levels gained plus the fraction toward the next one. For example, from level 3
	/// with thresholds 500 for level 3 and 900 for level 4, a new total of 700 passes level 3 and
	/// stops at level 4, giving 1 + 200/400 = 1.5. It returns 0 when the unit is already at its
	/// maximum level.
	/// </summary>
	public float GetLevelUpResult( float addExp )
	{
		int maxLevel = GetMaxLevel();
		
		if(level == maxLevel) return 0f;
		
		int tmpLevel = level;
		float tmpExp = exp + addExp;
		
		for(; tmpLevel < maxLevel; tmpLevel++){
			if( tmpExp < GetDemandingExp( tmpLevel ) )
				break;
		}
		return tmpLevel - level + GetExpPercent( tmpExp, tmpLevel );
	}
	
	/// <summary>
	/// Gives the exp that this unit yields when consumed into targetUnit. The SupportL bit test
	/// selects the larger table, doubled when the target's type shares a bit with this unit's type.
	/// The material's own exp is then added at 90%, minus 10% for each grade the target stands
	/// above it. For example, a grade 2 normal unit holding 5000 exp fed to a grade 4 target gives
	/// 2000 plus about 70% of 5000.
	/// </summary>
	public int GetMixExp( Unit targetUnit )
	{
		int applyExp = 0;
		
		if( ( GetUnitType() & UnitType.SupportL ) != 0 )
		{
			switch( GetGrade() )
			{
				case 6: applyExp = 250000; break;
				case 5: applyExp = 100000; break;
				case 4: applyExp = 70000; break;
				case 3: applyExp = 30000; break;
				case 2: applyExp = 12000; break;
				case 1: applyExp = 6000; break;
			}
			if( ( targetUnit.GetUnitType() & GetUnitType() ) != 0 ) applyExp *= 2;
		}
		else{
			switch( GetGrade() )
			{
				case 6: applyExp = 60000; break;
				case 5: applyExp = 30000; break;
				case 4: applyExp = 15000; break;
				case 3: applyExp = 6000; break;
				case 2: applyExp = 2000; break;
				case 1: applyExp = 1000; break;
			}
		}
		
		applyExp += Mathf.FloorToInt(exp * (0.9f - 0.1f * Mathf.Max(0, targetUnit.GetGrade() - GetGrade()) ));
		
		return applyExp;
	}
	
	/// <summary>
	/// Call this on the base unit with the material as subUnit. The preview copy takes the
	/// material's full mix exp, uncapped, and gains the whole levels from GetLevelUpResult, capped
	/// at the copy's maximum level; this unit itself is not changed.
	/// </summary>
	public Unit GetLevelUPResult( Unit subUnit )
	{
		Unit resultUnit = new Unit( this );
		
		int standardExp = subUnit.GetMixExp( this );
		
		float assimilatedNum = GetLevelUpResult( standardExp );
		
		resultUnit.level = Mathf.Min( resultUnit.level + Mathf.FloorToInt( assimilatedNum ), resultUnit.GetMaxLevel() );
		resultUnit.exp += standardExp;
		return resultUnit;
	}
	
	/// <summary>
	/// Returns a percentage. Same table unit or a SupportM material gives 100; any other support
	/// material, or a material of lower grade, gives 0. Otherwise the rate is 50 at equal grade, 75
	/// one grade higher, and 100 from two grades up.
	/// </summary>
	public int GetReinforcementRate( Unit subUnit )
	{
		if( unitData.unitID == subUnit.unitData.unitID || subUnit.GetUnitType() == UnitType.SupportM ) return 100;
		
		if( subUnit.isSupport() ) return 0;
		
		if( GetGrade() > subUnit.GetGrade() ) return 0;
		
		
		int rate = Mathf.Min( (25 + 25 * ( 1 + ( subUnit.GetGrade() - GetGrade() ) )), 100 );
		
		return rate;
	}

	#region Api
	/// <summary>
	/// Only an Ok response reaches callBack. On any other status, a retry popup re-posts the same
	/// request, and declining leaves callBack uncalled.
	/// </summary>
	public static void DrawUnit( int chip, bool isEvent,JSON.CallbackJSON callBack )
	{
		List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();
		// The field names tell the server which user data to send back with the result, including
		// the nested userRecord drawCount.
		entities.Add( Util.CreateEntityReq( "user", -1, new object[] {"id", "gachaTutorial", "wealth", "hasUnits", "unitCollects", "purchaseHistory", "slotMachineSales", "slotMachineMileages", "events", Util.CreateEntityReq( "userRecord", -1, new object[]{ "drawCount"} )}  ) );


		string url = Config.URL_UNIT_DRAW;
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("chip", chip);
		param.Add("isEvent", isEvent);
		param.Add("entities", entities);

		JSON.post(url, param,
			delegate(HttpManager.HttpStatus httpStatus, JSONObject data)
			{
				if( httpStatus == HttpManager.HttpStatus.Ok)
				{
					if(callBack != null) callBack(httpStatus,data);
				}
				else {				
					ConnectErrorPopup.ShowRetryPopup(delegate {
						DrawUnit(chip, isEvent, callBack);
					},
					delegate {
						// fail
					});
				}
			}
		);
	}

	/// <summary>
	/// Sends owned-unit ids, not table ids. callBack runs for every status and result, so callers
	/// must check success themselves; a UnitMix log is sent only on success.
	/// </summary>
	public static void EarnExp( Unit baseUnit, Unit materialUnit, JSON.CallbackJSON callBack )
	{
		List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();
		entities.Add( Util.CreateEntityReq( "user", -1, new object[] { "id", "wealth", "hasUnits", "unitSlot", Util.CreateEntityReq( "userRecord", -1, new object[] { "reinfoceCount" } ) } ) );

		string url = Config.URL_UNIT_REINFOCE;
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("targetHasUnitId", baseUnit.id);
		param.Add("useHasUnitId", materialUnit.id);
		param.Add("entities", entities);

		JSON.post(url, param, 
			delegate(HttpManager.HttpStatus httpStatus, JSONObject data)
			{
				if(httpStatus == HttpManager.HttpStatus.Ok)
				{
					bool success = data.GetBoolean("success");
					int status = data.GetInt("status");
					
					if(success)
					{						
						SendLog.LogType mLogType = SendLog.LogType.UnitMix;
						Dictionary<string, string> ExtParam = new Dictionary<string, string>();
						// The log records table unit ids, while the request carried owned ids.
						ExtParam.Add("baseUnit", baseUnit.unitID+"");
						ExtParam.Add("materialUnit", materialUnit.unitID+"");
						SendLog.Send(mLogType, ExtParam);
					}
				}
				if(callBack != null) callBack(httpStatus,data);
			}
		);
	}

	/// <summary>
	/// callBack receives every reply unchanged; on success a UnitMix log lists both material table
	/// ids as "base,material" and the table id of the resulting unit.
	/// </summary>
	public static void CombineUnit( Unit baseUnit, Unit materialUnit, JSON.CallbackJSON callBack )
	{
		List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();
		entities.Add( Util.CreateEntityReq( "user", -1, new object[] {"id", "wealth", "hasUnits", "unitCollects", "unitSlot"} ) );

		string url = Config.URL_UNIT_COMBINE;
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("hasUnitId1", baseUnit.id);
		param.Add("hasUnitId2", materialUnit.id);
		param.Add("entities", entities);

		JSON.post(url, param, 
			delegate(HttpManager.HttpStatus httpStatus, JSONObject data)
			{
				if(httpStatus == HttpManager.HttpStatus.Ok)
				{
					bool success = data.GetBoolean("success");
					int status = data.GetInt("status");
					
					if(success)
					{
						// The unit is built only to read its table id for the log and is not kept.
						Unit resultUnit = new Unit( data.GetJSONObject("takeUnit") );

						StringBuilder materialUnitId = new StringBuilder();
						materialUnitId.Append(baseUnit.unitID);
						materialUnitId.Append(",");
						materialUnitId.Append(materialUnit.unitID);
						
						SendLog.LogType mLogType = SendLog.LogType.UnitMix;
						Dictionary<string, string> ExtParam = new Dictionary<string, string>();
						ExtParam.Add("materialUnit", materialUnitId.ToString());
						ExtParam.Add("takeUnit", resultUnit.unitID+"");
						SendLog.Send(mLogType, ExtParam);
					}
				}
				if(callBack != null) callBack(httpStatus,data);
			}
		);
	}

	/// <summary>
	/// On success the log records the owned id under the key "unitID", together with the gold that
	/// the server reports; callBack still runs for every reply.
	/// </summary>
	public static void SellUnit( Unit baseUnit, JSON.CallbackJSON callBack )
	{
		List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();
		entities.Add( Util.CreateEntityReq( "user", -1, new object[] { "id", "wealth", "hasUnits", "hasMissions", Util.CreateEntityReq( "userRecord", -1, new object[]{ "obtainGold"} ) } ) );

		string url = Config.URL_UNIT_SELL;
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("hasUnitId", baseUnit.id);
		param.Add("entities", entities);

		JSON.post(url, param, 
			delegate(HttpManager.HttpStatus httpStatus, JSONObject data)
			{
				if(httpStatus == HttpManager.HttpStatus.Ok)
				{
					bool success = data.GetBoolean("success");
					int status = data.GetInt("status");
					
					int rewardGold = data.GetInt("rewardGold");
					
					if(success)
					{
						SendLog.LogType mLogType = SendLog.LogType.UnitSell;
						Dictionary<string, string> ExtParam = new Dictionary<string, string>();
						ExtParam.Add("unitID", baseUnit.id+"");
						ExtParam.Add("rewardGold", rewardGold.ToString());
						SendLog.Send(mLogType, ExtParam);
					}
				}
				if(callBack != null) callBack(httpStatus,data);
			}
		);
	}

	/// <summary>
	/// Posts to the same sell URL as SellUnit, but hasUnitId carries an int array. On success the
	/// log joins the ids with commas, for example "12,15,20".
	/// </summary>
	public static void SellUnits( List<Unit> sellUnits, JSON.CallbackJSON callBack )
	{
		List<int> sellUnitids = new List<int>();
		for(int i=0; i<sellUnits.Count; i++)
		{
			sellUnitids.Add(sellUnits[i].id);
		}
		List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();
		entities.Add( Util.CreateEntityReq( "user", -1, new object[] { "id", "wealth", "hasUnits", "hasMissions", Util.CreateEntityReq( "userRecord", -1, new object[]{ "obtainGold"} )}  ) );

		string url = Config.URL_UNIT_SELL;
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("hasUnitId", sellUnitids.ToArray());
		param.Add("entities", entities);

		JSON.post(url, param, 
			delegate(HttpManager.HttpStatus httpStatus, JSONObject data)
			{
				if(httpStatus == HttpManager.HttpStatus.Ok)
				{
					bool success = data.GetBoolean("success");
					int status = data.GetInt("status");
					
					int rewardGold = data.GetInt("rewardGold");
					
					if(success)
					{
						StringBuilder idData = new StringBuilder();
						
						for(int i=0;i<sellUnitids.Count;i++)
						{
							if(i != 0) idData.Append(",");
							idData.Append(sellUnitids[i]);
						}
						
						SendLog.LogType mLogType = SendLog.LogType.UnitSell;
						Dictionary<string, string> ExtParam = new Dictionary<string, string>();
						ExtParam.Add("unitID", idData.ToString());
						ExtParam.Add("rewardGold", rewardGold.ToString());
						SendLog.Send(mLogType, ExtParam);
					}
				}
				if(callBack != null) callBack(httpStatus,data);
			}
		);
	}
	#endregion
}
