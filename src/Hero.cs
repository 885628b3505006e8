/*
 * Models a player-owned hero on top of Unit. It loads identity, level, experience, timestamps and
 * equipped runes from server JSON, derives stats and icon paths from the hero table entry for
 * unitID, and posts rune equip changes to the server. The JSON Init and Update overloads and
 * Init(int, ...) share one rune routine: release every rune in the nine-slot array, rebuild slot 0
 * as the special-skill rune from heroData, then place the server's slot entries. Because heroData
 * is looked up by unitID, unitID must be set before that routine runs, and level must be set
 * before slot 0 is built.
 */
using System.Collections.Generic;


public class Hero : Unit
{
    #region Constructor

    /// <summary>
    /// No Init runs when data is null, so the fields keep whatever defaults Unit and this class
    /// give them.
    /// </summary>
    public Hero(JSONObject data = null)
    {
        if (data != null)
            Init(data);
    }

    /// <summary>
    /// Uses the overload that reuses Rune objects from hasRunes instead of building new ones, so
    /// equipped slots point at the caller's shared instances.
    /// </summary>
    public Hero(JSONObject data, Dictionary<int, Rune> hasRunes)
    {
        if (data != null)
            Init(data, hasRunes);
    }

    /// <summary>
    /// Builds a level-1 hero for a table entry with id -1. Only the special-skill rune is equipped,
    /// in slot 0, and both timestamps are derived from Timef.time.
    /// </summary>
    public Hero(HeroData heroData)
    {
        Init(-1, heroData.id, 1);
    }

    #endregion Constructor

    /// <summary>
    /// Packs unit and level into one number; for example, unitID 5 at level 3 gives 53.
    /// </summary>
    public override int objectID
    {
        get
        {
            return unitID * 10 + level;
        }
    }

    public override UnitGroup unitGroup
    {
        get
        {
            return UnitGroup.Hero;
        }
    }

    //Runes
    Rune[] mEquipRune = new Rune[9];

    /// <summary>
    /// Both unitData and heroData query HeroTable again on each read, so they follow any later
    /// change to unitID.
    /// </summary>
    public override UnitData unitData
    {
        get
        {
            return HeroTable.GetData(unitID);
        }
    }

    public HeroData heroData
    {
        get
        {
            return HeroTable.GetData(unitID);
        }
    }

    /// <summary>
    /// Falls back to None when the table has no entry for unitID, so slots can be probed before the
    /// hero data exists.
    /// </summary>
    public EKRuneType GetRuneSlotType(int index)
    {
        if (heroData == null)
            return EKRuneType.None;

        return heroData.GetRuneSlotType(index);
    }

    /// <summary>
    /// Compares with GetMaxLevel, which is fixed at 99 for heroes.
    /// </summary>
    public override bool isMaxLevel
    {
        get { return level == GetMaxLevel(); }
    }

    /// <summary>
    /// Nine slots: each loader rebuilds index 0 as the special-skill rune and fills the rest by
    /// slotNumber from server data. The getter returns the live array, so writes through it change
    /// the hero's equipment.
    /// </summary>
    public Rune[] equipRune
    { get { return mEquipRune; } private set { mEquipRune = value; } }

    /// <summary>
    /// Picks a skin in three bands: below 30 the plain table skin, 30 to 59 adds "_30", and 60 or
    /// more adds "_60". For example, level 45 with skin "a" yields "a_30".
    /// </summary>
    public override string skin
    {
        get
        {
            if (level < 30)
                return unitData.skin;
            else if (level < 60)
                return string.Format("{0}_30", unitData.skin);
            else
                return string.Format("{0}_60", unitData.skin);      
        }
    }

    /// <summary>
    /// The four icon paths differ only by folder (cha, hero, hero_gray, cha_large) and combine
    /// model with the level-dependent skin, so the loaded icons change as the hero crosses levels
    /// 30 and 60.
    /// </summary>
    public override UnityEngine.Texture2D GetAppearIcon()
    {
        return ResourcesManager.LoadAsset<UnityEngine.Texture2D>(AssetManager.AssetBundleType.Texture_Character, string.Format("Character/hero/cha/{0}_{1}", model, skin));
    }

    public override UnityEngine.Texture2D GetIcon()
    {
        return ResourcesManager.LoadAsset<UnityEngine.Texture2D>(AssetManager.AssetBundleType.Texture_Character, string.Format("Character/hero/hero/{0}_{1}", model, skin));
    }

