/*
 * Holds targeting parameters: a target group, a target type, a range and an area, with range and
 * area kept in CSecureVar wrappers. The constructor and SetInfo assign the same four values with
 * the same defaults, so SetInfo lets an existing instance be reused with new values.
 */
using CytaVan;

public class EKTargetInfo : global::Nullable
{
    public EKTargetGroup targetGroup { get; private set; }
    public EKTargetType targetType { get; private set; }

    private CSecureVar<float> se_range = new CSecureVar<float>();
    private CSecureVar<float> se_area = new CSecureVar<float>();
    public float range 
    { 
        get { return se_range.Get(); } 
        private set { se_range.Set(value); }
    }
    public float area
    {        
        get { return se_area.Get(); }
        private set { se_area.Set(value); }
    }

    public EKTargetInfo(EKTargetGroup targetGroup = EKTargetGroup.Enemy, EKTargetType targetType = EKTargetType.Foward, float range = 0, float area = 0)
    {
        this.targetGroup = targetGroup;
        this.targetType = targetType;
        this.range = range;
        this.area = area;
    }

    public void SetInfo(EKTargetGroup targetGroup = EKTargetGroup.Enemy, EKTargetType targetType = EKTargetType.Foward, float range = 0, float area = 0)
    {
        this.targetGroup = targetGroup;
        this.targetType = targetType;
        this.range = range;
        this.area = area;
    }
}
