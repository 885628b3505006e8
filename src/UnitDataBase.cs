#region 使用するusing

using UnityEngine;

#endregion

/// <summary>
/// Unit data base.
/// </summary>
public class UnitDataBase
{
    #region 変数

    /// <summary>
    /// The m_name.
    /// 名前
    /// </summary>
    protected string[] m_name;

    /// <summary>
    /// The m_desc.
    /// 説明
    /// </summary>
    protected string[] m_desc;

    /// <summary>
    /// The se_unit I.
    /// ユニットID（リフレクション対策済み）
    /// </summary>
    protected CytaVan.CSecureVar<int> se_unitID = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The se_hit point.
    /// ユニットHP（リフレクション対策済み）
    /// </summary>
    protected CytaVan.CSecureVar<int> se_hitPoint = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The se_attack.
    /// 攻撃値（リフレクション対策済み）
    /// </summary>
    protected CytaVan.CSecureVar<int> se_attack = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The se_attack speed.
    /// 攻撃速度（リフレクション対策済み）
    /// </summary>
    protected CytaVan.CSecureVar<float> se_attackSpeed = new CytaVan.CSecureVar<float>();

    /// <summary>
    /// The m_attack range.
    /// 攻撃範囲（リフレクション対策済み）
    /// </summary>
    protected CytaVan.CSecureVar<float> se_attackRange = new CytaVan.CSecureVar<float>();

    /// <summary>
    /// The se_attack area range.
    /// 攻撃範囲魔方陣サイズ（リフレクション対策済み）
    /// </summary>
    protected CytaVan.CSecureVar<float> se_attackAreaRange = new CytaVan.CSecureVar<float>();

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="UnitDataBase"/> class.
    /// コンストラクタ
    /// </summary>
    public UnitDataBase()
    {

    }

    /// <summary>
    /// Gets the unit ID.
    /// ユニットID
    /// </summary>
    /// <value>
    /// The unit ID.
    /// </value>
    public int unitID
    {
        // Every numeric stat in this class is stored in a CSecureVar wrapper with a protected
        // setter, so only subclasses can assign it.
        get
        {
            return this.se_unitID.Get();
        }
        protected set
        {
            this.se_unitID.Set(value);
        }
    }

    /// <summary>
    /// Gets the name.
    /// 名前
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public string name
    {
        get
        {
            // m_name is never allocated in this class. A subclass must create it with one entry
            // per LangType before name is read, or this indexing throws.
            return this.m_name[(int)LangPack.langType];
        }
    }

    /// <summary>
    /// Gets the descript.
    /// 説明
    /// </summary>
    /// <value>
    /// The descript.
    /// </value>
    public string descript
    {
        get
        {
            // m_desc has the same precondition as m_name: a subclass must allocate it first.
            return this.m_desc[(int)LangPack.langType];
        }
    }

    /// <summary>
    /// Gets the hit point.
    /// ユニットHP
    /// </summary>
    /// <value>
    /// The hit point.
    /// </value>
    public int hitPoint
    {
        get
        {
            return this.se_hitPoint.Get();
        }
        protected set
        {
            this.se_hitPoint.Set(value);
        }
    }

    /// <summary>
    /// Gets the attack.
    /// 攻撃値
    /// </summary>
    /// <value>
    /// The attack.
    /// </value>
    public int attack
    {
        get
        {
            return this.se_attack.Get();
        }
        protected set
        {
            this.se_attack.Set(value);
        }
    }

    /// <summary>
    /// Gets the attack speed.
    /// 攻撃速度
    /// </summary>
    /// <value>
    /// The attack speed.
    /// </value>
    public float attackSpeed
    {
        get
        {
            return this.se_attackSpeed.Get();
        }
        protected set
        {
            this.se_attackSpeed.Set(value);
        }
    }

    /// <summary>
    /// Gets the attack range.
    /// 攻撃範囲
    /// </summary>
    /// <value>
    /// The attack range.
    /// </value>
    public float attackRange
    {
        get
        {
            // Unlike UnitData, the range is held in its own wrapped field rather than a target
            // info, and no scaling is applied here.
            return this.se_attackRange.Get();
        }
        protected set
        {
            this.se_attackRange.Set(value);
        }
    }

    /// <summary>
    /// Gets the attack area range.
    /// 攻撃範囲魔方陣サイズ
    /// </summary>
    /// <value>
    /// The attack area range.
    /// </value>
    public float attackAreaRange
    {
        get
        {
            return this.se_attackAreaRange.Get();
        }
        protected set
        {
            this.se_attackAreaRange.Set(value);
        }
    }

    /// <summary>
    /// Gets the attack effect.
    /// 攻撃エフェクト
    /// </summary>
    /// <value>
    /// The attack effect.
    /// </value>
    public EffectType attackEffect { get; protected set; }

    /// <summary>
    /// Gets the attack hit effect.
    /// 攻撃ヒットエフェクト
    /// </summary>
    /// <value>
    /// The attack hit effect.
    /// </value>
    public EffectType attackHitEffect { get; protected set; }
}
