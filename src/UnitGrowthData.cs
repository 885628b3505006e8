#region 使用するusing

using UnityEngine;

#endregion

/// <summary>
/// Unit growth data.
/// ユニット成長データ
/// </summary>
public class UnitGrowthData
{
    /// <summary>
    /// The growth type.
    /// 成長タイプ
    /// </summary>
    private CytaVan.CSecureVar<int> se_growthType = new CytaVan.CSecureVar<int>();

    /// <summary>
    /// The hp RATE.
    /// HP増加値
    /// </summary>
    private CytaVan.CSecureVar<float> se_hpRate = new CytaVan.CSecureVar<float>();

    /// <summary>
    /// The attack RATE.
    /// 攻撃増加値
    /// </summary>
    private CytaVan.CSecureVar<float> se_attackRate = new CytaVan.CSecureVar<float>();

    /// <summary>
    /// The speed RATE.
    /// 速度増加値
    /// </summary>
    private CytaVan.CSecureVar<float> se_speedRate = new CytaVan.CSecureVar<float>();

    /// <summary>
    /// The enegry RATE.
    /// エネルギー増加値
    /// </summary>
    private CytaVan.CSecureVar<float> se_enegryRate = new CytaVan.CSecureVar<float>();

    /// <summary>
    /// Initializes a new instance of the <see cref="UnitGrowthData"/> class.
    /// ユニット成長データ初期化
    /// </summary>
    /// <param name="growthType">Growth type.</param>
    /// <param name="hpRate">Hp rate.</param>
    /// <param name="attackRate">Attack rate.</param>
    /// <param name="speedRate">Speed rate.</param>
    /// <param name="enegryRate">Enegry rate.</param>
    public UnitGrowthData(int growthType, float hpRate, float attackRate, float speedRate, float enegryRate)
    {
        // All values are fixed at construction. The setters are private, so an instance never
        // changes afterwards.
        this.growthType = growthType;
        this.hpRate = hpRate;
        this.attackRate = attackRate;
        this.speedRate = speedRate;
        this.enegryRate = enegryRate;
    }

    /// <summary>
    /// Gets the type of the growth.
    /// 成長タイプ
    /// </summary>
    /// <value>
    /// The type of the growth.
    /// </value>
    public int growthType
    {
        get
        {
            // The growth type is kept as an int. UnitGrowthTable passes in the value of a
            // Lorneren.GrowthType cast to int.
            return this.se_growthType.Get();
        }
        private set
        {
            this.se_growthType.Set(value);
        }
    }

    /// <summary>
    /// Gets the hp rate.
    /// HP増加値
    /// </summary>
    /// <value>
    /// The hp rate.
    /// </value>
    public float hpRate
    {
        get
        {
            // The rates are stored as given, with no range check, so zero or negative values pass
            // through.
            return this.se_hpRate.Get();
        }
        private set
        {
            this.se_hpRate.Set(value);
        }
    }

    /// <summary>
    /// Gets the attack rate.
    /// 攻撃増加値
    /// </summary>
    /// <value>
    /// The attack rate.
    /// </value>
    public float attackRate
    {
        get
        {
            return this.se_attackRate.Get();
        }
        private set
        {
            this.se_attackRate.Set(value);
        }
    }

    /// <summary>
    /// Gets the speed rate.
    /// 速度増加値
    /// </summary>
    /// <value>
    /// The speed rate.
    /// </value>
    public float speedRate
    {
        get
        {
            return this.se_speedRate.Get();
        }
        private set
        {
            this.se_speedRate.Set(value);
        }
    }

    /// <summary>
    /// Gets the enegry rate.
    /// エネルギー増加値
    /// </summary>
    /// <value>
    /// The enegry rate.
    /// </value>
    public float enegryRate
    {
        get
        {
            return this.se_enegryRate.Get();
        }
        private set
        {
            this.se_enegryRate.Set(value);
        }
    }
}