    public override UnityEngine.Texture2D GetGrayIcon()
    {
        return ResourcesManager.LoadAsset<UnityEngine.Texture2D>(AssetManager.AssetBundleType.Texture_Character, string.Format("Character/hero/hero_gray/{0}_{1}", model, skin));
    }

    public override UnityEngine.Texture2D GetLargeIcon()
    {
        return ResourcesManager.LoadAsset<UnityEngine.Texture2D>(AssetManager.AssetBundleType.Texture_Character, GetLargeIconPath());
    }

    /// <summary>
    /// GetLargeIcon loads this same path, so the returned string and the loaded asset stay in step.
    /// </summary>
    public override string GetLargeIconPath()
    {
        return string.Format("Character/hero/cha_large/{0}_{1}_large", model, skin);
    }

    /// <summary>
    /// Collects equipped runes in slot order, skipping empty slots and runes whose skill action
    /// type is Param. Those Param runes still count in GetPassiveParamValue, which reads every
    /// equipped rune.
    /// </summary>
    public List<Rune> GetActiveSkillRune()
    {
        List<Rune> runeList = new List<Rune>();
        for(int i=0; i<equipRune.Length; i++)
        {
            if (equipRune[i] == null)
                continue;
            if (equipRune[i].runeData.GetSkills().actionType == EKActionType.Param)
                continue;
            runeList.Add(equipRune[i]);
        }
        return runeList;
    }

    /// <summary>
    /// Rune,SkillData,Reinforce
    /// </summary>
    public Dictionary<Rune, EKSkillDataWrapper> GetActiveSkillDic()
    {
        // Uses the same filter as GetActiveSkillRune, but maps each rune to a wrapper of its
        // skills, reinforcement and isUnique flag. Keys are Rune instances, so Dictionary.Add
        // throws ArgumentException if one Rune object sits in two slots.
        Dictionary<Rune, EKSkillDataWrapper> skillDic = new Dictionary<Rune, EKSkillDataWrapper>();
        for (int i = 0; i < equipRune.Length; i++)
        {
            if (equipRune[i] == null)
                continue;
            if (equipRune[i].runeData.GetSkills().actionType == EKActionType.Param)
                continue;
            skillDic.Add(equipRune[i], new EKSkillDataWrapper(equipRune[i].runeData.GetSkills(), equipRune[i].reinforcement,equipRune[i].runeData.isUnique));
        }
        return skillDic;
    }

    public Dictionary<EKParamType, int> GetPassiveParamValue()
    {
        // Seeding every enum value with 0 means the result always holds every EKParamType key, so
        // the += below and the single-type overload never miss a key.
        Dictionary<EKParamType, int> paramDic = new Dictionary<EKParamType, int>();
        //모든 param 타입 딕셔너리 셋팅
        foreach(EKParamType paramType in System.Enum.GetValues(typeof(EKParamType)))
        {
            paramDic.Add(paramType, 0);
        }

        // Sums over every occupied slot, including slot 0 and active-skill runes, each at its own
        // reinforcement. Each rune's dictionary must also contain every EKParamType, or the
        // indexer throws KeyNotFoundException. For example, two runes giving 3 and 4 to one type
        // produce 7.
        for(int i=0; i<equipRune.Length; i++)
        {
            if (equipRune[i] == null)
                continue;
            
            Dictionary<EKParamType, int> runeParamValue = equipRune[i].runeData.GetSkills().GetParamValue(equipRune[i].reinforcement);
            foreach (EKParamType paramType in System.Enum.GetValues(typeof(EKParamType)))
            {
                paramDic[paramType] += runeParamValue[paramType];
            }
        }
        return paramDic;
    }

    public int GetPassiveParamValue(EKParamType paramType)
    {
        // Rebuilds the whole table on each call, so querying several types in a row repeats the
        // full sum. A value outside the enum's defined members returns 0.
        Dictionary<EKParamType, int> paramDic = GetPassiveParamValue();
        if(paramDic.ContainsKey(paramType))
        {
            return paramDic[paramType];
        }
        return 0;
    }

