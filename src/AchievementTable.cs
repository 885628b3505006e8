/*
 * Loads achievement definitions from the "achievements" table into a static dictionary keyed by
 * achievement type. AchievementTable.LoadTable clears the dictionary and passes the table name to
 * DataTable.LoadFile. InsertData turns each JSON row into an AchievementData, whose Init reads the
 * listed keys and splits the slash-separated goal and reward fields into arrays. GetData then
 * looks entries up by type and returns null for a type with no entry.
 */
using Lorneren;
using System.Collections.Generic;

public class AchievementData : ListDataBase
{
    /// <summary>
    /// Keys Init looks for, in this order. A key missing from the row is skipped, and a key with no
    /// case in Init's switch (class, id, descriptionCha, descriptionSpa) is passed over without
    /// effect.
    /// </summary>
    private string[] keyNames = {"class",
		                        "id",
		                        "description",
		                        "descriptionEng",
		                        "descriptionCha",
		                        "descriptionSpa",
		                        "goal",
		                        "name",
		                        "rewardVal",
		                        "rewardType",
		                        "type"};

    /// <summary>
    /// Values are matched by name from the row's "type" string through Util.Parse.
    /// </summary>
    public enum AchievementType
    {
        UnitMix,                //유닛 조합
        StageClear,             //스테이지 진행
        StageWin,               //스테이지 승리
        StageLose,              //스테이지 패배
        UserLV,                 //유저 레벨
        GainGold,               //금 수급
        BuyItem,                // 아이템 구매
        TowerCaptuer,           //타워공략
        UnitRecu,               //유닛 소환
        Collect,                //컬렉션
        Star,                   // 별수
		OutOfIndex,
    }

    /// <summary>
    /// Holds one description per language, indexed by (int)LangType. Init allocates it only when
    /// data is non-null.
    /// </summary>
    public string[] m_desc;

    /// <summary>
    /// Goal values parsed from the slash-separated goal field; for example "3/5/10" gives three
    /// entries holding 3, 5 and 10.
    /// </summary>
    protected CytaVan.CSecureVar<int>[] se_targetValues;
    /// <summary>
    /// Returns 255 for any index outside the array. For example, with goals 3/5/10, index 2 gives
    /// 10 and index 3 gives 255.
    /// </summary>
    public int targetValues(int index)
    {
        if (index >= 0 && index < se_targetValues.Length)
            return se_targetValues[index].Get();
        else
            return 255;
    }
    /// <summary>
    /// Parsed from rewardVal by splitting on '/' and using int.Parse, so "100/50" gives {100, 50}.
    /// Stays null when the field is missing or empty.
    /// </summary>
    public int[] rewardValues
    {
        get;
        set;
    }
    /// <summary>
    /// Parsed from rewardType the same way, with each part converted to TakeType by Util.Parse.
    /// </summary>
    public TakeType[] rewardTypes
    {
        get;
        set;
    }

    /// <summary>
    /// A row without a usable type keeps the enum default, UnitMix, the first member.
    /// </summary>
    public AchievementType achievementType
    {
        get;
        set;
    }

    public string name
    {
        get;
        private set;
    }

    /// <summary>
    /// Picks the entry for the current LangPack.langType. A language with no description field in
    /// the row reads as null.
    /// </summary>
    public string descript
    {
        get { return m_desc[(int)LangPack.langType]; }
    }

    public AchievementData(JSONObject data = null)
    {
        Init(data);
    }

