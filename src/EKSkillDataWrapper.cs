/*
 * Wraps a loaded skill for use at a given reinforcement and tracks its cooldown state. Each
 * AttributeWrapper pairs one EKSkillData.Attribute with a clamped reinforcement and a free value,
 * and exposes the attribute's scaled success rate, power and apply power. The outer wrapper
 * forwards skill-wide fields and takes per-attribute fields from its first wrapper. Its cooldown
 * cycle runs in three steps: ReadySkill sets the static global timer and marks the skill ready,
 * UseSkill starts this skill's local timer from coolTime and clears the global timer, and
 * UpdateCoolTime counts the local timer down. Because the global timer is static, readying or
 * using any wrapper changes it for all.
 */
using System.Collections.Generic;
using UnityEngine;
using CytaVan;
public class EKSkillDataWrapper : Nullable
{
    public class AttributeWrapper
    {
        public AttributeWrapper(EKSkillData.Attribute attribute, int reinforcement = 0, float value = 0)
        {
            // Reinforcement is held to 0..99, so 120 becomes 99 and -5 becomes 0; SetData applies
            // the same clamp.
            this.reinforcement = Mathf.Clamp(reinforcement, 0, 99);
            this.value = value;
            this.m_attribute = attribute;
        }

        EKSkillData.Attribute m_attribute;
        public EKSkillData.Attribute attribute
        {
            get
            {
                return m_attribute;
            }
        }

        public int reinforcement { get; private set; }
        public int successRate
        {
            get
            {
                // Passes reinforcement where GetSuccessRate expects a level, so reinforcement 1
                // gives the base rate.
                return attribute.GetSuccessRate(reinforcement);
            }
        }

        public float increaseSuccessRate
        {
            get
            {
                return attribute.increaseSuccessRate;
            }
        }

        public int power
        {
            get
            {
                return attribute.GetPower(reinforcement);
            }
        }

        public float increasePowerForLevel
        {
            get
            {
                return attribute.increasePowerForLevel;
            }
        }

        public EKActionType actionType
        {
            get
            {
                return attribute.actionType;
            }
        }

        public EKApplyType applyType
        {
            get
            {
                return attribute.applyType;
            }
        }

        public EKTargetInfo targetInfo
        {
            get
            {
                return attribute.targetInfo;
            }
        }

        public int applyPower
        {
            get
            {
                return attribute.GetApplyPower(reinforcement);
            }
        }

        public float increasePowerForApplyPower
        {
            get
            {
                return attribute.increasePowerForApplyPower;
            }
        }

        public EffectType hitEffect
        {
            get
            {
                return attribute.hitEffect;
            }
        }

        public SoundManager.characterSoundName hitSound
        {
            get
            {
                return attribute.hitSound;
            }
        }

        /// <summary>
        /// A per-wrapper number set by the constructor or SetData; nothing in this class reads it
        /// for its own results.
        /// </summary>
        public CSecureVar<float> se_value = new CSecureVar<float>();
        public float value
        {
            get
            {
                return se_value.Get();
            }
            set
            {
                se_value.Set(value);
            }
        }

        public void SetData(EKSkillData.Attribute atrribute, int reinforcement = 0, float value = 0)
        {
            this.reinforcement = Mathf.Clamp(reinforcement, 0, 99);
            this.value = value;
            this.m_attribute = atrribute;
        }
    }

    private EKSkillData mSkillData;
    private List<AttributeWrapper> mAttributes = new List<AttributeWrapper>();
    /// <summary>
    /// skillData must be non-null because its attributes are read at once. Null attribute entries
    /// are skipped, so attributes may be shorter than the skill's list.
    /// </summary>
    public EKSkillDataWrapper(EKSkillData skillData, int reinforcement = 0, bool isSpecial = false)
    {
        mSkillData = skillData;
        mAttributes.Clear();

        isUseReady = false;

        isSpecialSkill = isSpecial;
        for (int i = 0; i < mSkillData.attributes.Count; i++)
        {
            if (mSkillData.attributes[i] != null)
            {
                mAttributes.Add(new AttributeWrapper(mSkillData.attributes[i], reinforcement));
            }
        }
    }

