#region 使用するusing

using UnityEngine;
using System;
using System.Text;

#endregion

/// <summary>
/// The unit data.
/// </summary>
public class UnitData : Entity
{
    #region 変数

    /// <summary>
    /// The m_name.
    /// 名前
    /// </summary>
    public string[] m_name;

    /// <summary>
    /// The m_desc.
    /// 説明
    /// </summary>
    public string[] m_desc;

    /// <summary>
    /// The damage voice.
    /// ダメージボイス
    /// </summary>
    public SoundManager.characterSoundName damageVoice;

    /// <summary>
    /// The m_skin.
    /// スキン
    /// </summary>
    protected string mSkin;

    /// <summary>
    /// The se_unit i.
    /// ユニットID（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<int> se_unitID = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The se_unit type.
    /// ユニットタイプ（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<int> se_unitType = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The se_hit point.
    /// ユニットHP（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<int> se_hitPoint = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The se_attack.
    /// 攻撃値（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<int> se_attack = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The m_default target info.
    /// デフォルトターゲット情報
    /// </summary>
    private EKTargetInfo mDefaultTargetInfo = new EKTargetInfo(
        EKTargetGroup.Enemy,
        EKTargetType.Foward,
        0f,
        0f
    );

    /// <summary>
    /// The default target info.
    /// デフォルトターゲット情報
    /// </summary>
    public EKTargetInfo defaultTargetInfo = new EKTargetInfo(
        EKTargetGroup.Enemy,
        EKTargetType.Foward,
        0f,
        0f
    );

    /// <summary>
    /// The se_attack speed.
    /// 攻撃速度（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<float> se_attackSpeed = new CytaVan.CSecureVar<float>();

    /// <summary>
    /// The m_basic skill target info.
    /// 基本技ターゲット情報
    /// </summary>
    private EKTargetInfo mBasicSkillTargetInfo = new EKTargetInfo(
        EKTargetGroup.Enemy,
        EKTargetType.Foward,
        0f,
        0f
    );

    /// <summary>
    /// The basic skill target info.
    /// 基本技ターゲット情報
    /// </summary>
    public EKTargetInfo basicSkillTargetInfo = new EKTargetInfo(
        EKTargetGroup.Enemy,
        EKTargetType.Foward,
        0f,
        0f
    );

    /// <summary>
    /// The se_special attack rate.
    /// 基本技発動レート（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<int> se_specialAttackRate = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The se_special attack.
    /// 基本技攻撃値（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<int> se_specialAttack = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The se_move speed.
    /// 移動速度（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<float> se_moveSpeed = new CytaVan.CSecureVar<float>();

    /// <summary>
    /// The se_delay time.
    /// ディレイタイム（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<float> se_delayTime = new CytaVan.CSecureVar<float>();

    /// <summary>
    /// The se_spend resource.
    /// 生産PT（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<int> se_spendResource = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The se_critical.
    /// クリティカル率（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<int> se_critical = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The se_reduce damage.
    /// ダメージ軽減（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<int> se_reduceDamage = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The se_drain.
    /// 吸収（リフレクション対策済み）
    /// </summary>
    private CytaVan.CSecureVar<int> se_drain = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The appear voice.
    /// 味方側の時に流すsound&voice
    /// </summary>
    public SoundManager.characterSoundName appearVoice = SoundManager.characterSoundName.none;

    /// <summary>
    /// The attack sound.
    /// 攻撃時のsound
    /// </summary>
    public SoundManager.characterSoundName attackSound = SoundManager.characterSoundName.none;

    /// <summary>
    /// The attack voice.
    /// 攻撃時のvoice
    /// </summary>
    public SoundManager.characterSoundName attackVoice = SoundManager.characterSoundName.none;

    /// <summary>
    /// The attack hit sound.
    /// 攻撃ヒット時のsound
    /// </summary>
    public SoundManager.characterSoundName attackHitSound = SoundManager.characterSoundName.none;

    /// <summary>
    /// The throw sound.
    /// throwのsound
    /// </summary>
    public SoundManager.characterSoundName throwSound = SoundManager.characterSoundName.none;

    /// <summary>
    /// The special attack sound.
    /// 必殺技時のsound
    /// </summary>
    public SoundManager.characterSoundName specialAttackSound = SoundManager.characterSoundName.none;

    /// <summary>
    /// The special attack voice.
    /// 必殺技のvoice
    /// </summary>
    public SoundManager.characterSoundName specialAttackVoice = SoundManager.characterSoundName.none;

    /// <summary>
    /// The rune voice.
    /// ルーンボイス
    /// </summary>
    public SoundManager.characterSoundName runeVoice = SoundManager.characterSoundName.none;

    /// <summary>
    /// The special attack hit sound.
    /// 必殺技ヒット時のsound
    /// </summary>
    public SoundManager.characterSoundName specialAttackHitSound = SoundManager.characterSoundName.none;