    /// <summary>
    /// Loader used with the user's rune inventory. Missing keys fall back to id -1, unitId -1 and
    /// level 1; lastUsed defaults to one hour before Timef.time and dateCreated to Timef.time.
    /// Timestamps must match yyyyMMddHHmmss, or ParseExact throws FormatException.
    /// </summary>
    public void Init(JSONObject data, Dictionary<int, Rune> hasRunes)
    {
        id = data.GetInt("id", -1);
        unitID = data.GetInt("unitId", -1);
        // IDs 1001 to 1999 mark an enemy and 1000 or below a non-enemy. IDs of 2000 or more leave
        // m_isEnemy as it was.
        if (unitID < 2000)
        {
            m_isEnemy = (unitID > 1000);
        }
        level = data.GetInt("level", 1);
        reinforcement = data.GetInt("reinforcement");
        exp = data.GetInt("exp");
        lastUsed = System.DateTime.ParseExact(data.GetString("lastUsed", Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        dateCreated = System.DateTime.ParseExact(data.GetString("dateCreated", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);


        // When equipSlot is absent, the else branch leaves only the special-skill rune equipped.
        // When it is present, runes not found in hasRunes are skipped rather than created.
        if(data.Get("equipSlot") != null)
        {
            // Calling RemoveRef on each old rune before clearing it pairs with the AddRef made
            // when it was equipped, since these Rune objects may be shared through hasRunes.
            for (int i = 0; i < equipRune.Length; i++)
            {
                if (equipRune[i] != null)
                {
                    equipRune[i].RemoveRef(this);
                }
                equipRune[i] = null;
            }

            List<JSONObject> equipSlot = data.GetJSONList("equipSlot");
            // Slot 0 gets a new special-skill rune whose second argument is level integer-divided
            // by 10; for example, level 37 gives 3.
            equipRune[0] = new Rune(heroData.GetSpecialSkillRuneData(),UnityEngine.Mathf.FloorToInt(level/10));
            // The i-th slot entry is written to the index named by its slotNumber, not to i.
            // Entries past the ninth are ignored, a slotNumber outside 0 to 8 throws
            // IndexOutOfRangeException, and slotNumber 0 replaces the special-skill rune.
            for (int i = 0; i < equipRune.Length; i++)
            {
                if (i < equipSlot.Count)
                {
                    JSONObject rune = equipSlot[i].GetJSONObject("hasRune");
                    if (rune != null)
                    {
                        if(hasRunes.ContainsKey(rune.GetInt("id")))
                        {
                            // The shared inventory rune is refreshed from this JSON first, so
                            // every holder of that object sees the new state before this hero
                            // references it.
                            hasRunes[rune.GetInt("id")].Update(rune);
                            equipRune[equipSlot[i].GetInt("slotNumber")] = hasRunes[rune.GetInt("id")];
                            equipRune[equipSlot[i].GetInt("slotNumber")].AddRef(this);
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < equipRune.Length; i++)
            {
                if (equipRune[i] != null)
                {
                    equipRune[i].RemoveRef(this);
                }
                equipRune[i] = null;
            }
            equipRune[0] = new Rune(heroData.GetSpecialSkillRuneData(), UnityEngine.Mathf.FloorToInt(level / 10));
        }
    }

    /// <summary>
    /// Partial update: only keys that are present change, and equipSlot, when present, rebuilds
    /// every slot as Init with hasRunes does. unitID and level are applied before the rune rebuild,
    /// so heroData and the slot-0 rune use the new values.
    /// </summary>
    public void Update(JSONObject data, Dictionary<int, Rune> hasRunes)
    {
        if (data.Get("id") != null)
        {
            id = data.GetInt("id");
        }
        if (data.Get("unitId") != null)
        {
            unitID = data.GetInt("unitId");
            if (unitID < 2000)
            {
                m_isEnemy = (unitID > 1000);
            }
        }
        if (data.Get("level") != null)
        {
            level = data.GetInt("level");
        }
        if (data.Get("reinforcement") != null)
        {
            reinforcement = data.GetInt("reinforcement");
        }
        if (data.Get("exp") != null)
        {
            exp = data.GetInt("exp");
        }
        // lastUsed is reassigned on every call; when the key is missing it becomes one hour before
        // Timef.time.
        if (data.Get("lastUsed") != null)
        {
            lastUsed = System.DateTime.ParseExact(data.GetString("lastUsed", Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }
        else
        {
            lastUsed = System.DateTime.ParseExact(data.GetString("lastUsed", Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }
        if (data.Get("dateCreated") != null)
        {
            dateCreated = System.DateTime.ParseExact(data.GetString("dateCreated", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }

        if (data.Get("equipSlot") != null)
        {
            for (int i = 0; i < equipRune.Length; i++)
            {
                if (equipRune[i] != null)
                {
                    equipRune[i].RemoveRef(this);
                }
                equipRune[i] = null;
            }

            List<JSONObject> equipSlot = data.GetJSONList("equipSlot");
            equipRune[0] = new Rune(heroData.GetSpecialSkillRuneData(), UnityEngine.Mathf.FloorToInt(level / 10));
            for (int i = 0; i < equipRune.Length; i++)
            {
                if (i < equipSlot.Count)
                {
                    JSONObject rune = equipSlot[i].GetJSONObject("hasRune");
                    if (rune != null)
                    {
                        if (hasRunes.ContainsKey(rune.GetInt("id")))
                        {
                            hasRunes[rune.GetInt("id")].Update(rune);
                            equipRune[equipSlot[i].GetInt("slotNumber")] = hasRunes[rune.GetInt("id")];
                            equipRune[equipSlot[i].GetInt("slotNumber")].AddRef(this);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loader without an inventory: each equipped rune is a new Rune parsed from its hasRune JSON
    /// and is not shared with another hero. Unlike the hasRunes overload, the equipment stays as it
    /// was when equipSlot is absent.
    /// </summary>
    public override void Init(JSONObject data)
    {
        id = data.GetInt("id", -1);
        unitID = data.GetInt("unitId",-1);
        if (unitID < 2000)
        {
            m_isEnemy = (unitID > 1000);
        }
        level = data.GetInt("level", 1);
        reinforcement = data.GetInt("reinforcement");
        exp = data.GetInt("exp");
        lastUsed = System.DateTime.ParseExact(data.GetString("lastUsed", Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        dateCreated = System.DateTime.ParseExact(data.GetString("dateCreated", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);

        if(data.Get("equipSlot") != null)
        {
            for (int i = 0; i < equipRune.Length; i++)
            {
                if (equipRune[i] != null)
                {
                    equipRune[i].RemoveRef(this);
                }
                equipRune[i] = null;
            }

            List<JSONObject> equipSlot = data.GetJSONList("equipSlot");

            equipRune[0] = new Rune(heroData.GetSpecialSkillRuneData(), UnityEngine.Mathf.FloorToInt(level / 10));
            for (int i = 0; i < equipRune.Length; i++)
            {
                if (i < equipSlot.Count)
                {
                    JSONObject rune = equipSlot[i].GetJSONObject("hasRune");
                    if (rune != null)
                    {
                        equipRune[equipSlot[i].GetInt("slotNumber")] = new Rune(rune);
                        equipRune[equipSlot[i].GetInt("slotNumber")].AddRef(this);
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Follows the same partial-update rules as the hasRunes overload, but slots get new Rune
    /// objects from JSON. level is applied before the rune rebuild so slot 0 reflects it, and the
    /// timestamps are handled after the slots.
    /// </summary>
    public override void Update(JSONObject jsonData)
    {
        if (jsonData.Get("id") != null)
        {
            id = jsonData.GetInt("id");
        }
        if (jsonData.Get("unitId") != null)
        {
            unitID = jsonData.GetInt("unitId");
            if (unitID < 2000)
            {
                m_isEnemy = (unitID > 1000);
            }
        }
        if (jsonData.Get("level") != null)
        {
            level = jsonData.GetInt("level");
        }
        if (jsonData.Get("reinforcement") != null)
        {
            reinforcement = jsonData.GetInt("reinforcement");
        }
        if (jsonData.Get("exp") != null)
        {
            exp = jsonData.GetInt("exp");
        }

        if (jsonData.Get("equipSlot") != null)
        {
            for (int i = 0; i < equipRune.Length; i++)
            {
                if (equipRune[i] != null)
                {
                    equipRune[i].RemoveRef(this);
                }
                equipRune[i] = null;
            }

            List<JSONObject> equipSlot = jsonData.GetJSONList("equipSlot");
            equipRune[0] = new Rune(heroData.GetSpecialSkillRuneData(), UnityEngine.Mathf.FloorToInt(level / 10));
            for (int i = 0; i < equipRune.Length; i++)
            {
                if (i < equipSlot.Count)
                {
                    JSONObject rune = equipSlot[i].GetJSONObject("hasRune");
                    if (rune != null)
                    {
                        equipRune[equipSlot[i].GetInt("slotNumber")] = new Rune(rune);
                        equipRune[equipSlot[i].GetInt("slotNumber")].AddRef(this);
                    }
                }
            }
        }
        if (jsonData.Get("lastUsed") != null)
        {
            lastUsed = System.DateTime.ParseExact(jsonData.GetString("lastUsed", Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }
        else
        {
            lastUsed = System.DateTime.ParseExact(jsonData.GetString("lastUsed", Timef.time.AddHours(-1).ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }
        if (jsonData.Get("dateCreated") != null)
        {
            dateCreated = System.DateTime.ParseExact(jsonData.GetString("dateCreated", Timef.time.ToString("yyyyMMddHHmmss")), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Builds a hero from plain values, capping level at GetMaxLevel. Empty time strings give
    /// lastUsed one hour before Timef.time and dateCreated Timef.time. All earlier runes are
    /// dropped, leaving only slot 0.
    /// </summary>
    public override void Init(int id, int unitID, int level = 1, int reinforcement = 0, int exp = 0, string lastUsetTime="", string dateCreated="")
    {
        this.id = id;
        this.unitID = unitID;
        if (unitID < 2000)
        {
            m_isEnemy = (unitID > 1000);
        }
        this.reinforcement = reinforcement;
        this.level = UnityEngine.Mathf.Min(level, GetMaxLevel());
        this.exp = exp;
        if(lastUsetTime != string.Empty)
            this.lastUsed = System.DateTime.ParseExact(lastUsetTime, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        else
            this.lastUsed = Timef.time.AddHours(-1);
        if(dateCreated != string.Empty)
            this.dateCreated = System.DateTime.ParseExact(dateCreated, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        else
            this.dateCreated = Timef.time;

        for(int i=0; i<equipRune.Length; i ++)
        {
            if(equipRune[i] != null)
            {
                equipRune[i].RemoveRef(this);
            }
            equipRune[i] = null;
        }

        // The slot-0 rune uses the level argument as passed, before the cap; for example, level
        // 120 gives 12 while this.level becomes 99.
        equipRune[0] = new Rune(heroData.GetSpecialSkillRuneData(), UnityEngine.Mathf.FloorToInt(level / 10));
    
        
    }

    /// <summary>
    /// Clears reinforcement and sets exp to the table value for level 99.
    /// </summary>
    public override void SetMaxLevel()
    {
        this.reinforcement = 0;
        this.level = GetMaxLevel();
        this.exp = GetDemandingExp(level);
    }

    /// <summary>
    /// Maps a level to an index in GameStatusTable.expHero: level n reads entry n-1, clamped to the
    /// table's last entry, and levels below 1 return 0. For example, level 1 reads entry 0.
    /// </summary>
    public override int GetDemandingExp(int targetLevel)
    {
        if (targetLevel < 1)
            return 0;

        targetLevel = UnityEngine.Mathf.Clamp(targetLevel-1, 0, GameStatusTable.expHero.Length - 1);
        return GameStatusTable.expHero[targetLevel] ;
    }

    public override int GetMaxLevel()
    {
        return 99;
    }

    public override int GetMaxBaseLevel()
    {
        return 99;
    }

    /// <summary>
    /// Returns 0 for heroes; the range and area below come from the special-skill rune's target
    /// info rather than unitData.
    /// </summary>
    public override int GetSpecialAttackRate()
    {
        return 0;
    }

    public override float GetSpecialAttackRange()
    {
        return heroData.GetSpecialSkillRuneData().GetSkills().targetInfo.range;
    }

    public override float GetSpecialAttackAreaRange()
    {
        return heroData.GetSpecialSkillRuneData().GetSkills().targetInfo.area;
    }

    public override float GetAttackSpeed()
    {
        return unitData.attackSpeed;
    }

    /// <summary>
    /// Levels below 1 count as 1, each grade above 1 adds 10 effective levels, and each
    /// reinforcement point adds 5% to the growth term. For example, hitPoint 100, grade 2, level 5,
    /// reinforcement 0 and hpRate 0.5 give effective level 15, then 100 × 1 × 0.5 × 14 = 700, so
    /// the result is 800.
    /// </summary>
    public override int GetHitPoint(int targetLevel)
    {
        targetLevel = UnityEngine.Mathf.Max(targetLevel, 1);
        targetLevel += 10 * (GetGrade() - 1);

        float growthRate = UnitGrowthTable.itemDataList[GetGrowthType()].hpRate;
        return unitData.hitPoint + UnityEngine.Mathf.FloorToInt(unitData.hitPoint * (1 + (0.05f * reinforcement)) * growthRate * (targetLevel - 1));
    }

    /// <summary>
    /// Heal-type heroes return the base attack with no growth. Otherwise this uses the GetHitPoint
    /// formula with the growth type's attackRate.
    /// </summary>
    public override int GetAttack(int targetLevel)
    {
        if (GetAttackType() == Lorneren.AttackType.Heal)
        {
            return unitData.attack;
        }

        targetLevel = UnityEngine.Mathf.Max(targetLevel , 1);
        targetLevel += 10 * (GetGrade() - 1);

        float growthRate = UnitGrowthTable.itemDataList[GetGrowthType()].attackRate;
        return unitData.attack + UnityEngine.Mathf.FloorToInt(unitData.attack * (1 + (0.05f * reinforcement)) * growthRate * (targetLevel - 1));
    }

    /// <summary>
    /// Checks the special attack type, not the normal one, and scales specialAttack with the same
    /// attackRate.
    /// </summary>
    public override int GetSpecialAttack(int targetLevel)
    {
        if (GetSpecialAttackType() == Lorneren.AttackType.Heal)
        {
            return unitData.specialAttack;
        }

        targetLevel = UnityEngine.Mathf.Max(targetLevel, 1);
        targetLevel += 10 * (GetGrade() - 1);
        
        float growthRate = UnitGrowthTable.itemDataList[GetGrowthType()].attackRate;
        return unitData.specialAttack + UnityEngine.Mathf.FloorToInt(unitData.specialAttack * (1 + (0.05f * reinforcement)) * growthRate * (targetLevel - 1));
    }

    /// <summary>
    /// Move speed, critical, damage reduction and drain come straight from unitData, and
    /// targetLevel is not used.
    /// </summary>
    public override float GetMoveSpeed(int targetLevel)
    {
        return unitData.moveSpeed;
    }

    public override int GetCritical()
    {
        return unitData.critical;
    }

    public override int GetReduceDamage()
    {
        return unitData.reduceDamage;
    }

    public override int GetDrain()
    {
        return unitData.drain;
    }

    #region API Method
    /// <summary>
    /// Wraps a single slot change; a null rune sends -1 for that slot.
    /// </summary>
    public void EquipRune(int slotNumber, Rune equipRune, JSON.CallbackJSON callBack)
    {
        Dictionary<int, int> equipInfo = new Dictionary<int, int>();
        if (equipRune != null)
            equipInfo.Add(slotNumber, equipRune.id);
        else
            equipInfo.Add(slotNumber, -1);//해제
        Hero.EquipRune(this, equipInfo, callBack);
    }
    /// <summary>
    /// Posts the hero id and a list of slotNumber/hasRuneId pairs, asking for the user's id and
    /// heroSlot entities in the response. The local equipRune array is not touched here, and the
    /// lambda forwards status and data to callBack without inspecting them.
    /// </summary>
    public static void EquipRune(Hero hero, Dictionary<int, int> equipInfos, JSON.CallbackJSON callBack)
    {
        List<Dictionary<string, object>> entities = new List<Dictionary<string, object>>();
        entities.Add(Util.CreateEntityReq("user", -1, new object[] { "id", "heroSlot" }));

        List<Dictionary<string, object>> slots = new List<Dictionary<string, object>>();
        foreach (var equipInfo in equipInfos)
        {
            Dictionary<string, object> eachSlot = new Dictionary<string, object>();
            eachSlot.Add("slotNumber", equipInfo.Key);
            eachSlot.Add("hasRuneId", equipInfo.Value);
            slots.Add(eachSlot);
        }

        JSON.post(Config.URL_HERO_RUNE, new Dictionary<string, object>()
        {
            { "hasHeroId", hero.id },
            { "slots", slots},
            { "entities", entities }
        },
        (HttpManager.HttpStatus httpStatus, JSONObject data) =>
        {
            if (callBack != null)
                callBack(httpStatus, data);
        }, Aes.Type.Default, true);
    }
    #endregion
}