    public EKSkillData skillData
    {
        get
        {
            return mSkillData;
        }
    }
    public string key
    {
        get
        {
            if (mSkillData != null)
            {
                return mSkillData.key;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Static, so one global cooldown is shared by every wrapper.
    /// </summary>
    public static CSecureVar<float> se_globalCoolTime = new CSecureVar<float>();
    public static float globalCoolTime
    {
        get
        {
            return se_globalCoolTime.Get();
        }
        set
        {
            se_globalCoolTime.Set(value);
        }
    }

    static float defaultGlobalCoolTime = 1.0f;

    public CSecureVar<float> se_localCoolTime = new CSecureVar<float>();
    public float localCoolTime
    {
        get
        {
            return se_localCoolTime.Get();
        }
        private set
        {
            se_localCoolTime.Set(value);
        }
    }

    public EKTriggerType triggerType
    {
        get
        {
            return skillData.triggerType;
        }
    }

    public EKCheckType checkType
    {
        get
        {
            return skillData.checkType;
        }
    }

    public int checkValue
    {
        get
        {
            return skillData.checkValue;
        }
    }

    public int coolTime
    {
        get
        {
            return skillData.coolTime;
        }
    }

    public List<AttributeWrapper> attributes
    {
        get
        {
            return mAttributes;
        }
    }

    public EKTargetInfo targetInfo
    {
        get
        {
            if(attributes.Count > 0)
            {
                return attributes[0].targetInfo;
            }
            return null;
        }
    }

    public int level
    {
        get
        {
            if (attributes.Count > 0)
            {
                return attributes[0].reinforcement;
            }
            // Returns 1 for a skill without attributes; otherwise returns the first attribute's
            // reinforcement, which may be 0.
            return 1;
        }
    }

    public EKActionType actionType
    {
        get
        {
            if (attributes.Count > 0)
            {
                return attributes[0].actionType;
            }
            return EKActionType.None;
        }
    }

    public EffectType actionEffect
    {
        get
        {
            return skillData.actionEffect;
        }
    }    

    public SoundManager.characterSoundName actionSound
    {
        get
        {
            return skillData.actionSound;
        }
    }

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

    public bool isSpecialSkill
    {
        get;
        set;
    }

    public bool isUseReady
    {
        get;
        set;
    }

    public float GetGlobalCoolTimePercent()
    {
        // With the default of 1.0, this is the remaining global time clamped to 0..1; UseSkill
        // sets it to 0.
        return Mathf.Clamp01(globalCoolTime / defaultGlobalCoolTime);
    }

    public float GetCoolTimePercent()
    {
        // Fraction of the local cooldown left: localCoolTime 3 with coolTime 10 gives 0.3, and a
        // value below zero clamps to 0.
        return Mathf.Clamp01(localCoolTime / (float)coolTime);
    }

    /// <summary>
    /// Reuses the wrapper for another skill. Unlike the constructor, it leaves isSpecialSkill and
    /// both timers as they were.
    /// </summary>
    public void SetData(EKSkillData skillData, int reinforcement = 0)
    {
        mSkillData = skillData;
        mAttributes.Clear();
        isUseReady = false;

        for (int i = 0; i < mSkillData.attributes.Count; i++)
        {
            if (mSkillData.attributes[i] != null)
            {
                mAttributes.Add(new AttributeWrapper(mSkillData.attributes[i], reinforcement));
            }
        }
    }

    /// <summary>
    /// Starts the local cooldown at the full coolTime, clears readiness, and resets the shared
    /// global timer to zero.
    /// </summary>
    public void UseSkill()
    {
        localCoolTime = (float)coolTime;
        isUseReady = false;

        globalCoolTime = 0.0f;
    }

    /// <summary>
    /// Raises the shared global timer to its default and marks this skill ready; UpdateCoolTime
    /// does not lower the global timer.
    /// </summary>
    public void ReadySkill()
    {
        globalCoolTime = defaultGlobalCoolTime;
        isUseReady = true;
    }

    public void UpdateCoolTime(float deltaTime)
    {
        // Only positive timers are decremented, so the value can end slightly below zero: 0.5
        // minus a 0.7 step leaves -0.2, which IsCool treats as finished.
        if (localCoolTime > 0.0f)
            localCoolTime -= deltaTime;

    }

    public bool IsCool()
    {
        // True while either the shared global timer or this skill's local timer is positive.
        return (globalCoolTime > 0.0f || localCoolTime > 0.0f);
    }

    public bool IsGlobalCool()
    {
        return (globalCoolTime > 0.0f);
    }
}
