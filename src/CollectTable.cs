/*
 * Loads collection entries from the "collects" table into a static list. CollectTable.InsertData
 * reads each JSON row's listed keys into local variables with defaults, then builds one
 * CollectData per row and appends it. CollectData only stores what it is given, with private
 * setters, and picks its description by the current language.
 */
using Lorneren;
using System.Collections.Generic;

public class CollectData
{
    public string[] m_desc;
    /// <summary>
    /// Stores the arrays as given; desc_default and unitList are kept by reference, not copied.
    /// </summary>
    public CollectData(int groupId, string[] desc_default, int reward, int rewartType, int[] unitList)
    {
        this.groupId = groupId;
        m_desc = desc_default;
        this.unitList = unitList;
        this.reward = reward;
        this.rewartType = rewartType;
    }

    public int groupId
    {
        get;
        private set;
    }
    /// <summary>
    /// Reads the description for the current LangPack.langType; a language absent from the row
    /// gives null.
    /// </summary>
    public string descript
    {
        get { return m_desc[(int)LangPack.langType]; }
    }
    public int[] unitList
    {
        get;
        private set;
    }
    public int reward
    {
        get;
        private set;
    }
    public int rewartType
    {
        get;
        private set;
    }
}

public class CollectTable : DataTable
{
    const string tableName = "collects";
    private string[] keyNames = {
                                    "class",
		                            "id",
		                            "color",
		                            "description",
		                            "descriptionEng",
		                            "units",
		                            "rewardType",
		                            "rewardValue"
                                    };

    /// <summary>
    /// Shared by all CollectTable instances, in row order.
    /// </summary>
    private static List<CollectData> s_itemDataList = new List<CollectData>();
    public static List<CollectData> itemDataList
    {
        get { return s_itemDataList; }
    }

    /// <summary>
    /// InsertData clears the list as well, so either entry point starts from an empty list.
    /// </summary>
    public static void LoadTable()
    {
        s_itemDataList.Clear();
        CollectTable table = new CollectTable();
        table.LoadFile(tableName, true);
    }

    /// <summary>
    /// Every row yields exactly one entry. A row missing all keys still produces groupId -1, no
    /// units, reward 10 and rewartType 1.
    /// </summary>
    public override void InsertData(List<JSONObject> datas)
    {
        s_itemDataList.Clear();
        foreach (JSONObject data in datas)
        {
            int groupId = -1;
            string[] desc = new string[(int)LangPack.LangType.MAX];
            int[] unitList = new int[0];
            int reward = 10;
            int rewartType = 1;
            // Keys absent from the row keep the defaults above. class and color have no case and
            // are not read.
            foreach (string key in keyNames)
            {
                if (data.Get(key) == null)
                    continue;

                switch (key)
                {
                    case "id":
                        groupId = data.GetInt(key);
                        break;
                    case "description":
                        LangPack.LangType lang = LangPack.LangType.JPN;
                        desc[(int)lang] = data.GetString(key);
                        desc[(int)lang] = desc[(int)lang].Replace("[.]", ",");
                        break;
                    case "descriptionEng":
                        // "descriptionEng".Substring(11, 3) is "Eng", which becomes "ENG" and is
                        // parsed as the LangType slot to fill.
                        lang = Util.Parse<LangPack.LangType>(key.Substring(11, 3).ToUpper());
                        desc[(int)lang] = data.GetString(key);
                        desc[(int)lang] = desc[(int)lang].Replace("[.]", ",");
                        break;
                    // Slash-separated integers, so "101/102/103" gives {101, 102, 103}. An empty
                    // string keeps the empty default array.
                    case "units":
                        if (data.GetString(key) != string.Empty)
                        {
                            string[] values = data.GetString(key).Split('/');
                            if (values != null)
                            {
                                unitList = new int[values.Length];
                                for (int n = 0; n < unitList.Length; n++)
                                {
                                    unitList[n] = int.Parse(values[n]);
                                }
                            }
                        }
                        break;
                    case "rewardValue":
                        reward = data.GetInt(key);
                        break;
                    case "rewardType":
                        rewartType = data.GetInt(key);
                        break;
                }
            }
            CollectData itemData = new CollectData(groupId, desc, reward, rewartType, unitList);
            s_itemDataList.Add(itemData);
        }
    }
}