    /// <summary>
    /// The special throw sound.
    /// special_throwのsound
    /// </summary>
    public SoundManager.characterSoundName specialThrowSound = SoundManager.characterSoundName.none;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="UnitData"/> class.
    /// コンストラクタ
    /// </summary>
    /// <param name="data">Data.</param>
    public UnitData(JSONObject data = null)
        : base(null)
    {
        // Both arrays are indexed by LangPack.LangType and must exist before Init writes into
        // them. Slots for languages the data does not fill stay null, so name and descript return
        // null for those languages.
        this.m_name = new string[(int)LangPack.LangType.MAX];
        this.m_desc = new string[(int)LangPack.LangType.MAX];
        
        // 初期設定
        this.Init(data);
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
        // The value lives only inside the CSecureVar wrapper, with no plain backing field, so
        // every read and write goes through Get and Set. The other se_ backed properties below
        // follow the same rule.
        get
        {
            return this.se_unitID.Get();
        }
        private set
        {
            this.se_unitID.Set(value);
        }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is draw unit.
    /// サークルユニットか
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is draw unit; otherwise, <c>false</c>.
    /// </value>
    public bool isDrawUnit { get; protected set; }

    /// <summary>
    /// Gets a value indicating whether this instance is support.
    /// サポートユニットか
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is support; otherwise, <c>false</c>.
    /// </value>
    public bool isSupport
    {
        get
        {
            // This tests flag bits rather than equality, so any UnitType value that shares a bit
            // with SupportL or SupportM counts as support.
            return ((this.unitType & Lorneren.UnitType.SupportL) != 0) || ((this.unitType & Lorneren.UnitType.SupportM) != 0);
        }
    }

    /// <summary>
    /// Gets the type of the unit.
    /// ユニットタイプ
    /// </summary>
    /// <value>
    /// The type of the unit.
    /// </value>
    public Lorneren.UnitType unitType
    {
        get
        {
            return (Lorneren.UnitType)this.se_unitType.Get();
        }
        private set
        {
            this.se_unitType.Set((int)value);
        }
    }

    /// <summary>
    /// ユニットタイプアイコン名を取得する
    /// </summary>
    /// <returns></returns>
    public string GetUnitTypeIconName()
    {
        // The result stays empty for None or for any value without a case below, so callers get an
        // empty icon name rather than an error.
        string iconName = string.Empty;
        // This is an exact match on the value, unlike isSupport. A combined flag value not listed
        // here falls through to the empty name.
        switch (this.unitType)
        {
            case Lorneren.UnitType.Attack: // 攻撃ユニット
                iconName = "icon_unittype_a";
                break;
            case Lorneren.UnitType.Balance: // バランスユニット
                iconName = "icon_unittype_b";
                break;
            case Lorneren.UnitType.Defense: // 防御ユニット
                iconName = "icon_unittype_d";
                break;
            case Lorneren.UnitType.Range: // 遠距離ユニット
                iconName = "icon_unittype_r";
                break;
            case Lorneren.UnitType.Special: // 特殊ユニット
                iconName = "icon_unittype_f";
                break;
            case Lorneren.UnitType.Speed: // 速攻ユニット
                iconName = "icon_unittype_s";
                break;
            // Every SupportL variant shares the same icon as SupportM.
            case Lorneren.UnitType.SupportL: // サポートL
            case Lorneren.UnitType.SupportL_Attack: // サポートL（攻）
            case Lorneren.UnitType.SupportL_Defense: // サポートL（防）
            case Lorneren.UnitType.SupportL_Speed: // サポートL（速）
            case Lorneren.UnitType.SupportL_Balance: // サポートL（バ）
            case Lorneren.UnitType.SupportL_Range: // サポートL（遠）
            case Lorneren.UnitType.SupportL_Special: // サポートL（特）
                iconName = "icon_unittype_support";
                break;
            case Lorneren.UnitType.SupportM: // サポートM
                iconName = "icon_unittype_support";
                break;
        }
        return iconName;
    }

    /// <summary>
    /// Gets the grade.
    /// レアリティ
    /// </summary>
    /// <value>
    /// The grade.
    /// </value>
    public int grade { get; private set; }

    /// <summary>
    /// Gets the cost.
    /// コスト
    /// </summary>
    /// <value>
    /// The cost.
    /// </value>
    public int cost { get; private set; }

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
            // The index follows the global LangPack.langType, so the result changes when the
            // language is switched. A language with no name in the data yields null.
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
            // This uses the same language indexing as name, and gives null for a language with no
            // description.
            return this.m_desc[(int)LangPack.langType];
        }
    }

    /// <summary>
    /// Gets the depth.
    /// 表示順
    /// </summary>
    /// <value>
    /// The depth.
    /// </value>
    public int depth { get; private set; }

    /// <summary>
    /// Gets the size.
    /// ユニット表示サイズ
    /// </summary>
    /// <value>
    /// The size.
    /// </value>
    public float size { get; private set; }

    /// <summary>
    /// Gets the hit point.
    /// HP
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
        private set
        {
            this.se_hitPoint.Set(value);
        }
    }

    /// <summary>
    /// Gets the type of the growth.
    /// 成長タイプ
    /// </summary>
    /// <value>
    /// The type of the growth.
    /// </value>
    public Lorneren.GrowthType growthType { get; private set; }

    #region 通常攻撃

    /// <summary>
    /// Gets the type of the attack.
    /// 使用魔方陣
    /// </summary>
    /// <value>
    /// The type of the attack.
    /// </value>
    public Lorneren.AttackType attackType { get; private set; }

    /// <summary>
    /// Gets the type of the bullet.
    /// 弾を使う場合の弾タイプ
    /// </summary>
    /// <value>
    /// The type of the bullet.
    /// </value>
    public WeaponObject.WeaponType bulletType { get; private set; }

    /// <summary>
    /// Gets the bullet guide line.
    /// 弾を使う場合の弾の向かう経路
    /// </summary>
    /// <value>
    /// The bullet guide line.
    /// </value>
    public int bulletGuideLine { get; private set; }

    /// <summary>
    /// Gets the bullet speed.
    /// 弾を使う場合の弾の速度
    /// </summary>
    /// <value>
    /// The bullet speed.
    /// </value>
    public int bulletSpeed { get; private set; }

    /// <summary>
    /// Gets the attack effect.
    /// 攻撃エフェクト
    /// </summary>
    /// <value>
    /// The attack effect.
    /// </value>
    public EffectType attackEffect { get; private set; }

    /// <summary>
    /// Gets the attack hit effect.
    /// 攻撃ヒットエフェクト
    /// </summary>
    /// <value>
    /// The attack hit effect.
    /// </value>
    public EffectType attackHitEffect { get; private set; }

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
        private set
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
        private set
        {
            this.se_attackSpeed.Set(value);
        }
    }

    /// <summary>
    /// Gets the attack range.
    /// 攻撃範囲(マスで指定)
    /// </summary>
    /// <value>
    /// The attack range.
    /// </value>
    public float attackRange
    {
        get
        {
            // This is not stored separately. It is the range Init pushed into defaultTargetInfo,
            // already divided by 10 from the data value, so 15 in the data reads back as 1.5
            // squares.
            return this.defaultTargetInfo.range;
        }
    }

    /// <summary>
    /// Gets the attack area range.
    /// 攻撃範囲(マスで指定)
    /// エフェクトが中央から始まる時 マスに0.5加算した値に設定
    /// </summary>
    /// <value>
    /// The attack area range.
    /// </value>
    public float attackAreaRange
    {
        get
        {
            // This uses the same tenfold scaling as attackRange, so a data value of 25 gives 2.5.
            return this.defaultTargetInfo.area;
        }
    }

    #endregion

    #region 基本技
    /// <summary>
    /// Gets the type of the special attack.
    /// 基本技使用魔方陣
    /// </summary>
    /// <value>
    /// The type of the special attack.
    /// </value>
    public Lorneren.AttackType specialAttackType { get; private set; }

    /// <summary>
    /// Gets the type of the special bullet.
    /// 基本技の弾タイプ
    /// </summary>
    /// <value>
    /// The type of the special bullet.
    /// </value>
    public WeaponObject.WeaponType specialBulletType { get; private set; }

    /// <summary>
    /// Gets the special bullet guide line.
    /// 基本技の弾の向かう経路
    /// </summary>
    /// <value>
    /// The special bullet guide line.
    /// </value>
    public int specialBulletGuideLine { get; private set; }

    /// <summary>
    /// Gets the special bullet speed.
    /// 基本技の弾の速度
    /// </summary>
    /// <value>
    /// The special bullet speed.
    /// </value>
    public int specialBulletSpeed { get; private set; }

    /// <summary>
    /// Gets the special attack effect.
    /// 必殺技エフェクト
    /// </summary>
    /// <value>
    /// The special attack effect.
    /// </value>
    public EffectType specialAttackEffect { get; private set; }

    /// <summary>
    /// Gets the special attack hit effect.
    /// 必殺技ヒットエフェクト
    /// </summary>
    /// <value>
    /// The special attack hit effect.
    /// </value>
    public EffectType specialAttackHitEffect { get; private set; }

    /// <summary>
    /// Gets the special attack rate.
    /// 基本技発動確率
    /// </summary>
    /// <value>
    /// The special attack rate.
    /// </value>
    public int specialAttackRate
    {
        get
        {
            return this.se_specialAttackRate.Get();
        }
        private set
        {
            this.se_specialAttackRate.Set(value);
        }
    }

    /// <summary>
    /// Gets the special attack.
    /// 基本技攻撃値
    /// </summary>
    /// <value>
    /// The special attack.
    /// </value>
    public int specialAttack
    {
        get
        {
            return this.se_specialAttack.Get();
        }
        private set
        {
            this.se_specialAttack.Set(value);
        }
    }

    /// <summary>
    /// Gets the special attack range.
    /// 基本技攻撃範囲(マスで指定)
    /// </summary>
    /// <value>
    /// The special attack range.
    /// </value>
    public float specialAttackRange
    {
        get
        {
            // This is read from basicSkillTargetInfo and scaled as in Init, so 30 in the data
            // reads back as 3.
            return this.basicSkillTargetInfo.range;
        }
    }

    /// <summary>
    /// Gets the special attack area range.
    /// 基本技攻撃範囲(マスで指定)
    /// エフェクトが中央から始まる時 マスに0.5加算した値に設定
    /// </summary>
    /// <value>
    /// The special attack area range.
    /// </value>
    public float specialAttackAreaRange
    {
        get
        {
            // This uses the same tenfold scaling as specialAttackRange.
            return this.basicSkillTargetInfo.area;
        }
    }

    #endregion

    /// <summary>
    /// Gets the move speed.
    /// 移動速度
    /// </summary>
    /// <value>
    /// The move speed.
    /// </value>
    public float moveSpeed
    {
        get
        {
            return this.se_moveSpeed.Get();
        }
        private set
        {
            this.se_moveSpeed.Set(value);
        }
    }

    /// <summary>
    /// Gets the delay time.
    /// ディレイタイム
    /// </summary>
    /// <value>
    /// The delay time.
    /// </value>
    public float delayTime
    {
        get
        {
            return this.se_delayTime.Get();
        }
        private set
        {
            this.se_delayTime.Set(value);
        }
    }

    /// <summary>
    /// Gets the spend resource.
    /// 生産PT
    /// </summary>
    /// <value>
    /// The spend resource.
    /// </value>
    public int spendResource
    {
        get
        {
            return this.se_spendResource.Get();
        }
        private set
        {
            this.se_spendResource.Set(value);
        }
    }

    /// <summary>
    /// Gets the critical.
    /// クリティカル(未実装)
    /// </summary>
    /// <value>
    /// The critical.
    /// </value>
    public int critical
    {
        get
        {
            return this.se_critical.Get();
        }
        private set
        {
            this.se_critical.Set(value);
        }
    }

    /// <summary>
    /// Gets the reduce damage.
    /// 被ダメージ減少(未実装)
    /// </summary>
    /// <value>
    /// The reduce damage.
    /// </value>
    public int reduceDamage
    {
        get
        {
            return this.se_reduceDamage.Get();
        }
        private set
        {
            this.se_reduceDamage.Set(value);
        }
    }

    /// <summary>
    /// Gets the drain.
    /// ドレイン(未実装)
    /// </summary>
    /// <value>
    /// The drain.
    /// </value>
    public int drain
    {
        get
        {
            return this.se_drain.Get();
        }
        private set
        {
            this.se_drain.Set(value);
        }
    }

    /// <summary>
    /// Gets the model.
    /// ユニットモデル
    /// </summary>
    /// <value>
    /// The model.
    /// </value>
    public string model { get; private set; }

    /// <summary>
    /// Gets or sets the skin.
    /// ユニットスキン
    /// </summary>
    /// <value>
    /// The skin.
    /// </value>
    public virtual string skin
    {
        get
        {
            return this.mSkin;
        }
        set
        {
            this.mSkin = value;
        }
    }

    /// <summary>
    /// Gets the appear icon.
    /// ユニットアイコン
    /// </summary>
    /// <returns>
    /// The appear icon.
    /// </returns>
    public virtual Texture2D GetAppearIcon()
    {
        // This loads the same thumbnail path as GetIcon. For example, model "a" with skin "b"
        // resolves to "Character/thumbnail/a_b".
        return ResourcesManager.LoadAsset<Texture2D>(
            AssetManager.AssetBundleType.Texture_Character,
            string.Format("Character/thumbnail/{0}_{1}", this.model, this.skin)
        );
    }

    /// <summary>
    /// Gets the icon.
    /// ユニットアイコン
    /// </summary>
    /// <returns>The icon.</returns>
    public virtual Texture2D GetIcon()
    {
        return ResourcesManager.LoadAsset<Texture2D>(
            AssetManager.AssetBundleType.Texture_Character,
            string.Format("Character/thumbnail/{0}_{1}", this.model, this.skin)
        );
    }

    /// <summary>
    /// Gets the gray icon.
    /// ユニットアイコン（グレー）
    /// </summary>
    /// <returns>The gray icon.</returns>
    public virtual Texture2D GetGrayIcon()
    {
        // This uses the same name pattern as GetIcon, but reads from the thumbnail_gray folder.
        return ResourcesManager.LoadAsset<Texture2D>(
            AssetManager.AssetBundleType.Texture_Character,
            string.Format("Character/thumbnail_gray/{0}_{1}", this.model, this.skin)
        );
    }

    /// <summary>
    /// Gets the large icon.
    /// ユニットアイコン（大）
    /// </summary>
    /// <returns>The large icon.</returns>
    public virtual Texture2D GetLargeIcon()
    {
        // The path must stay in step with GetLargeIconPath. For example, model "a" with skin "b"
        // gives "Character/a_b_large".
        return ResourcesManager.LoadAsset<Texture2D>(
            AssetManager.AssetBundleType.Texture_Character,
            string.Format("Character/{0}_{1}_large", this.model, this.skin)
        );
    }

    /// <summary>
    /// Gets the large icon path.
    /// ユニットアイコン（大）PATH取得
    /// </summary>
    /// <returns>The large icon path.</returns>
    public virtual string GetLargeIconPath()
    {
        // This returns the path without loading anything. Keep the format identical to
        // GetLargeIcon.
        return string.Format("Character/{0}_{1}_large", this.model, this.skin);
    }

    /// <summary>
    /// The key names.
    /// </summary>
    private enum keyNames
    {
        /// <summary>
        /// Each member name is used verbatim as the JSON key through ToString, so renaming a member
        /// changes which key is read. Init walks the members in declaration order.
        /// </summary>
        id,
        /// <summary>
        /// This must stay after id. The id case sets isDrawUnit from the ID, and an explicit
        /// isDrawUnit value read later overrides it.
        /// </summary>
        isDrawUnit,
        appearVoiceSound,
        attack,
        attackAreaRange,
        attackEffect,
        attackHitEffect,
        attackHitSound,
        attackRange,
        attackSound,
        attackSpeed,
        attackType,
        attackVoiceSound,
        bulletGuideLineType,
        bulletSpeed,
        bulletType,
        damageVoiceSound,
        delayTime,
        depth,
        description,
        descriptionEng,
        descriptionCha,
        descriptionSpa,
        grade,
        growthType,
        hitPoint,
        model, 
        moveSpeed,
        name,
        nameEng,
        nameCha,
        nameSpa,
        size,
        skin,
        specialAttack,
        specialAttackAreaRange,
        specialAttackEffect,
        specialAttackHitEffect,
        specialAttackHitSound,
        specialAttackRange,
        specialAttackRate,
        specialAttackSound,
        specialAttackType,
        specialBulletGuideLineType,
        specialBulletSpeed,
        specialBulletType,
        specialVoiceSound,
        spendResource,
        throwSound,
        specialThrowSound,
        type,
        cost,
        runeVoiceSound,

        /// <summary>
        /// This is the loop sentinel. It must remain the last member, or any keys declared after it
        /// are never read.
        /// </summary>
        outOfIndex,
    }

    /// <summary>
    /// Init the specified data.
    /// 初期化
    /// </summary>
    /// <param name="data">Data.</param>
    public override void Init(JSONObject data)
    {
        // With null data nothing is assigned, and every property keeps its initial or earlier
        // value.
        if (data != null)
        {
            // Ranges are collected in locals and applied to the target infos only after the loop.
            // The target group depends on attackType, and that key is read after the range keys. A
            // range key that is absent leaves 0.
            float attackRange = 0f;
            float attackAreaRange = 0f;

            float specialAttackRange = 0f;
            float specialAttackAreaRange = 0f;

            // These are reset before reading so that, when Init runs again through Update, a key
            // absent from the new data falls back to these defaults instead of keeping the earlier
            // value.
            this.growthType = Lorneren.GrowthType.Attack_L;
            this.attackType = Lorneren.AttackType.Nomal;
            this.attackEffect = EffectType.None;
            this.attackHitEffect = EffectType.None;

            this.specialAttackEffect = EffectType.None;
            this.specialAttackHitEffect = EffectType.None;

            this.unitType = Lorneren.UnitType.None;

            this.appearVoice = SoundManager.characterSoundName.none;
            this.attackSound = SoundManager.characterSoundName.none;
            this.attackVoice = SoundManager.characterSoundName.none;
            this.attackHitSound = SoundManager.characterSoundName.none;

            this.specialAttackSound = SoundManager.characterSoundName.none;
            this.specialAttackVoice = SoundManager.characterSoundName.none;
            this.runeVoice = SoundManager.characterSoundName.none;
            this.specialAttackHitSound = SoundManager.characterSoundName.none;
            this.damageVoice = SoundManager.characterSoundName.none;
            this.throwSound = SoundManager.characterSoundName.none;
            this.specialThrowSound = SoundManager.characterSoundName.none;

            this.bulletType = WeaponObject.WeaponType.Effect;
            this.specialBulletType = WeaponObject.WeaponType.Effect;

            for (keyNames cnt = 0; cnt < keyNames.outOfIndex; cnt++)
            {
                string key = cnt.ToString();
                // A missing key skips its case and leaves the default set above in place.
                if (data.Get(key) == null) continue;
                    
                switch (cnt)
                {
                    #region 入力データ

                    case keyNames.id:
                        this.unitID = data.GetInt(key);
                        // IDs below 500 count as draw units unless an isDrawUnit key, read later
                        // in the order, says otherwise. For example, 499 gives true and 500 gives
                        // false.
                        this.isDrawUnit = this.unitID < 500;
                        break;
                    
                    case keyNames.isDrawUnit:
                        this.isDrawUnit = data.GetBoolean(key);
                        break;
                    
                    case keyNames.grade:
                        this.grade = data.GetInt(key);
                        break;
                    
                    case keyNames.name:
                        {
                            // The plain name key holds the Japanese text.
                            LangPack.LangType langType = LangPack.LangType.JPN;
                            this.m_name[(int)langType] = data.GetString(key);
                            // Every "[.]" in the stored text becomes a comma, so the data can
                            // carry commas in this form. The same replacement is applied to all
                            // name and description texts.
                            this.m_name[(int)langType] = this.m_name[(int)langType].Replace("[.]", ",");
                            break;
                        }
                    
                    case keyNames.nameEng:
                        {
                            // The language comes from the key itself. "nameEng".Substring(4, 3) is
                            // "Eng", which is upper-cased to "ENG" and parsed as a LangType, so
                            // the suffix must match a LangType member name.
                            LangPack.LangType langType = Util.Parse<LangPack.LangType>(key.Substring(4, 3).ToUpper());
                            this.m_name[(int)langType] = data.GetString(key);
                            this.m_name[(int)langType] = this.m_name[(int)langType].Replace("[.]", ",");
                            break;
                        }

                    case keyNames.description:
                        {
                            // The plain description key holds the Japanese text.
                            LangPack.LangType langType = LangPack.LangType.JPN;
                            this.m_desc[(int)langType] = data.GetString(key);
                            this.m_desc[(int)langType] = this.m_desc[(int)langType].Replace("[.]", ",");
                            break;
                        }

                    case keyNames.descriptionEng:
                        {
                            // "description" is 11 characters, so "descriptionEng".Substring(11, 3)
                            // is "Eng". The same suffix rule as nameEng applies.
                            LangPack.LangType langType = Util.Parse<LangPack.LangType>(key.Substring(11, 3).ToUpper());
                            this.m_desc[(int)langType] = data.GetString(key);
                            this.m_desc[(int)langType] = this.m_desc[(int)langType].Replace("[.]", ",");
                            break;
                        }

                    case keyNames.hitPoint:
                        this.hitPoint = data.GetInt(key);
                        break;
                    
                    case keyNames.growthType:
                        // An empty string selects the default instead of passing "" to Util.Parse.
                        // The same pattern is used for every enum-valued key below.
                        if (data.GetString(key) != string.Empty) {
                            this.growthType = Util.Parse<Lorneren.GrowthType>(data.GetString (key));
                        } else {
                            this.growthType = Lorneren.GrowthType.Attack_L;
                        }
                        break;
                    
                    case keyNames.attackType:
                        if (data.GetString(key) != string.Empty) {
                            this.attackType = Util.Parse<Lorneren.AttackType>(data.GetString (key));
                        } else {
                            this.attackType = Lorneren.AttackType.Nomal;
                        }
                        break;
                    
                    case keyNames.attackEffect:
                        if (data.GetString(key) != string.Empty) {
                            this.attackEffect = Util.Parse<EffectType>(data.GetString (key));
                        } else {
                            this.attackEffect = EffectType.None;
                        }
                        break;
                    
                    case keyNames.attackHitEffect:
                        if (data.GetString(key) != string.Empty) {
                            this.attackHitEffect = Util.Parse<EffectType>(data.GetString (key));
                        } else {
                            this.attackHitEffect = EffectType.None;
                        }
                        break;
                    
                    case keyNames.attack:
                        this.attack = data.GetInt(key);
                        break;
                    
                    case keyNames.attackSpeed:
                        this.attackSpeed = data.GetFloat(key);
                        break;
                    
                    case keyNames.attackRange:
                        // The data stores ranges in tenths of a square, so 25 becomes 2.5.
                        attackRange = data.GetFloat(key) / 10f;
                        break;

                    case keyNames.attackAreaRange:
                        attackAreaRange = data.GetFloat(key) / 10f;
                        break;
                    
                    case keyNames.specialAttackType:
                        if (data.GetString(key) != string.Empty) {
                            this.specialAttackType = Util.Parse<Lorneren.AttackType>(data.GetString(key));
                        } else {
                            this.specialAttackType = Lorneren.AttackType.Nomal;
                        }
                        break;

                    case keyNames.specialAttackEffect:
                        if (data.GetString(key) != string.Empty) {
                            this.specialAttackEffect = Util.Parse <EffectType>(data.GetString (key));
                        } else {
                            this.specialAttackEffect = EffectType.None;
                        }
                        break;

                    case keyNames.specialAttackHitEffect:
                        if (data.GetString(key) != string.Empty) {
                            this.specialAttackHitEffect = Util.Parse <EffectType>(data.GetString (key));
                        } else {
                            this.specialAttackHitEffect = EffectType.None;
                        }
                        break;

                    case keyNames.specialAttackRate:
                        this.specialAttackRate = data.GetInt (key);
                        break;

                    case keyNames.specialAttack:
                        this.specialAttack = data.GetInt (key);
                        break;

                    case keyNames.specialAttackRange:
                        // This uses the same tenths scaling as the normal attack range.
                        specialAttackRange = data.GetFloat (key) / 10f;
                        break;

                    case keyNames.specialAttackAreaRange:
                        specialAttackAreaRange = data.GetFloat (key) / 10f;
                        break;
                    
                    case keyNames.moveSpeed:
                        this.moveSpeed = data.GetFloat (key);
                        break;
                    
                    case keyNames.delayTime:
                        this.delayTime = data.GetFloat (key);
                        break;
                    
                    case keyNames.spendResource:
                        this.spendResource = data.GetInt (key);
                        break;
                    
                    case keyNames.depth:
                        this.depth = data.GetInt (key);
                        break;
                    
                    case keyNames.size:
                        this.size = data.GetFloat (key);
                        break;
                    
                    case keyNames.type:
                        if (data.GetString(key) != string.Empty) {
                            // unitType drives both isSupport and GetUnitTypeIconName.
                            this.unitType = Util.Parse<Lorneren.UnitType>(data.GetString (key));
                        } else {
                            this.unitType = Lorneren.UnitType.None;
                        }
                        break;

                    case keyNames.appearVoiceSound:
                        if (data.GetString(key) != string.Empty)
                        {
                            this.appearVoice = Util.Parse<SoundManager.characterSoundName>(data.GetString(key));
                        }                            
                        else                            
                        {                            
                            this.appearVoice = SoundManager.characterSoundName.none;
                        }                                                    
                        break;

                    case keyNames.attackSound:
                        if (data.GetString(key) != string.Empty)
                        {
                            this.attackSound = Util.Parse<SoundManager.characterSoundName>(data.GetString(key));
                        }
                        else
                        {
                            this.attackSound = SoundManager.characterSoundName.none;
                        }
                        break;

                    case keyNames.attackVoiceSound:
                        if (data.GetString(key) != string.Empty)
                        {
                            this.attackVoice = Util.Parse<SoundManager.characterSoundName>(data.GetString(key));
                        }
                        else
                        {
                            this.attackVoice = SoundManager.characterSoundName.none;
                        }                            
                        break;

                    case keyNames.attackHitSound:
                        if (data.GetString(key) != string.Empty)
                        {
                            this.attackHitSound = Util.Parse<SoundManager.characterSoundName>(data.GetString(key));
                        }
                        else
                        {
                            this.attackHitSound = SoundManager.characterSoundName.none;
                        }                            
                        break;

                    case keyNames.specialAttackSound:
                        if (data.GetString(key) != string.Empty)
                        {
                            this.specialAttackSound = Util.Parse<SoundManager.characterSoundName>(data.GetString(key));
                        }
                        else
                        {
                            this.specialAttackSound = SoundManager.characterSoundName.none;
                        }                            
                        break;

                    // The key specialVoiceSound fills specialAttackVoice. The key and field names
                    // differ.
                    case keyNames.specialVoiceSound:
                        if (data.GetString(key) != string.Empty)
                        {
                            this.specialAttackVoice = Util.Parse<SoundManager.characterSoundName>(data.GetString(key));
                        }
                        else
                        {
                            this.specialAttackVoice = SoundManager.characterSoundName.none;
                        }
                        break;
                    case keyNames.runeVoiceSound:
                        if (data.GetString(key) != string.Empty)
                        {
                            this.runeVoice = Util.Parse<SoundManager.characterSoundName>(data.GetString(key));
                        }
                        else
                        {
                            this.runeVoice = SoundManager.characterSoundName.none;
                        }
                        break;

                    case keyNames.specialAttackHitSound:
                        if (data.GetString(key) != string.Empty)
                        {
                            this.specialAttackHitSound = Util.Parse<SoundManager.characterSoundName>(data.GetString(key));
                        }
                        else
                        {
                            this.specialAttackHitSound = SoundManager.characterSoundName.none;
                        }                            
                        break;

                    case keyNames.damageVoiceSound:
                        if (data.GetString(key) != string.Empty)
                        {
                            this.damageVoice = Util.Parse<SoundManager.characterSoundName>(data.GetString(key));
                        }                            
                        else                            
                        {                            
                            this.damageVoice = SoundManager.characterSoundName.none;
                        }                            
                        break;

                    case keyNames.throwSound:
                        if (data.GetString(key) != string.Empty)
                        {
                            this.throwSound = Util.Parse<SoundManager.characterSoundName>(data.GetString(key));
                        }                            
                        else                            
                        {                            
                            this.throwSound = SoundManager.characterSoundName.none;
                        }                            
                        break;

                    case keyNames.specialThrowSound:
                        if (data.GetString(key) != string.Empty)
                        {
                            this.specialThrowSound = Util.Parse<SoundManager.characterSoundName>(data.GetString(key));
                        }                            
                        else                            
                        {                            
                            this.specialThrowSound = SoundManager.characterSoundName.none;
                        }                            
                        break;

                    case keyNames.model:
                            this.model = data.GetString(key);
                        break;
                    
                    case keyNames.skin:
                            // This goes through the virtual skin setter. A subclass override
                            // therefore runs here, even when Init is called from the UnitData
                            // constructor before the subclass constructor body has run.
                            this.skin = data.GetString(key);
                        break;
                    
                    case keyNames.bulletType:
                        if (data.GetString(key) != string.Empty) {
                            this.bulletType = Util.Parse<WeaponObject.WeaponType>(data.GetString(key));
                        } else {
                            this.bulletType = WeaponObject.WeaponType.Effect;
                        }
                        break;

                    case keyNames.bulletGuideLineType:
                            this.bulletGuideLine = data.GetInt(key, 0);
                        break;

                    case keyNames.bulletSpeed:
                            this.bulletSpeed = data.GetInt(key, 1);
                        break;

                    case keyNames.specialBulletType:
                        if (data.GetString(key) != string.Empty) {
                            this.specialBulletType = Util.Parse<WeaponObject.WeaponType>(data.GetString(key));
                        } else {
                            this.specialBulletType = WeaponObject.WeaponType.Effect;
                        }
                        break;

                    case keyNames.specialBulletGuideLineType:
                            this.specialBulletGuideLine = data.GetInt(key, 0);
                        break;

                    case keyNames.specialBulletSpeed:
                            this.specialBulletSpeed = data.GetInt(key, 1);
                        break;
                    
                    case keyNames.cost:
                            this.cost = data.GetInt(key, 1);
                        break;

                    #endregion

                }
            }

            #region 計算データ

            // type is always Foward for both target infos. Only group varies.
            EKTargetGroup group = EKTargetGroup.Enemy;
            EKTargetType type = EKTargetType.Foward;

            // Defense and Heal aim at Self, while Nomal, Fire and Slow aim at Enemy. Any other
            // attack type keeps Enemy.
            switch (this.attackType)
            {
                case Lorneren.AttackType.Nomal:
                    group = EKTargetGroup.Enemy;
                    break;
                case Lorneren.AttackType.Fire:
                    group = EKTargetGroup.Enemy;
                    break;
                case Lorneren.AttackType.Slow:
                    group = EKTargetGroup.Enemy;
                    break;
                case Lorneren.AttackType.Defense:
                    group = EKTargetGroup.Self;
                    break;
                case Lorneren.AttackType.Heal:
                    group = EKTargetGroup.Self;
                    break;
            }

            // This applies the tenth-scaled ranges collected in the loop. Ranges whose keys were
            // absent are applied as 0.
            this.defaultTargetInfo.SetInfo(
                group,
                type,
                attackRange,
                attackAreaRange
            );

            // group is not reset before this switch. A special attack type outside these five
            // cases therefore reuses the group chosen for the normal attack.
            switch (this.specialAttackType)
            {
                case Lorneren.AttackType.Nomal:
                    group = EKTargetGroup.Enemy;
                    break;
                case Lorneren.AttackType.Fire:
                    group = EKTargetGroup.Enemy;
                    break;
                case Lorneren.AttackType.Slow:
                    group = EKTargetGroup.Enemy;
                    break;
                case Lorneren.AttackType.Defense:
                    group = EKTargetGroup.Self;
                    break;
                case Lorneren.AttackType.Heal:
                    group = EKTargetGroup.Self;
                    break;
            }

            this.basicSkillTargetInfo.SetInfo(
                group,
                type,
                specialAttackRange,
                specialAttackAreaRange
            );

            // These three are never read from the data and are set to zero on every Init.
            this.critical = 0;
            this.reduceDamage = 0;
            this.drain = 0;
            #endregion

            // This mirrors unitID into the Entity id. It runs after the loop, so it reflects the
            // id key whenever one was present.
            this.id = this.unitID;

        }
    }

    /// <summary>
    /// Update the specified data.
    /// 更新
    /// </summary>
    /// <param name="data">Data.</param>
    public override void Update(JSONObject data)
    {
        // This re-runs Init on the same instance. Only the defaults reset at the start of Init and
        // the keys present in data change.
        this.Init(data);
    }
}
