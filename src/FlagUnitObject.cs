/*
 * Drives a unit that targets a tower, walks toward it without passing the tower's x position, and
 * reports when it may climb. _Init installs the flag state machine. Each Respawn overload queries
 * ObjectManager for the tower again, so m_targetTower is current for Move, GetDistanceToTower and
 * AvailableClimbTower. _initSize runs once per object, guarded by m_initBoundsInfo. It shrinks the
 * model and hangs the sprite effect, HP gauge, status message and aura effects off a center
 * transform that tracks the skeleton's center bone.
 */
using UnityEngine;

public class FlagUnitObject : UnitObject
{
    /// <summary>
    /// Tower this unit walks toward. When ObjectManager finds none it is null, climbing is
    /// unavailable and the distance reads as 9999.
    /// </summary>
    private TowerObject m_targetTower;
    public TowerObject targetTower
    {
        get
        {
            return m_targetTower;
        }
    }

    protected override void _Init()
    {
        base._Init();

        m_objType = ObjectType.Unit;
        // The state machine gets its owner back-reference right after it is created.
        m_fsm = new CFSM_Flag_Unit();
        m_fsm.ownerObject = this;
    }

    public override void _initSize()
    {
        // The guard matters because the 0.8 scaling below multiplies the current value, so a
        // second pass would shrink the model again.
        if (m_initBoundsInfo)
            return;

        modelScale = modelScale * 0.8f;
        modelHalfSize = modelHalfSize * 0.8f;

        var center = modelSkeleton.skeleton.FindBone("center");

        if (modelCenter == null)
        {
            // The new child starts at the model origin. It follows the "center" bone only if that
            // bone exists, copying position but not rotation or Z.
            var temp = new GameObject("center");
            modelCenter = temp.transform;
            modelCenter.parent = modelTransform;
            modelCenter.localPosition = Vector3.zero;
            modelCenter.localScale = Vector3.one;

            if (center != null)
            {
                var boneFollower = temp.AddComponent<Spine.Unity.BoneFollower>();
                boneFollower.skeletonRenderer = modelSkeleton;
                boneFollower.boneName = "center";
                boneFollower.followBoneRotation = false;
                boneFollower.followZPosition = false;
            }
        }

        if (spriteEffectTransform)
        {
            spriteEffectTransform.parent = modelCenter;
            // Offsets are relative to modelCenter, so the center bone's y is subtracted. With
            // modelScale.y 1.6 and center.y 0.3, yPos is 0.5; without the bone it is 0.8.
            var yPos = center != null ? modelScale.y / 2.0f - center.y : modelScale.y / 2.0f;
            spriteEffectTransform.localPosition = new Vector3(0, yPos, -0.01f);
            spriteEffectTransform.localScale = modelScale / 2.0f;
        }

        var top = modelSkeleton.skeleton.FindBone("top");
        // Without a top bone, the head height falls back to just above the scaled model height.
        headYPos = top != null ? top.y : modelScale.y + 0.05f;

        if (hpGauge)
        {
            hpGauge.transform.parent = modelCenter;
            hpGauge.transform.localScale = Vector3.one;
            // The head height becomes an offset from the center bone because the gauge is parented
            // to modelCenter.
            if (center != null)
                hpGauge.transform.localPosition = new Vector3(0, headYPos - center.y, -0.01f);
            else
                hpGauge.transform.localPosition = new Vector3(0, headYPos, -0.01f);
        }

        if (statusMessage)
        {
            statusMessage.transform.parent = modelCenter;
            statusMessage.transform.localScale = Vector3.one;
            if (center != null)
                statusMessage.transform.localPosition = new Vector3(0, headYPos - center.y + 0.01f, -0.01f);
            else
                statusMessage.transform.localPosition = new Vector3(0, headYPos + 0.01f, -0.01f);
        }
        // 깃발병사는 오브젝트의 센터에 이펙트를 달아준다.
        if (m_effectDic.ContainsKey(EffectType.AttackAura))
        {
            // Non-player camps mirror the aura horizontally with a negative x scale.
            var xScale = currentCamp == CampType.Player ? 1f : -1f;
            // The attack aura uses modelScale.x for both axes, so its size does not follow the
            // model's height.
            m_effectDic[EffectType.AttackAura].transform.localScale = new Vector3(modelScale.x * 1.1f / 1.72f * xScale, modelScale.x * 1.1f / 1.72f , 1);
            m_effectDic[EffectType.AttackAura].transform.localPosition = new Vector3(0f, 0f, 20);
        }
        if (m_effectDic.ContainsKey(EffectType.DefenseAura))
        {
            var xScale = currentCamp == CampType.Player ? 1f : -1f;
            m_effectDic[EffectType.DefenseAura].transform.localScale = new Vector3(modelScale.x * 1.1f / 1.5f * xScale, modelScale.y * 1.1f / 1.92f, 1);
            m_effectDic[EffectType.DefenseAura].transform.localPosition = new Vector3(0, -0.01f, -0.1f);
        }

        m_initBoundsInfo = true;
    }

    public override void Respawn(TObject baseCamp)
    {
        base.Respawn(baseCamp);
        // The tower is looked up again after the base respawn, so the target reflects the unit's
        // state after respawning.
        GetTargetTower();
    }

    public override void Respawn(TObject baseCamp, float xPos)
    {
        base.Respawn(baseCamp, xPos);
        GetTargetTower();
    }

    /// <summary>
    /// True only when a tower is targeted, its x lies within 0.1 of this unit, and its
    /// AvailShowLift accepts this unit.
    /// </summary>
    public override bool AvailableClimbTower()
    {
        if (m_targetTower == null)
            return false;
        // 비킨즈 깃발병사는 오르려는 타워의 바로 앞에 도달해서 사다리가 올라온 시점에 sm상태가 변경된다.
        return Mathf.Abs(m_targetTower.cachedTransform.position.x - cachedTransform.position.x) < 0.1f && m_targetTower.AvailShowLift(this);
    }

    /// <summary>
    /// Measures only the horizontal gap, and returns 9999 when no tower is targeted.
    /// </summary>
    public float GetDistanceToTower()
    {
        if (m_targetTower == null)
            return 9999f;

        return Mathf.Abs(m_targetTower.cachedTransform.position.x - cachedTransform.position.x);
    }

    public override bool GetTargetTower()
    {
        m_targetTower = ObjectManager.Instance.GetTargetIncludingTower(this);
        return m_targetTower != null;
    }

    public override bool Move()
    {
        // Signed step for this frame: positive when moving right, scaled by move speed, frame time
        // and the unit's time scale.
        var distance = (currentMoveDir == MoveDir.Right ? 1 : -1) * unitObjData.moveSpeed * Time.deltaTime * currentTimeScale;
        if (m_targetTower)
        {
            var nextPos = cachedTransform.position.x + distance;
            // pilNextDis is how far the step would carry the unit past the tower's x in its
            // direction of travel. Subtracting it lands the unit exactly on that x: from 4.9 with
            // the tower at 5 and a step of 0.2, nextPos is 5.1, pilNextDis is 0.1 and the step
            // becomes 0.1.
            var pilNextDis = nextPos - m_targetTower.cachedTransform.position.x;

            if (distance > 0 && pilNextDis > 0)
            {
                distance -= pilNextDis;
            }
            else if (distance < 0 && pilNextDis < 0)
            {
                distance -= pilNextDis;
            }
        }
        cachedTransform.Translate(new Vector3(distance, 0, 0));
        return true;
    }

}