    /// <summary>
    /// Walks keyNames rather than the row's own keys, so only listed keys are read. A null data
    /// sets nothing.
    /// </summary>
    public void Init(JSONObject data)
    {
        if (data != null)
        {
            // Sized to LangType.MAX so every language value below it has a slot.
            m_desc = new string[(int)LangPack.LangType.MAX];

            foreach (string key in keyNames)
            {
                if (data.Get(key) == null)
                    continue;

                switch (key)
                {
                    case "type":
                        // An empty type string leaves achievementType unchanged.
                        if (data.GetString(key) != string.Empty)
                        {
                            achievementType = Util.Parse<AchievementType>(data.GetString(key));
                        }
                        break;
                    case "goal":
                        if (data.GetString(key) != string.Empty)
                        {
                            // Each part goes through int.Parse, so a part that isn't a number,
                            // such as the empty middle of "3//5", makes it throw.
                            string[] values = data.GetString(key).Split('/');
                            if (values != null)
                            {
                                se_targetValues = new CytaVan.CSecureVar<int>[values.Length];
                                for (int n = 0; n < se_targetValues.Length; n++)
                                {
                                    se_targetValues[n] = new CytaVan.CSecureVar<int>();
                                    se_targetValues[n].Set(int.Parse(values[n]));
                                }
                            }
                        }
                        break;
                    case "rewardVal":
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] values = data.GetString(key).Split('/');
                            if (values != null)
                            {
                                rewardValues = new int[values.Length];
                                for (int n = 0; n < rewardValues.Length; n++)
                                {
                                    rewardValues[n] = int.Parse(values[n]);
                                }
                            }
                        }
                        break;
                    case "rewardType":
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] values = data.GetString(key).Split('/');
                            if (values != null)
                            {
                                rewardTypes = new TakeType[values.Length];
                                for (int n = 0; n < rewardTypes.Length; n++)
                                {
                                    rewardTypes[n] = Util.Parse<TakeType>(values[n]);
                                }
                            }
                        }
                        break;
                    case "name":
                        name = data.GetString(key);
                        break;
                    case "description":
                        // The plain description key is stored as the JPN entry.
                        LangPack.LangType lang = LangPack.LangType.JPN;
                        m_desc[(int)lang] = data.GetString(key);
                        // Turns "[.]" in the table text into commas, for example "Win 1[.]000
                        // times" becomes "Win 1,000 times".
                        m_desc[(int)lang] = m_desc[(int)lang].Replace("[.]", ",");
                        break;
                    case "descriptionEng":
                        // Derives the language from the key itself: "descriptionEng".Substring(11,
                        // 3) is "Eng", which is upper-cased to "ENG" and parsed as a LangType.
                        lang = Util.Parse<LangPack.LangType>(key.Substring(11, 3).ToUpper());
                        m_desc[(int)lang] = data.GetString(key);
                        m_desc[(int)lang] = m_desc[(int)lang].Replace("[.]", ",");
                        break;
                }
            }
        }
    }

    public void Update(JSONObject data)
    {
    }
}

/// <summary>
/// Table loader whose only state is the static dictionary shared by all instances.
/// </summary>
public class AchievementTable : DataTable
{
    const string tableName = "achievements";
    private static Dictionary<AchievementData.AchievementType, AchievementData> s_itemDataList = new Dictionary<AchievementData.AchievementType, AchievementData>();
    
    public static Dictionary<AchievementData.AchievementType, AchievementData> itemDataList
    {
        get { return s_itemDataList; }
    }

    public static AchievementData GetData(AchievementData.AchievementType type)
    {
        if (s_itemDataList.ContainsKey(type))
        {
            return s_itemDataList[type];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The clear is needed because InsertData skips types already present, so entries from an
    /// earlier load would otherwise block reloaded rows of the same type.
    /// </summary>
    public static void LoadTable()
    {
        s_itemDataList.Clear();
        AchievementTable table = new AchievementTable();
        table.LoadFile(tableName, true);
    }

    /// <summary>
    /// Only the first row for each achievement type is kept. Later rows with the same type,
    /// including rows that fell back to UnitMix, are parsed and then dropped.
    /// </summary>
    public override void InsertData(List<JSONObject> datas)
    {
        for (int i = 0; i < datas.Count; ++i)
        {
            AchievementData temp = new AchievementData(datas[i]);
            if (!s_itemDataList.ContainsKey(temp.achievementType))
            {
                s_itemDataList.Add(temp.achievementType, temp);
            }
        }
    }
}
