/*
 * Builds and caches action definitions from JSON rows. EKActionTable.LoadTable clears the static
 * s_actionDatas map and passes five table files through LoadFile, which hands their rows to
 * InsertData. Each keyed row becomes an EKActionData whose Init parses the action type, attack and
 * param values into one shared attribute map, status flags, summon unit ids and a summon effect. A
 * later row with an existing key re-runs Init on the cached object instead of replacing it, so
 * references handed out earlier see the new values. GetData yields null for unknown keys.
 */
using UnityEngine;
using System.Collections.Generic;
using CytaVan;
using SkillSystem;

public class EKActionData : Entity
{
    /// <summary>
    /// Null until a row carries a summon-unit column; GetSummonId treats null as no summons.
    /// </summary>
    public List<int>        summonUnits;
    /// <summary>
    /// Attack-type and param-type values share this map under their enum names as written, while
    /// the JSON columns are read in lower case.
    /// </summary>
    public Dictionary<string, CSecureVar<int>> attribute = new Dictionary<string, CSecureVar<int>>();
    public string           key { get; private set; }
    public EKActionType     actionType { get; private set; }

    public EKUnitStatusType statusType { get; private set; }
    public EffectType       summonEffect { get; private set; }

    public EKActionData(JSONObject data = null) : base(null)
    {
        Init(data);
    }

    /// <summary>
    /// Takes the first power ids in listed order, capped by the list length. With summonUnits [5,
    /// 7, 9], power 2 gives [5, 7], power 5 gives all three, and zero or negative power gives an
    /// empty list.
    /// </summary>
    public List<int> GetSummonId(int power)
    {
        List<int> summons = new List<int>();
        if (summonUnits != null)
        {
            for (int i = 0; i < power; i++)
            {
                if (i >= summonUnits.Count)
                    break;

                summons.Add(summonUnits[i]);
            }
        }

        return summons;
    }

    /// <summary>
    /// Missing names and null entries read as zero, so callers can test any enum name with &gt; 0.
    /// </summary>
    public int GetAttribute(string typeName)
    {
        if (!attribute.ContainsKey(typeName) || attribute[typeName] == null)
        {
            return 0;
        }

        return attribute[typeName].Get();
    }

    public override void Init(JSONObject data)
    {
        if(data != null)
        {
            key = data.GetString("key");

            string parseActionType = data.GetString("actionType");
            // Blank or single-space values fall back to Attack instead of being parsed.
            if (parseActionType != string.Empty && parseActionType != " ")
            {
                actionType = Util.Parse<EKActionType>(parseActionType);
            }
            else
            {
                actionType = EKActionType.Attack;
            }
            
            // Every attack type gets an entry, written as zero when its column is absent; on
            // reload, existing entries are updated in place.
            foreach (EKAttatkType type in System.Enum.GetValues(typeof(EKAttatkType)))
            {
                int attribVavlue = 0;
                if (data.Get(type.ToString().ToLower()) != null)
                {
                    attribVavlue = data.GetInt(type.ToString().ToLower());
                }
                
                if (attribute.ContainsKey(type.ToString()))
                {
                    attribute[type.ToString()].Set(attribVavlue);
                }
                else
                {
                    attribute.Add(type.ToString(), new CSecureVar<int>(attribVavlue));
                }
            }

            // Reset before the loop so a reload drops flags the new row no longer sets; each
            // status column above zero ORs its flag in.
            statusType = EKUnitStatusType.None;
            foreach (EKUnitStatusType type in System.Enum.GetValues(typeof(EKUnitStatusType)))
            {
                int value = 0;
                if (data.Get(type.ToString().ToLower()) != null)
                {
                    value = data.GetInt(type.ToString().ToLower());
                }

                if (value > 0)
                {
                    statusType |= type;
                }
            }
            
            // Writes into the same map as the attack loop, so an enum name present in both would
            // take this loop's value.
            foreach (EKParamType type in System.Enum.GetValues(typeof(EKParamType)))
            {
                int value = 0;
                if (data.Get(type.ToString().ToLower()) != null)
                {
                    value = data.GetInt(type.ToString().ToLower());
                }

                if (attribute.ContainsKey(type.ToString()))
                {
                    attribute[type.ToString()].Set(value);
                }
                else
                {
                    attribute.Add(type.ToString(), new CSecureVar<int>(value));
                }
            }

            // Ids are slash separated and non-numeric pieces are skipped, so "3/x/8" gives [3, 8].
            // The list is cleared first so that a reload replaces it; without the column, the
            // previous list stays.
            if (data.Get(EKSummonType.SummonUnit.ToString().ToLower()) != null)
            {
                if (summonUnits == null)
                {
                    summonUnits = new List<int>();
                }

                summonUnits.Clear();
                string parseSummon = data.GetString(EKSummonType.SummonUnit.ToString().ToLower());
                string[] summonSplit = parseSummon.Split('/');
                for (int i = 0; i < summonSplit.Length; i++)
                {
                    int value = 0;
                    if (int.TryParse(summonSplit[i], out value))
                    {
                        summonUnits.Add(value);
                    }
                }
            }

            if(data.Get(EKSummonType.SummonEffect.ToString().ToLower()) != null)
            {
                string parseSummonEffect = data.GetString(EKSummonType.SummonEffect.ToString().ToLower());
                if (parseSummonEffect != string.Empty && parseSummonEffect != " ")
                {
                    summonEffect = Util.Parse<EffectType>(parseSummonEffect);
                }
                else
                {
                    summonEffect = EffectType.None;
                }
            }
            else
            {
                summonEffect = EffectType.None;
            }
        }
    }

    public override void Update(JSONObject data)
    {
        Init(data);
    }
}

public class EKActionTable : Lorneren.DataTable
{
    static Dictionary<string, EKActionData> s_actionDatas = new Dictionary<string, EKActionData>();
    public static Dictionary<string, EKActionData> actionDatas
    {
        get
        {
            return s_actionDatas;
        }
    }

    public static EKActionData GetData(string key)
    {
        if(!s_actionDatas.ContainsKey(key))
        {
            return null;
        }

        return s_actionDatas[key];
    }

    /// <summary>
    /// Cleared first, then files load in this order; a key repeated in a later file updates the
    /// object built from the earlier one.
    /// </summary>
    public static void LoadTable()
    {
        s_actionDatas.Clear();

        EKActionTable table = new EKActionTable();

        table.LoadFile("attackAction", true);
        table.LoadFile("buffAction", true);
        table.LoadFile("debuffAction", true);
        table.LoadFile("paramAction", true);
        table.LoadFile("spellAction", true);
    }

    public override void InsertData(List<JSONObject> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            // Rows without a non-empty key are skipped.
            if(datas[i].Get("key") != null && datas[i].GetString("key") != string.Empty)
            {
                EKActionData data = new EKActionData(datas[i]);
                if(!s_actionDatas.ContainsKey(data.key))
                {
                    s_actionDatas.Add(data.key, data);
                }
                else
                {
                    // The freshly built object is dropped and the cached one is re-initialised, so
                    // existing references stay valid.
                    s_actionDatas[data.key].Update(datas[i]);
                }
            }
        }
    }
}
