/*
 * Holds per-stage settings and loads them from the stages table. StageTable.LoadTable clears two
 * static collections, has LoadFile read the table, and then sorts the list of stages whose ids are
 * 5000 and above. InsertData turns each JSON row into a StageData, keeping rows under 5000 in a
 * dictionary by id and the rest in that list. Slash-separated text columns become parallel arrays,
 * which StageData wraps element by element in CytaVan.CSecureVar. Its GetXxx accessors return
 * fallback values, or reuse the last element, when an index runs past the data, and the stage id
 * itself encodes the stage kind and its number within that kind.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One stage's settings, built once by the constructor. Most values sit in CSecureVar wrappers
/// behind properties with private setters.
/// </summary>
public class StageData
{
    /// <summary>
    /// The constructor stores a one-entry m_name, while m_desc holds one slot per language; see
    /// name and descript below.
    /// </summary>
    public string[] m_name;
    public string[] m_desc;

    /// <summary>
    /// The id and the other single values below are read with Get and written with Set on their own
    /// wrapper; the properties further down are the only public way to reach them.
    /// </summary>
    CytaVan.CSecureVar<int> se_stageID = new CytaVan.CSecureVar<int>();

    CytaVan.CSecureVar<int> se_vConditionType = new CytaVan.CSecureVar<int>();
    CytaVan.CSecureVar<int> se_vConditionValue = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The NPC unit settings come from the appearNpcUnit columns; InsertData defaults the level to
    /// 1 and the rest to 0.
    /// </summary>
    CytaVan.CSecureVar<int> se_appearNpcUnit = new CytaVan.CSecureVar<int>();
    CytaVan.CSecureVar<int> se_appearNpcUnitRatio = new CytaVan.CSecureVar<int>();
    CytaVan.CSecureVar<int> se_appearNpcUnitLv = new CytaVan.CSecureVar<int>();
    CytaVan.CSecureVar<int> se_appearNpcUnitHP = new CytaVan.CSecureVar<int>();
    CytaVan.CSecureVar<int> se_appearNpcUnitTime = new CytaVan.CSecureVar<int>();

    CytaVan.CSecureVar<int> se_commandCenterHP = new CytaVan.CSecureVar<int>();

    public CytaVan.CSecureVar<int> se_clearLimitSecond = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// Copies scalar arguments into properties and wraps each array element in its own CSecureVar.
    /// Array groups are parallel, and the first array of each group sets the length. So
    /// appearUnitLv and appearUnitRatio must be at least as long as appearUnit, appearUnitTime as
    /// long as appearUnitCount, and each level, hp and appear-time array as long as semiBoss or
    /// boss. A shorter or null partner throws while building. A null leading array leaves its whole
    /// group null, which the getters answer with fallback values.
    /// </summary>
    public StageData(int stageId, int mapType, int nearMapType, int farMapType,
                     string name, string[] decript, SoundManager.bgmSoundName bgm,
                     StageData.VConditionType vConditionType, int vConditionValue,
                     float stageStartPos, float stageEndPos, int towerCount,
                     int rewardMoney, int rewardExp,
                     int[] rewardUnit, 
                     int appearNpcUnit, int appearNpcUnitRatio, int appearNpcUnitLv, int appearNpcUnitHP, int appearNpcUnitTime,
                     int commandCenterHP,
                     int[] appearUnit, int[] appearUnitLv, int[] appearUnitRatio,
                     string[] appearUnitCount, int[] appearUnitTime,
                     int[] semiBoss, int[] semiBossLv, int[] semiBossHp, int[] semiBossAppearTime,
                     int[] boss, int[] bossLv, int[] bossHp, int[] bossAppearTime,
                     int clearLimitSecond)
    {
        this.stageID = stageId;

        this.mapType = mapType;
        this.nearMapType = nearMapType;
        this.farMapType = farMapType;

        // Only one name is stored, so the clamp in the name getter always lands on index 0.
        this.m_name = new string[1] { name };
        // The description array is kept as passed, with one slot per language; slots the row left
        // unfilled stay null.
        this.m_desc = decript;

        this.bgm = bgm;

        this.vConditionType = vConditionType;
        this.vConditionValue = vConditionValue;

        this.startXPos = stageStartPos;
        this.endXPos = stageEndPos;

        this.towerCnt = towerCount;

        this.rewardMoney = rewardMoney;
        this.rewardExp = rewardExp;

        this.appearNpcUnit = appearNpcUnit;
        this.appearNpcUnitRatio = appearNpcUnitRatio;
        this.appearNpcUnitLv = appearNpcUnitLv;
        this.appearNpcUnitHP = appearNpcUnitHP;
        this.appearNpcUnitTime = appearNpcUnitTime;

        this.commandCenterHP = commandCenterHP;
        this.clearLimitSecond = clearLimitSecond;

        // When there are no reward units, se_rewardUnit stays null and GetRewardUnit then returns
        // -1.
        if (rewardUnit != null)
        {
            this.se_rewardUnit = new CytaVan.CSecureVar<int>[rewardUnit.Length];
            for (int rewardUnitIter = 0; rewardUnitIter < this.se_rewardUnit.Length; ++rewardUnitIter)
            {
                this.se_rewardUnit[rewardUnitIter] = new CytaVan.CSecureVar<int>();
                this.se_rewardUnit[rewardUnitIter].Set(rewardUnit[rewardUnitIter]);
            }
        }

        if (appearUnit != null)
        {
            this.se_appearUnit = new CytaVan.CSecureVar<int>[appearUnit.Length];
            this.se_appearUnitLv = new CytaVan.CSecureVar<int>[appearUnit.Length];
            this.se_appearUnitRatio = new CytaVan.CSecureVar<int>[appearUnit.Length];
            for (int appearUnitIter = 0; appearUnitIter < this.se_appearUnit.Length; ++appearUnitIter)
            {
                this.se_appearUnit[appearUnitIter] = new CytaVan.CSecureVar<int>();
                this.se_appearUnit[appearUnitIter].Set(appearUnit[appearUnitIter]);

                this.se_appearUnitLv[appearUnitIter] = new CytaVan.CSecureVar<int>();
                this.se_appearUnitLv[appearUnitIter].Set(appearUnitLv[appearUnitIter]);

                this.se_appearUnitRatio[appearUnitIter] = new CytaVan.CSecureVar<int>();
                this.se_appearUnitRatio[appearUnitIter].Set(appearUnitRatio[appearUnitIter]);
            }
        }

        // Each count token may start with W or w, which sets the warning flag; the rest of the
        // token is the number. For example, "W3" gives warning true and count 3, while "5" gives
        // false and 5. An empty token fails at the first-character check, and appearUnitTime is
        // read at the same index.
        if (appearUnitCount != null)
        {
            this.se_appearUnitCount = new CytaVan.CSecureVar<int>[appearUnitCount.Length];
            this.se_warning = new CytaVan.CSecureVar<bool>[appearUnitCount.Length];
            this.se_appearUnitTime = new CytaVan.CSecureVar<int>[appearUnitCount.Length];
            for (int appearUnitIter = 0; appearUnitIter < appearUnitCount.Length; ++appearUnitIter)
            {
                bool w = false;
                int c = 0;
                if (appearUnitCount[appearUnitIter][0] == 'W' || appearUnitCount[appearUnitIter][0] == 'w')
                {
                    w = true;
                    c = int.Parse(appearUnitCount[appearUnitIter].Substring(1));
                }
                else
                {
                    w = false;
                    c = int.Parse(appearUnitCount[appearUnitIter]);
                }

                this.se_appearUnitCount[appearUnitIter] = new CytaVan.CSecureVar<int>();
                this.se_appearUnitCount[appearUnitIter].Set(c);

                this.se_warning[appearUnitIter] = new CytaVan.CSecureVar<bool>();
                this.se_warning[appearUnitIter].Set(w);

                this.se_appearUnitTime[appearUnitIter] = new CytaVan.CSecureVar<int>();
                this.se_appearUnitTime[appearUnitIter].Set(appearUnitTime[appearUnitIter]);
            }
        }

            // All four semi-boss arrays are sized by semiBoss, so each partner array needs at
            // least that many entries.
            if (semiBoss != null)
            {
                this.se_semiBoss = new CytaVan.CSecureVar<int>[semiBoss.Length];
                this.se_semiBossLv = new CytaVan.CSecureVar<int>[semiBoss.Length];
                this.se_semiBossHp = new CytaVan.CSecureVar<int>[semiBoss.Length];
                this.se_semiBossAppearTime = new CytaVan.CSecureVar<int>[semiBoss.Length];
                for (int semiBossIter = 0; semiBossIter < semiBoss.Length; ++semiBossIter)
                {
                    this.se_semiBoss[semiBossIter] = new CytaVan.CSecureVar<int>();
                    this.se_semiBoss[semiBossIter].Set(semiBoss[semiBossIter]);

                    this.se_semiBossLv[semiBossIter] = new CytaVan.CSecureVar<int>();
                    this.se_semiBossLv[semiBossIter].Set(semiBossLv[semiBossIter]);

                    this.se_semiBossHp[semiBossIter] = new CytaVan.CSecureVar<int>();
                    this.se_semiBossHp[semiBossIter].Set(semiBossHp[semiBossIter]);

                    this.se_semiBossAppearTime[semiBossIter] = new CytaVan.CSecureVar<int>();
                    this.se_semiBossAppearTime[semiBossIter].Set(semiBossAppearTime[semiBossIter]);
                }
            }

            // The boss group follows the same rule, sized by boss.
            if (boss != null)
            {
                this.se_boss = new CytaVan.CSecureVar<int>[boss.Length];
                this.se_bossLv = new CytaVan.CSecureVar<int>[boss.Length];
                this.se_bossHp = new CytaVan.CSecureVar<int>[boss.Length];
                this.se_bossAppearTime = new CytaVan.CSecureVar<int>[boss.Length];
                for (int bossIter = 0; bossIter < boss.Length; ++bossIter)
                {
                    this.se_boss[bossIter] = new CytaVan.CSecureVar<int>();
                    this.se_boss[bossIter].Set(boss[bossIter]);

                    this.se_bossLv[bossIter] = new CytaVan.CSecureVar<int>();
                    this.se_bossLv[bossIter].Set(bossLv[bossIter]);

                    this.se_bossHp[bossIter] = new CytaVan.CSecureVar<int>();
                    this.se_bossHp[bossIter].Set(bossHp[bossIter]);

                    this.se_bossAppearTime[bossIter] = new CytaVan.CSecureVar<int>();
                    this.se_bossAppearTime[bossIter].Set(bossAppearTime[bossIter]);
                }
            }
    }

    /// <summary>
    /// Normal and NORMAL are aliases with the same value as Stage. The stageType getter below
    /// returns only Stage, EFC, PVP or GuildWar.
    /// </summary>
    public enum StageType
    {
        Stage,
        EFC,
        PVP,
        GuildWar,
        OutOfIndex,
        Normal = Stage,
        NORMAL = Stage,
    }

    /// <summary>
    /// Every range test below reads the id through this wrapper. The setter is private and is
    /// called only by the constructor.
    /// </summary>
    public int stageID
    {
        get { return this.se_stageID.Get(); }
        private set { this.se_stageID.Set(value); }
    }

    /// <summary>
    /// True for ids 1001 through 2000. Those ids still report StageType.Stage; for example, 1500 is
    /// an event stage of type Stage.
    /// </summary>
    public bool isEventStage
    {
        get { return (this.stageID > 1000 && this.stageID <= 2000); }
    }

    /// <summary>
    /// Derived only from the id's range: up to 2000 is Stage (including -1 from a row with no id),
    /// 2001 to 3000 is EFC, 3001 to 4000 is PVP, and everything above 4000 is GuildWar. Ids of 5000
    /// and more, which StageTable keeps in its separate list, therefore also report GuildWar.
    /// </summary>
    public StageData.StageType stageType
    {
        get
        {
            if (this.stageID <= 2000)
            {
                return StageData.StageType.Stage;
            }
            else if (this.stageID <= 3000)
            {
                return StageData.StageType.EFC;
            }
            else if (this.stageID <= 4000)
            {
                return StageData.StageType.PVP;
            }
            else
            {
                return StageData.StageType.GuildWar;
            }
        }
    }

    /// <summary>
    /// Takes the id modulo a divisor chosen by type. Traced for Stage: 1005 gives 5 and 12 gives
    /// 12. For EFC, 2005 gives 5 but 3000 gives 1000. PVP divides by 4000, so 3005 gives 3005 and
    /// 4000 gives 0. GuildWar divides by 5000, so 4005 gives 4005 and 5005 gives 5.
    /// </summary>
    public int stageNumber
    {
        get
        {
            switch (this.stageType)
            {
                case StageData.StageType.Stage:
                    return (this.stageID % 1000);

                case StageData.StageType.EFC:
                    return (this.stageID % 2000);

                case StageData.StageType.PVP:
                    return (this.stageID % 4000);

                case StageData.StageType.GuildWar:
                    return (this.stageID % 5000);
                    
                default:
                    return this.stageID;
            }
        }
    }

    /// <summary>
    /// Map ids come straight from the table; InsertData supplies 0 for mapType and -1 for the near
    /// and far maps when a row omits them.
    /// </summary>
    public int mapType { get; private set; }
    public int nearMapType { get; private set; }
    public int farMapType { get; private set; }
    /// <summary>
    /// Clamps the language index into the m_name bounds, so every language reads the single stored
    /// name.
    /// </summary>
    public string name { get { return this.m_name[Mathf.Clamp((int)LangPack.langType, 0, this.m_name.Length - 1)]; } }
    /// <summary>
    /// Indexes m_desc directly with the language number, with no clamp unlike name; a language slot
    /// the row gave no text for returns null.
    /// </summary>
    public string descript { get { return this.m_desc[(int)LangPack.langType]; } }
    public SoundManager.bgmSoundName bgm { get; private set; }

    public enum VConditionType
    {
        Nomal,
        Endure,
        Capture,
        OutOfIndex,
    }

    /// <summary>
    /// Stored as an int inside the wrapper and cast back to the enum on each read.
    /// </summary>
    public StageData.VConditionType vConditionType
    {
        get { return (StageData.VConditionType)(this.se_vConditionType.Get()); }
        private set { this.se_vConditionType.Set((int)value); }
    }

    public int vConditionValue
    {
        get { return this.se_vConditionValue.Get(); }
        private set { this.se_vConditionValue.Set(value); }
    }

    /// <summary>
    /// Start defaults to 0 and end to 3000 when the row omits them. Both are read from the table as
    /// whole numbers.
    /// </summary>
    public float startXPos { get; private set; }
    public float endXPos { get; private set; }
    public int towerCnt { get; private set; }
    public int rewardMoney { get; private set; }
    public int rewardExp { get; private set; }
    public int appearNpcUnit
    {
        get { return this.se_appearNpcUnit.Get(); }
        private set { this.se_appearNpcUnit.Set(value); }
    }
    public int appearNpcUnitRatio
    {
        get { return this.se_appearNpcUnitRatio.Get(); }
        private set { this.se_appearNpcUnitRatio.Set(value); }
    }
    public int appearNpcUnitLv
    {
        get { return this.se_appearNpcUnitLv.Get(); }
        private set { this.se_appearNpcUnitLv.Set(value); }
    }
    public int appearNpcUnitHP
    {
        get { return this.se_appearNpcUnitHP.Get(); }
        private set { this.se_appearNpcUnitHP.Set(value); }
    }
    public int appearNpcUnitTime
    {
        get { return this.se_appearNpcUnitTime.Get(); }
        private set { this.se_appearNpcUnitTime.Set(value); }
    }
    public int commandCenterHP
    {
        get { return this.se_commandCenterHP.Get(); }
        private set { this.se_commandCenterHP.Set(value); }
    }

    public CytaVan.CSecureVar<int>[] se_rewardUnit { get; private set; }
    /// <summary>
    /// Returns -1 when no reward units were loaded or when index is at or past the end. The index
    /// is expected to be 0 or more.
    /// </summary>
    public int GetRewardUnit(int index)
    {
        if (this.se_rewardUnit == null || this.se_rewardUnit.Length <= index)
        {
            return -1;
        }
        return this.se_rewardUnit[index].Get();
    }
    public CytaVan.CSecureVar<int>[] se_appearUnit { get; private set; }
    /// <summary>
    /// Returns -1 when no appear units were loaded or when index is at or past the end. This group
    /// does not clamp to the last element.
    /// </summary>
    public int GetAppearUnit(int index)
    {
        if (this.se_appearUnit == null || this.se_appearUnit.Length <= index)
        {
            return -1;
        }
        return this.se_appearUnit[index].Get();
    }

    public CytaVan.CSecureVar<int>[] se_appearUnitLv { get; private set; }
    /// <summary>
    /// Without data, or past the end, the answer is level 1.
    /// </summary>
    public int GetAppearUnitLv(int index)
    {
        if (this.se_appearUnitLv == null || this.se_appearUnitLv.Length <= index)
        {
            return 1;
        }
        return this.se_appearUnitLv[index].Get();
    }

    public CytaVan.CSecureVar<int>[] se_appearUnitRatio { get; private set; }
    /// <summary>
    /// Without data, or past the end, the answer is ratio 0.
    /// </summary>
    public int GetAppearUnitRatio(int index)
    {
        if (this.se_appearUnitRatio == null || this.se_appearUnitRatio.Length <= index)
        {
            return 0;
        }
        return this.se_appearUnitRatio[index].Get();
    }

    public CytaVan.CSecureVar<int>[] se_appearUnitCount { get; private set; }
    /// <summary>
    /// Unlike the getters above, an index past the end is pulled back to the last element, so later
    /// indexes repeat the final entry. For example, with three counts, index 7 reads element 2.
    /// With no data the count is 0.
    /// </summary>
    public int GetAppearUnitCount(int index)
    {
        if (this.se_appearUnitCount == null)
        {
            return 0;
        }
        if (this.se_appearUnitCount.Length <= index)
        {
            index = this.se_appearUnitCount.Length - 1;
        }
        return this.se_appearUnitCount[index].Get();
    }

    public CytaVan.CSecureVar<bool>[] se_warning { get; private set; }
    /// <summary>
    /// No data, or an index past the end, reads as false.
    /// </summary>
    public bool GetWarning(int index)
    {
        if (this.se_warning == null || this.se_warning.Length <= index)
        {
            return false;
        }
        return this.se_warning[index].Get();
    }

    public CytaVan.CSecureVar<int>[] se_appearUnitTime { get; private set; }
    /// <summary>
    /// Uses the same clamp to the last element as GetAppearUnitCount, but returns -1 when there is
    /// no data.
    /// </summary>
    public int GetAppearUnitTime(int index)
    {
        if (this.se_appearUnitTime == null)
        {
            return -1;
        }
        if (this.se_appearUnitTime.Length <= index)
        {
            index = this.se_appearUnitTime.Length - 1;
        }
        return this.se_appearUnitTime[index].Get();
    }

    public CytaVan.CSecureVar<int>[] se_semiBoss { get; private set; }
    /// <summary>
    /// The semi-boss and boss getters share one pattern. They return -1 when the array was never
    /// built; otherwise an index past the end reuses the last element. For example, with two
    /// semi-bosses, index 5 reads element 1.
    /// </summary>
    public int GetSemiBoss(int index)
    {
        if (this.se_semiBoss == null)
        {
            return -1;
        }
        if (this.se_semiBoss.Length <= index)
        {
            index = this.se_semiBoss.Length - 1;
        }
        return this.se_semiBoss[index].Get();
    }

    public CytaVan.CSecureVar<int>[] se_semiBossLv { get; private set; }
    /// <summary>
    /// Same -1 and last-element rule, applied to the semi-boss levels.
    /// </summary>
    public int GetSemiBossLv(int index)
    {
        if (this.se_semiBossLv == null)
        {
            return -1;
        }
        if (this.se_semiBossLv.Length <= index)
        {
            index = this.se_semiBossLv.Length - 1;
        }
        return this.se_semiBossLv[index].Get();
    }

    public CytaVan.CSecureVar<int>[] se_semiBossHp { get; private set; }
    /// <summary>
    /// Same rule for semi-boss HP; the array has the length of semiBoss.
    /// </summary>
    public int GetSemiBossHp(int index)
    {
        if (this.se_semiBossHp == null)
        {
            return -1;
        }
        if (this.se_semiBossHp.Length <= index)
        {
            index = this.se_semiBossHp.Length - 1;
        }
        return this.se_semiBossHp[index].Get();
    }

    public CytaVan.CSecureVar<int>[] se_semiBossAppearTime { get; private set; }
    /// <summary>
    /// Same rule for the semi-boss appear times.
    /// </summary>
    public int GetSemiBossAppearTime(int index)
    {
        if (this.se_semiBossAppearTime == null)
        {
            return -1;
        }
        if (this.se_semiBossAppearTime.Length <= index)
        {
            index = this.se_semiBossAppearTime.Length - 1;
        }
        return this.se_semiBossAppearTime[index].Get();
    }

    public CytaVan.CSecureVar<int>[] se_boss { get; private set; }
    /// <summary>
    /// Same -1 and last-element rule, applied to the boss ids.
    /// </summary>
    public int GetBoss(int index)
    {
        if (this.se_boss == null)
        {
            return -1;
        }
        if (this.se_boss.Length <= index)
        {
            index = this.se_boss.Length - 1;
        }
        return this.se_boss[index].Get();
    }

    public CytaVan.CSecureVar<int>[] se_bossLv { get; private set; }
    /// <summary>
    /// Same rule for boss levels, sized by the boss array.
    /// </summary>
    public int GetBossLv(int index)
    {
        if (this.se_bossLv == null)
        {
            return -1;
        }
        if (this.se_bossLv.Length <= index)
        {
            index = this.se_bossLv.Length - 1;
        }
        return this.se_bossLv[index].Get();
    }

    public CytaVan.CSecureVar<int>[] se_bossHp { get; private set; }
    /// <summary>
    /// Same rule for boss HP.
    /// </summary>
    public int GetBossHp(int index)
    {
        if (this.se_bossHp == null)
        {
            return -1;
        }
        if (this.se_bossHp.Length <= index)
        {
            index = this.se_bossHp.Length - 1;
        }
        return this.se_bossHp[index].Get();
    }

    public CytaVan.CSecureVar<int>[] se_bossAppearTime { get; private set; }
    /// <summary>
    /// Same rule. Because Split always yields at least one element, a built array always has a last
    /// element to fall back on.
    /// </summary>
    public int GetBossAppearTime(int index)
    {
        if (this.se_bossAppearTime == null)
        {
            return -1;
        }
        if (this.se_bossAppearTime.Length <= index)
        {
            index = this.se_bossAppearTime.Length - 1;
        }
        return this.se_bossAppearTime[index].Get();
    }

    /// <summary>
    /// This is the only property in StageData with a public setter, and its field
    /// se_clearLimitSecond is public too, so this value can change after loading. InsertData passes
    /// 0 when the column is missing.
    /// </summary>
    public int clearLimitSecond
    {
        get { return this.se_clearLimitSecond.Get(); }
        set { this.se_clearLimitSecond.Set(value); }
    }
}

/// <summary>
/// Reads the stages table into StageData objects, which it holds in two static collections that
/// LoadTable resets.
/// </summary>
public class StageTable : Lorneren.DataTable
{
    const string tableName = "stages";

    /// <summary>
    /// Orders stages by ascending stageID, so 5002 comes before 5010. LoadTable sorts the high-id
    /// list with it after loading.
    /// </summary>
    static System.Comparison<StageData> stageCompare = (x, y) =>
    {
        if (x.stageID < y.stageID)
        {
            return -1;
        }
        if (x.stageID > y.stageID)
        {
            return 1;
        }

        return 0;
    };

    /// <summary>
    /// Every row is checked for each of these names in this order. Names the row lacks, and names
    /// with no matching case in the InsertData switch, change nothing.
    /// </summary>
    string[] keyNames =
    {
        "class",
        "id",
        "appearNpcUnit",
        "appearNpcUnitHp",
        "appearNpcUnitLv",
        "appearNpcUnitRatio",
        "appearNpcUnitTime",
        "appearUnitCounts",
        "appearUnitLvs",
        "appearUnitRatios",
        "appearUnitTimes",
        "appearUnits",
        "bgm",
        "boss",
        "bossAppearTime",
        "bossHp",
        "bossLv",
        "commandCenter",
        "description",
        "descriptionEng",
        "descriptionCha",
        "descriptionSpa",
        "endPos",
        "farMapType",
        "mapType",
        "name",
        "nearMapType",
        "rewardExp",
        "rewardMoney",
        "rewardUnitRatios",
        "rewardUnits",
        "semiBoss",
        "semiBossAppearTime",
        "semiBossHp",
        "semiBossLv",
        "startPos",
        "towerCount",
        "vConditionType",
        "vConditionValue",
        "clearLimitSecond",
    };

    // Save Important Data {
    static Dictionary<int, StageData> s_stageDataList = new Dictionary<int, StageData>();
    /// <summary>
    /// Holds stages with ids below 5000, one entry per id.
    /// </summary>
    public static Dictionary<int, StageData> stageDataList { get { return s_stageDataList; } }

    /// <summary>
    /// Holds stages with ids of 5000 or more. Unlike the dictionary, it keeps every duplicate. The
    /// accessor below has no access modifier, so it is private to this class.
    /// </summary>
    static List<StageData> s_infinityStageDatas = new List<StageData>();
    static List<StageData> infinityStageDataList { get { return s_infinityStageDatas; } }
    // }

    public static void LoadTable()
    {
        // Both collections are emptied here because InsertData only adds to them and never clears
        // them.
        s_stageDataList.Clear();
        s_infinityStageDatas.Clear();

        StageTable tableData = new StageTable();
        tableData.LoadFile(tableName, true);

        // Sorting follows LoadFile and puts the high-id list in ascending id order, whatever the
        // row order in the table.
        s_infinityStageDatas.Sort(stageCompare);

        return;
    }
    
    /// <summary>
    /// For each row, the locals start at their defaults, the keyNames loop overwrites the ones the
    /// row supplies, and one StageData is built from the result. The id then decides where it is
    /// stored.
    /// </summary>
    public override void InsertData(List<JSONObject> datas)
    {
        foreach (JSONObject data in datas)
        {
            // Defaults for absent columns: with no id the row gets -1, which lands in the
            // dictionary, and command center HP defaults to 10000.
            int stageId = -1;
            int mapType = 0;
            int nearMapType = -1;
            int farMapType = -1;

            string stageName = string.Empty;
            // Holds one description slot per language, filled by the description columns below;
            // unfilled slots stay null.
            string[] stageDesc = new string[(int)LangPack.LangType.MAX];
            SoundManager.bgmSoundName bgm = SoundManager.bgmSoundName.ingame_basic;

            StageData.VConditionType vConditionType = StageData.VConditionType.Nomal;
            int vConditionValue = 0;

            float stageStartPos = 0;
            float stageEndPos = 3000;
            int towerCount = 1;
            int rewardMoney = 0;
            int rewardExp = 0;

            int[] rewardUnits = null;
            int appearNpcUnit = 0;
            int appearNpcUnitRatio = 0;
            int appearNpcUnitLv = 1;
            int appearNpcUnitHp = 0;
            int appearNpcUnitTime = 0;

            int commandCenterHp = 10000;

            int[] appearUnits = null;
            int[] appearUnitLvs = null;
            int[] appearUnitRatios = null;
            string[] appearUnitCounts = null;
            int[] appearUnitTimes = null;

            int[] semiBoss = null;
            int[] semiBossLv = null;
            int[] semiBossHp = null;
            int[] semiBossAppearTime = null;
            int[] boss = null;
            int[] bossLv = null;
            int[] bossHp = null;
            int[] bossAppearTime = null;

            int clearLimitSecond = 0;

            // Every keyNames entry is tried for each row, so the row's own column order does not
            // matter. Absent keys are skipped before the switch, so the defaults above survive.
            foreach (string key in keyNames)
            {
                if (data.Get(key) == null)
                {
                    continue;
                }

                switch (key)
                {
                    case "id":
                        stageId = data.GetInt(key);
                        break;

                    case "mapType":
                        mapType = data.GetInt(key);
                        break;

                    case "nearMapType":
                        nearMapType = data.GetInt(key);
                        break;

                    case "farMapType":
                        farMapType = data.GetInt(key);
                        break;

                    case "name":
                        stageName = data.GetString(key);
                        break;

                    case "description":
                        {
                            // The plain description column fills the JPN slot. Any "[.]" in the
                            // text becomes a comma, so "A[.]B" reads "A,B".
                            LangPack.LangType langType = LangPack.LangType.JPN;
                            stageDesc[(int)langType] = data.GetString(key);
                            stageDesc[(int)langType] = stageDesc[(int)langType].Replace("[.]", ",");
                        }
                        break;

                    case "descriptionEng":
                        {
                            // The language comes from the key itself: characters 11 to 13 of
                            // "descriptionEng" are "Eng", which is upper-cased to "ENG" and parsed
                            // as a LangType.
                            LangPack.LangType langType = Util.Parse<LangPack.LangType>(key.Substring(11, 3).ToUpper());
                            stageDesc[(int)langType] = data.GetString(key);
                            stageDesc[(int)langType] = stageDesc[(int)langType].Replace("[.]", ",");
                        }
                        break;

                    case "bgm":
                        // Parsed from the column text by Util.Parse; without the column the stage
                        // keeps ingame_basic.
                        bgm = Util.Parse<SoundManager.bgmSoundName>(data.GetString(key));
                        break;

                    case "vConditionType":
                        // An empty cell leaves the default Nomal instead of parsing an empty
                        // string.
                        if (data.GetString(key) != string.Empty)
                        {
                            vConditionType = Util.Parse<StageData.VConditionType>(data.GetString(key));
                        }
                        break;

                    case "vConditionValue":
                        vConditionValue = data.GetInt(key);
                        break;

                    case "towerCount":
                        towerCount = data.GetInt(key);
                        break;

                    case "startPos":
                        // GetInt means only whole numbers reach the float position fields.
                        stageStartPos = data.GetInt(key);
                        break;

                    case "endPos":
                        stageEndPos = data.GetInt(key);
                        break;

                    case "rewardMoney":
                        rewardMoney = data.GetInt(key);
                        break;

                    case "rewardExp":
                        rewardExp = data.GetInt(key);
                        break;

                    case "rewardUnits":
                        // Holds slash-separated ids, so "101/205" becomes {101, 205}, and an empty
                        // cell leaves rewardUnits null. int.Parse throws FormatException on any
                        // non-numeric token, including the empty one a doubled slash produces.
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] tokenReward = data.GetString(key).Split('/');
                            if (tokenReward != null)
                            {
                                rewardUnits = new int[tokenReward.Length];
                                for (int tokenRewardIter = 0; tokenRewardIter < rewardUnits.Length; ++tokenRewardIter)
                                {
                                    rewardUnits[tokenRewardIter] = int.Parse(tokenReward[tokenRewardIter]);
                                }
                            }
                        }
                        break;

                    case "appearNpcUnit":
                        appearNpcUnit = data.GetInt(key);
                        break;

                    case "appearNpcUnitRatio":
                        appearNpcUnitRatio = data.GetInt(key);
                        break;

                    case "appearNpcUnitLv":
                        appearNpcUnitLv = data.GetInt(key);
                        break;

                    case "appearNpcUnitHp":
                        appearNpcUnitHp = data.GetInt(key);
                        break;

                    case "appearNpcUnitTime":
                        appearNpcUnitTime = data.GetInt(key);
                        break;

                    case "commandCenter":
                        // The commandCenter column sets commandCenterHp, replacing the 10000
                        // default.
                        commandCenterHp = data.GetInt(key);
                        break;

                    case "appearUnits":
                        // The appear-unit columns are parallel lists. The constructor sizes by
                        // appearUnits, so appearUnitLvs and appearUnitRatios need at least as many
                        // tokens.
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                appearUnits = new int[token.Length];
                                for (int tokenIter = 0; tokenIter < appearUnits.Length; ++tokenIter)
                                {
                                    appearUnits[tokenIter] = int.Parse(token[tokenIter]);
                                }
                            }
                        }
                        break;

                    case "appearUnitLvs":
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                appearUnitLvs = new int[token.Length];
                                for (int tokenIter = 0; tokenIter < appearUnitLvs.Length; ++tokenIter)
                                {
                                    appearUnitLvs[tokenIter] = int.Parse(token[tokenIter]);
                                }
                            }
                        }
                        break;

                    case "appearUnitRatios":
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                appearUnitRatios = new int[token.Length];
                                for (int tokenIter = 0; tokenIter < appearUnitRatios.Length; ++tokenIter)
                                {
                                    appearUnitRatios[tokenIter] = int.Parse(token[tokenIter]);
                                }
                            }
                        }
                        break;

                    case "appearUnitCounts":
                        // Counts are kept as raw strings because StageData strips an optional W
                        // prefix from each token; for example, "10/W20" stays {"10", "W20"}.
                        // appearUnitTimes must have at least as many tokens.
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                appearUnitCounts = new string[token.Length];
                                for (int tokenIter = 0; tokenIter < appearUnitCounts.Length; ++tokenIter)
                                {
                                    appearUnitCounts[tokenIter] = token[tokenIter];
                                }
                            }
                        }
                        break;

                    case "appearUnitTimes":
                        // StageData indexes the times by the count list, not by appearUnits.
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                appearUnitTimes = new int[token.Length];
                                for (int tokenIter = 0; tokenIter < appearUnitTimes.Length; ++tokenIter)
                                {
                                    appearUnitTimes[tokenIter] = int.Parse(token[tokenIter]);
                                }
                            }
                        }
                        break;

                    case "semiBoss":
                        // The semi-boss and boss lists use the same slash split. The constructor
                        // sizes each group by semiBoss or boss.
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                semiBoss = new int[token.Length];
                                for (int tokenIter = 0; tokenIter < semiBoss.Length; ++tokenIter)
                                {
                                    semiBoss[tokenIter] = int.Parse(token[tokenIter]);
                                }
                            }
                        }
                        break;

                    case "semiBossLv":
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                semiBossLv = new int[token.Length];
                                for (int tokenIter = 0; tokenIter < semiBossLv.Length; ++tokenIter)
                                {
                                    semiBossLv[tokenIter] = int.Parse(token[tokenIter]);
                                }
                            }
                        }
                        break;

                    case "semiBossHp":
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                semiBossHp = new int[token.Length];
                                for (int tokenIter = 0; tokenIter < semiBossHp.Length; ++tokenIter)
                                {
                                    semiBossHp[tokenIter] = int.Parse(token[tokenIter]);
                                }
                            }
                        }
                        break;

                    case "semiBossAppearTime":
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                semiBossAppearTime = new int[token.Length];
                                for (int tokenIter = 0; tokenIter < semiBossAppearTime.Length; ++tokenIter)
                                {
                                    semiBossAppearTime[tokenIter] = int.Parse(token[tokenIter]);
                                }
                            }
                        }
                        break;

                    case "boss":
                        // Sets the length for the boss group, so bossLv, bossHp and bossAppearTime
                        // need at least as many tokens.
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                boss = new int[token.Length];
                                for (int tokenIter = 0; tokenIter < boss.Length; ++tokenIter)
                                {
                                    boss[tokenIter] = int.Parse(token[tokenIter]);
                                }
                            }
                        }
                        break;

                    case "bossLv":
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                bossLv = new int[token.Length];
                                for (int tokenIter = 0; tokenIter < bossLv.Length; ++tokenIter)
                                {
                                    bossLv[tokenIter] = int.Parse(token[tokenIter]);
                                }
                            }
                        }
                        break;

                    case "bossHp":
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                bossHp = new int[token.Length];
                                for (int tokenIter = 0; tokenIter < bossHp.Length; ++tokenIter)
                                {
                                    bossHp[tokenIter] = int.Parse(token[tokenIter]);
                                }
                            }
                        }
                        break;

                    case "bossAppearTime":
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] token = data.GetString(key).Split('/');
                            if (token != null)
                            {
                                bossAppearTime = new int[token.Length];
                                for (int tokenIter = 0; tokenIter < bossAppearTime.Length; ++tokenIter)
                                {
                                    bossAppearTime[tokenIter] = int.Parse(token[tokenIter]);
                                }
                            }
                        }
                        break;

                    case "clearLimitSecond":
                        clearLimitSecond = data.GetInt(key);
                        break;
                }
            }

            // Arguments are passed by position, so their order must match the StageData
            // constructor exactly. Many neighbours share the int and int[] types, so a swap would
            // still compile.
            StageData addStageData = new StageData(stageId, mapType, nearMapType, farMapType,
                                                   stageName, stageDesc, bgm,
                                                   vConditionType, vConditionValue,
                                                   stageStartPos, stageEndPos, towerCount,
                                                   rewardMoney, rewardExp,
                                                   rewardUnits, appearNpcUnit, appearNpcUnitRatio, appearNpcUnitLv, appearNpcUnitHp, appearNpcUnitTime,
                                                   commandCenterHp,
                                                   appearUnits, appearUnitLvs, appearUnitRatios,
                                                   appearUnitCounts, appearUnitTimes,
                                                   semiBoss, semiBossLv, semiBossHp, semiBossAppearTime,
                                                   boss, bossLv, bossHp, bossAppearTime,
                                                   clearLimitSecond);

            // 무한 스테이지는 5000 이상이다.
            if (stageId < 5000)
            {
                // On a repeated id below 5000, the first row is kept and later ones are dropped
                // without error. A row with no id arrives here as -1.
                if (s_stageDataList.ContainsKey(stageId) == false)
                {
                    s_stageDataList.Add(stageId, addStageData);
                }
            }
            else
            {
                // Appended in table order; LoadTable sorts this list by id afterwards.
                s_infinityStageDatas.Add(addStageData);
            }
        }
    }
}
