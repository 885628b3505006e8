/*
 * Defines hero records and their cache. HeroTable.LoadTable clears the static map and loads the
 * "heros" file. InsertData builds a HeroData for each row whose id is present and not -1, files it
 * under the unitID set during Init, and re-runs Init on an existing hero for repeated ids.
 * HeroData extends UnitData's parsing with localized sub-descriptions, a rune slot id and a
 * special-skill rune id. It resolves those ids through EKRuneSlotTable and EKRuneTable on each
 * call and builds icon asset paths from model and skin.
 */
using System.Collections.Generic;
using CytaVan;
using UnityEngine;

public class HeroData : UnitData
{
    CSecureVar<int> se_runeSlotId = new CSecureVar<int>();
    public int runeSlotId
    {
        get
        {
            return se_runeSlotId.Get();
        }
        private set
        {
            se_runeSlotId.Set(value);
        }
    }

    public EKRuneSlotData GetRuneSlot()
    {
        return EKRuneSlotTable.GetData(runeSlotId);
    }

    /// <summary>
    /// Returns None when the slot table has no entry for runeSlotId or the index is past the slot
    /// list; the index must not be negative.
    /// </summary>
    public EKRuneType GetRuneSlotType(int index)
    {
        if(EKRuneSlotTable.GetData(runeSlotId) == null)
        {
            return EKRuneType.None;
        }

        if (index >= EKRuneSlotTable.GetData(runeSlotId).slotTypes.Count)
            return EKRuneType.None;

        return EKRuneSlotTable.GetData(runeSlotId).slotTypes[index];
    }

    public int runeId { get; private set; }
    public EKRuneData GetSpecialSkillRuneData()
    {
        return EKRuneTable.GetData(runeId);
    }

    public string[] m_subDesc;
    public string subDesc
    {
        get
        {
            return m_subDesc[(int)LangPack.langType];
        }
    }

    public HeroData(JSONObject data = null) : base(null)
    {
        // Language arrays are allocated before Init so that base and derived parsing can fill one
        // slot per language.
        m_name = new string[(int)LangPack.LangType.MAX];
        m_desc = new string[(int)LangPack.LangType.MAX];
        m_subDesc = new string[(int)LangPack.LangType.MAX];

        Init(data);
    }

    public override Texture2D GetAppearIcon()
    {
        // The icon paths differ only by folder and suffix, each built as "<folder>/<model>_<skin>"
        // from the hero's model and skin.
        return ResourcesManager.LoadAsset<Texture2D>(
            AssetManager.AssetBundleType.Texture_Character
            , string.Format("Character/hero/cha/{0}_{1}", model, skin));
    }

    public override Texture2D GetIcon()
    {
        return ResourcesManager.LoadAsset<Texture2D>(
            AssetManager.AssetBundleType.Texture_Character
            , string.Format("Character/hero/hero/{0}_{1}", model, skin));
    }

    public override Texture2D GetGrayIcon()
    {
        return ResourcesManager.LoadAsset<Texture2D>(
            AssetManager.AssetBundleType.Texture_Character
            , string.Format("Character/hero/hero_gray/{0}_{1}", model, skin));
    }


    public override Texture2D GetLargeIcon()
    {
        return ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.Texture_Character, GetLargeIconPath());
    }

    public override string GetLargeIconPath()
    {
        return string.Format("Character/hero/cha_large/{0}_{1}_large", model, skin);
    }

    public override void Init(JSONObject data)
    {
        base.Init(data);

        if (data != null)
        {
            // The unsuffixed column fills slot 0 first, and a language-specific column read below
            // can overwrite it.
            if (data.Get(string.Format("subDescription")) != null)
            {
                this.m_subDesc[0] = data.GetString(string.Format("subDescription"));
            }

            // Builds the capitalised language name, so JPN becomes "Jpn" for the column
            // "subDescriptionJpn". Languages without a column keep their earlier value, which is
            // null on a first load.
            for (LangPack.LangType i = LangPack.LangType.JPN; i < LangPack.LangType.MAX; ++i)
            {
                string langType = i.ToString();
                string parseLangType = string.Empty;
                int count = 0;
                foreach (char c in langType)
                {
                    if (count.Equals(0))
                    {
                        parseLangType += c.ToString().ToUpper();
                    }
                    else
                    {
                        parseLangType += c.ToString().ToLower();
                    }
                    count++;
                }
                if (data.Get(string.Format("subDescription{0}", parseLangType)) != null)
                {
                    m_subDesc[(int)i] = data.GetString(string.Format("subDescription{0}", parseLangType));
                }
            }

            this.runeSlotId = data.GetInt("runeSlot");
            // The rune id comes from the "specialSkill" column and is looked up by
            // GetSpecialSkillRuneData.
            this.runeId = data.GetInt("specialSkill");
        }
    }

    public override void Update(JSONObject data)
    {
        Init(data);
    }
}

public class HeroTable : Lorneren.DataTable
{
    static Dictionary<int, HeroData> s_heroDatas = new Dictionary<int, HeroData>();
    public static Dictionary<int, HeroData> HeroDatas
    {
        get
        {
            return s_heroDatas;
        }
    }

    public static HeroData GetData(int heroID)
    {
        if (!s_heroDatas.ContainsKey(heroID))
        {
            return null;
        }

        return HeroDatas[heroID];
    }

    public static void LoadTable()
    {
        s_heroDatas.Clear();

        HeroTable table = new HeroTable();
        table.LoadFile("heros", true);
    }

    public override void InsertData(List<JSONObject> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            // Rows with no id or an id of -1 are skipped; the others are keyed by unitID. A
            // repeated id re-initialises the cached hero in place, so existing references see the
            // update.
            if (datas[i].Get("id") != null && datas[i].GetInt("id") != -1)
            {
                HeroData data = new HeroData(datas[i]);
                if (!s_heroDatas.ContainsKey(data.unitID))
                {
                    s_heroDatas.Add(data.unitID, data);
                }
                else
                {
                    s_heroDatas[data.unitID].Update(datas[i]);
                }
            }
        }
    }
}
