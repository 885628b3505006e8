/*
 * Holds skill definitions loaded from the "skills" table, where one skill spans several JSON rows.
 * EKSkillTable.InsertData carries the last non-empty key forward to keyless rows. The first row
 * for a key creates an EKSkillData whose Init reads skill-wide fields such as trigger, check,
 * cooldown, action effect and sound. Every row, the first included, appends one Attribute, which
 * reads localized descriptions, base values with per-level growth, apply type, targeting, hit
 * effect and sound, and resolves its actionKey through EKActionTable on each access. Skill-level
 * actionType, hitEffect, hitSound and targetInfo come from the first attribute, while
 * GetParamValue and GetDescript combine all of them.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using CytaVan;
public class EKSkillData : Entity
{
    /// <summary>
    /// One effect line of a skill, built from a single JSON row or from explicit values.
    /// </summary>
    public class Attribute : Entity
    {
        public string[] m_desc;

        public Attribute(JSONObject data = null) : base(null)
        {
            // Allocated before Init so that Init can fill one slot per language.
            m_desc = new string[(int)LangPack.LangType.MAX];

            Init(data);
        }

        /// <summary>
        /// Builds an attribute in code without JSON; descriptions stay null, and the targeting
        /// values are written into the default targetInfo through SetInfo.
        /// </summary>
        public Attribute(string actionKey, int successRate, int power, int applyPower, EKApplyType applyType, EKTargetGroup targetGroup = EKTargetGroup.Enemy, EKTargetType targetType = EKTargetType.Foward, float range = 1, float area = 1, EffectType hitEffect = EffectType.None, SoundManager.characterSoundName hitSound = SoundManager.characterSoundName.none) : base(null)
        {
            m_desc = new string[(int)LangPack.LangType.MAX];
            this.actionKey = actionKey;
            this.successRate = successRate;
            this.power = power;
            this.applyPower = applyPower;
            this.applyType = applyType;
            this.hitEffect = hitEffect;
            this.hitSound = hitSound;
            this.targetInfo.SetInfo(targetGroup, targetType, range, area);
        }

        public string descript
        {
            get
            {
                // Reads the slot for the current LangPack.langType; a language with no description
                // column holds an empty string after Init.
                return m_desc[(int)LangPack.langType];
            }
        }

        public string actionKey { get; private set; }
        /// <summary>
        /// Looked up in EKActionTable on every access, so it reflects the latest load and is null
        /// when the key is unknown or the table is not loaded.
        /// </summary>
        public EKActionData actionData
        {
            get
            {
                return EKActionTable.GetData(actionKey);
            }
        }

        /// <summary>
        /// True when any of the requested flags is set on the action; false when the action is
        /// missing.
        /// </summary>
        public bool CheckStatusType(EKUnitStatusType statusType)
        {
            if (actionData != null && (actionData.statusType & statusType) != 0)
            {
                return true;
            }
            return false;
        }

        CSecureVar<int> se_successRate = new CSecureVar<int>();
        public int successRate
        {
            get
            {
                return se_successRate.Get();
            }
            private set
            {
                se_successRate.Set(value);
            }
        }

        CSecureVar<float> se_increaseSuccessRate = new CSecureVar<float>();
        public float increaseSuccessRate
        {
            get
            {
                return se_increaseSuccessRate.Get();
            }
            private set
            {
                se_increaseSuccessRate.Set(value);
            }
        }

        CSecureVar<int> se_Power = new CSecureVar<int>();
        public int power
        {
            get
            {
                return se_Power.Get();
            }
            private set
            {
                se_Power.Set(value);
            }
        }

        public CSecureVar<float> se_increasePowerForLevel = new CSecureVar<float>();
        public float increasePowerForLevel
        {
            get
            {
                return se_increasePowerForLevel.Get();
            }
            private set
            {
                se_increasePowerForLevel.Set(value);
            }
        }

        /// <summary>
        /// Level 1 yields the base rate, and each further level adds increaseSuccessRate, floored
        /// after multiplying. Base 50 with increase 2.5 at level 3 gives 50 + floor(5.0) = 55, and
        /// level 0 gives 50 + floor(-2.5) = 47.
        /// </summary>
        public int GetSuccessRate(int level)
        {
            return this.successRate + Mathf.FloorToInt(increaseSuccessRate * (float)(level - 1));
        }

        /// <summary>
        /// Unlike GetSuccessRate, reinforcement 0 is the base: power 10, increase 1.5 and
        /// reinforcement 3 give 10 + floor(4.5) = 14.
        /// </summary>
        public int GetPower(int reinforcement)
        {
            return this.power + Mathf.FloorToInt(increasePowerForLevel * (float)reinforcement);
        }

        /// <summary>
        /// The level is passed to GetPower as a reinforcement, and the resulting power is how many
        /// summon ids are taken from the front of the action's list. Requires a loaded action,
        /// because actionData is not null-checked here.
        /// </summary>
        public List<int> GetSummonId(int level)
        {
            return actionData.GetSummonId(GetPower(level));
        }

        public EKActionType actionType
        {
            get
            {
                if (actionData != null)
                {
                    return actionData.actionType;
                }
                return EKActionType.None;
            }
        }

        public EKApplyType applyType { get; private set; }
        /// <summary>
        /// Default targeting; Init and the code constructor change it in place through SetInfo
        /// instead of replacing the object.
        /// </summary>
        EKTargetInfo m_targetInfo = new EKTargetInfo(EKTargetGroup.Enemy, EKTargetType.Foward, 0, 0);
        public EKTargetInfo targetInfo
        {
            get
            {
                return m_targetInfo;
            }
            set
            {
                m_targetInfo = value;
            }
        }
        

        public CSecureVar<int> se_applyPower = new CSecureVar<int>();
        public int applyPower
        {
            get
            {
                return se_applyPower.Get();
            }
            private set
            {
                se_applyPower.Set(value);
            }
        }
        

        public CSecureVar<float> se_increasePowerForApplyPower = new CSecureVar<float>();
        public float increasePowerForApplyPower
        {
            get
            {
                return se_increasePowerForApplyPower.Get();
            }
            private set
            {
                se_increasePowerForApplyPower.Set(value);
            }
        }

        /// <summary>
        /// Same formula as GetPower with its own base and growth: applyPower 4, growth 0.5 and
        /// reinforcement 5 give 4 + floor(2.5) = 6.
        /// </summary>
        public int GetApplyPower(int reinforcement)
        {
            return this.applyPower + Mathf.FloorToInt(increasePowerForApplyPower * (float)reinforcement);
        }

        public EffectType hitEffect { get; private set; }
        public SoundManager.characterSoundName hitSound { get; private set; }

        /// <summary>
        /// Every param type gets a key. A type that the action marks with a positive attribute
        /// receives the full power for this reinforcement and the others get 0, so several flagged
        /// types each receive the same power.
        /// </summary>
        public Dictionary<EKParamType, int> GetParamValue(int reinforcement)
        {
            Dictionary<EKParamType, int> returnValue = new Dictionary<EKParamType, int>();

            int power = GetPower(reinforcement);

            foreach (EKParamType type in System.Enum.GetValues(typeof(EKParamType)))
            {
                if(actionData.GetAttribute(type.ToString()) > 0)
                {
                    returnValue.Add(type, power);
                }
                else
                {
                    returnValue.Add(type, 0);
                }
            }

            return returnValue;
        }

        public override void Init(JSONObject data)
        {
            if (data != null)
            {
                // Tries the all-lowercase column first, then the capitalised one, for JPN
                // "decriptjpn" and then "decriptJpn"; when neither exists, the slot becomes an
                // empty string.
                for (LangPack.LangType i = LangPack.LangType.JPN; i < LangPack.LangType.MAX; ++i)
                {
                    if (data.Get(string.Format("decript{0}", i.ToString().ToLower())) != null)
                    {
                        m_desc[(int)i] = data.GetString(string.Format("decript{0}", i.ToString().ToLower()));
                    }
                    else if (data.Get(string.Format("decript{0}{1}", i.ToString().Substring(0, 1).ToUpper(), i.ToString().Substring(1).ToLower())) != null)
                    {
                        m_desc[(int)i] = data.GetString(string.Format("decript{0}{1}", i.ToString().Substring(0, 1).ToUpper(), i.ToString().Substring(1).ToLower()));
                    }
                    else
                    {
                        m_desc[(int)i] = string.Empty;
                    }
                }

                this.actionKey = data.GetString("action");
                this.successRate = data.GetInt("successRate");
                this.increaseSuccessRate = data.GetFloat("increaseSuccessRate");
                this.power = data.GetInt("power");
                this.increasePowerForLevel = data.GetFloat("increasePowerForLevel");
                this.applyPower = data.GetInt("applyPower");
                this.increasePowerForApplyPower = data.GetFloat("increasePowerForApplyPower");

                // Absent, empty or single-space values become "None" before parsing. Present
                // values are lower-cased first, so matching them to enum names depends on how
                // Util.Parse treats case.
                string parseValue = data.GetString("applyType", "None").ToLower();
                if ("" == parseValue || null == parseValue || " " == parseValue)
                {
                    parseValue = "None";
                }

                this.applyType = Util.Parse<EKApplyType>(parseValue);

                parseValue = data.GetString("targetGroup", "None").ToLower();
                if ("" == parseValue || null == parseValue || " " == parseValue)
                {
                    parseValue = "None";
                }

                EKTargetGroup targetGroup = Util.Parse<EKTargetGroup>(parseValue);

                parseValue = data.GetString("targetType", "None").ToLower();
                if ("" == parseValue || null == parseValue || " " == parseValue)
                {
                    parseValue = "None";
                }

                EKTargetType targetType = Util.Parse<EKTargetType>(parseValue);
                float range = data.GetFloat("range");
                float area = data.GetFloat("area");
                // Range and area are read as floats and written into the existing targetInfo
                // object.
                this.targetInfo.SetInfo(targetGroup, targetType, range, area);

                // Hit effect and sound fall back to None when the column is absent, empty or a
                // single space; only other text is parsed.
                if (data.Get("hitEffect") != null)
                {
                    string parseHitEffect = data.GetString("hitEffect");
                    if (parseHitEffect != string.Empty && parseHitEffect != " ")
                    {
                        hitEffect = Util.Parse<EffectType>(parseHitEffect);
                    }
                    else
                    {
                        hitEffect = EffectType.None;
                    }
                }
                else
                {
                    hitEffect = EffectType.None;
                }

                if (data.Get("hitSound") != null)
                {
                    string parseHitSound = data.GetString("hitSound");
                    if (parseHitSound != string.Empty && parseHitSound != " ")
                    {
                        hitSound = Util.Parse<SoundManager.characterSoundName>(parseHitSound);
                    }
                    else
                    {
                        hitSound = SoundManager.characterSoundName.none;
                    }
                }
                else
                {
                    hitSound = SoundManager.characterSoundName.none;
                }
            }
        }

        public override void Update(JSONObject data)
        {
            Init(data);
        }
    }

    /// <summary>
    /// One entry per JSON row of this skill, in row order; index 0 backs actionType, hitEffect,
    /// hitSound and targetInfo.
    /// </summary>
    List<Attribute> mAttributes = new List<Attribute>();

    public EKSkillData(JSONObject data = null) : base(null)
    {
        mAttributes.Clear();
        Init(data);
    }

    CSecureVar<int> se_checkValue = new CSecureVar<int>();
    CSecureVar<int> se_coolTime = new CSecureVar<int>();

    public string key { get; private set; }

    /// <summary>
    /// Each attribute's description is a format string filled with {0} success rate, {1} power and
    /// {2} apply power, and the results are joined by newlines. The same number also goes to
    /// GetSuccessRate, which treats it as a level where 1 is the base.
    /// </summary>
    public string GetDescript(int reinforcement)
    {
        StringBuilder sb = new StringBuilder();
        
        for (int i = 0; i < attributes.Count; i++)
        {
            if (i != 0)
            {
                sb.Append("\n");
            }

            sb.Append(string.Format(attributes[i].descript, attributes[i].GetSuccessRate(reinforcement), attributes[i].GetPower(reinforcement), attributes[i].GetApplyPower(reinforcement)));
        }

        return sb.ToString();
    }

    public EKActionType actionType
    {
        get
        {
            if(attributes.Count > 0)
            {
                return attributes[0].actionType;
            }

            return EKActionType.None;
        }
    }

    public EKTriggerType triggerType { get; private set; }
    public EKCheckType checkType { get; private set; }
    public int checkValue
    {
        get
        {
            return se_checkValue.Get();
        }
        private set
        {
            se_checkValue.Set(value);
        }
    }

    public int coolTime
    {
        get
        {
            return se_coolTime.Get();
        }
        private set
        {
            se_coolTime.Set(value);
        }
    }

    public List<Attribute> attributes
    {
        get
        {
            return mAttributes;
        }
    }

    public EffectType actionEffect { get; private set; }
    public SoundManager.characterSoundName actionSound { get; private set; }

    public EffectType hitEffect
    {
        get
        {
            if (attributes.Count > 0)
            {
                return attributes[0].hitEffect;
            }

            return EffectType.None;
        }
    }

    public SoundManager.characterSoundName hitSound
    {
        get
        {
            if (attributes.Count > 0)
            {
                return attributes[0].hitSound;
            }

            return SoundManager.characterSoundName.none;
        }
    }
    /// <summary>
    /// Starts every param type at 0 and adds each attribute's contribution. Two attributes of power
    /// 10 and 14 whose actions both flag the same param give 24 for it.
    /// </summary>
    public Dictionary<EKParamType, int> GetParamValue(int level)
    {
        Dictionary<EKParamType, int> returnValue = new Dictionary<EKParamType, int>();

        foreach (EKParamType type in System.Enum.GetValues(typeof(EKParamType)))
        {
            returnValue.Add(type, 0);
        }

        for (int i = 0; i < attributes.Count; i++)
        {
            Dictionary<EKParamType, int> singleAttribute = attributes[i].GetParamValue(level);

            foreach (EKParamType type in System.Enum.GetValues(typeof(EKParamType)))
            {
                returnValue[type] += singleAttribute[type];
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Null when the skill has no attributes, so callers must check it.
    /// </summary>
    public EKTargetInfo targetInfo
    {
        get
        {
            if (attributes.Count > 0)
            {
                return attributes[0].targetInfo;
            }
            return null;
        }
    }

    /// <summary>
    /// Only the first call, while no attribute exists, reads the key and skill-wide fields. Later
    /// rows for the same key arrive through Update and only add another Attribute, so the header
    /// values come from the first row.
    /// </summary>
    public override void Init(JSONObject data)
    {
        if(data != null)
        {
            if (mAttributes.Count < 1)
                key = data.GetString("key");

            if (mAttributes.Count < 1)
            {
                string parseTriggerType = data.GetString("triggerType", "None").ToLower();
                if ("" == parseTriggerType || null == parseTriggerType || " " == parseTriggerType)
                {
                    parseTriggerType = "None";
                }

                triggerType = Util.Parse<EKTriggerType>(parseTriggerType);

                string parseCheckType = data.GetString("checkType", "None").ToLower();
                if ("" == parseCheckType || null == parseCheckType || " " == parseCheckType)
                {
                    parseCheckType = "None";
                }

                checkType = Util.Parse<EKCheckType>(parseCheckType);

                checkValue = data.GetInt("checkValue");

                coolTime = data.GetInt("coolTime");

                if (data.Get("actionEffect") != null)
                {
                    string parseActionEffect = data.GetString("actionEffect");
                    if (parseActionEffect != string.Empty && parseActionEffect != " ")
                    {
                        actionEffect = Util.Parse<EffectType>(parseActionEffect);
                    }
                    else
                    {
                        actionEffect = EffectType.None;
                    }
                }
                else
                {
                    actionEffect = EffectType.None;
                }

                if (data.Get("actionSound") != null)
                {
                    string parseActionSound = data.GetString("actionSound");
                    if (parseActionSound != string.Empty && parseActionSound != " ")
                    {
                        actionSound = Util.Parse<SoundManager.characterSoundName>(parseActionSound);
                    }
                    else
                    {
                        actionSound = SoundManager.characterSoundName.none;
                    }
                }
                else
                {
                    actionSound = SoundManager.characterSoundName.none;
                }
            }

            // Appended on every call, so running Update again with the same row adds a second
            // attribute instead of replacing one.
            mAttributes.Add(new Attribute(data));
        }
    }

    public override void Update(JSONObject data)
    {
        Init(data);
    }
}

public class EKSkillTable : Lorneren.DataTable
{
    /// <summary>
    /// Static cache shared by all callers; LoadTable clears it before reloading.
    /// </summary>
    static Dictionary<string, EKSkillData> s_skillDatas = new Dictionary<string, EKSkillData>();
    public static Dictionary<string, EKSkillData> skillDatas
    {
        get
        {
            return s_skillDatas;
        }
    }

    public static EKSkillData GetSkillData(string id)
    {
        if (!s_skillDatas.ContainsKey(id))
        {
            return null;
        }
        return skillDatas[id];
    }

    public static void LoadTable()
    {
        s_skillDatas.Clear();

        EKSkillTable table = new EKSkillTable();

        table.LoadFile("skills", true);
    }

    /// <summary>
    /// key persists across iterations. A row without a key joins the skill of the nearest earlier
    /// keyed row, and rows before the first keyed row are skipped. For example, rows [key A, blank,
    /// key B] give A two attributes and B one.
    /// </summary>
    public override void InsertData(List<JSONObject> datas)
    {
        string key = string.Empty;
        for (int i = 0; i < datas.Count; i++)
        {
            if(datas[i].Get("key") != null && datas[i].GetString("key") != string.Empty)
            {
                key = datas[i].GetString("key");
            }

            if (key != string.Empty)
            {
                // Built for every row. When the key already exists, this object is discarded and
                // the cached skill's Update appends the row as a new attribute.
                EKSkillData data = new EKSkillData(datas[i]);
                if (!s_skillDatas.ContainsKey(key))
                {
                    s_skillDatas.Add(key, data);
                }
                else
                {
                    s_skillDatas[key].Update(datas[i]);
                }
            }
        }
    }
}
