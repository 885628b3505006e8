using UnityEngine;

// 점령 타워: 깃발병(rider)이 올라가면 그 진영이 되어 타겟 영역의 적을 공격하고, 미사일 포트를 띄운다.
public class TowerObject : TObject
{
    public UnitObject rider { get; private set; }

    // 얼음/독 타워의 상태이상: 3초 동안 50% 느리게, 불태우기
    private EKSkillDataWrapper.AttributeWrapper m_slow = new EKSkillDataWrapper.AttributeWrapper(new EKSkillData.Attribute("debuff_Slow", 100, 50, 3, EKApplyType.None), 0, 0f);
    private EKSkillDataWrapper.AttributeWrapper m_burn = new EKSkillDataWrapper.AttributeWrapper(new EKSkillData.Attribute("debuff_Burn", 100, 10, 3, EKApplyType.None), 0, 0f);
    public TargetArea targetArea { get; private set; }
    public MissilePort missilePort { get; private set; }

    private bool m_isStart = false;

    protected override void _Init()
    {
        base._Init();

        m_objType = ObjectType.Tower;
        m_fsm = new CFSM_Tower();
        m_fsm.ownerObject = this;
    }

    /// <summary>
    /// 타워 생성
    /// </summary>
    public static TowerObject CreateTowerObject()
    {
        GameObject gameObject = new GameObject("Tower");
        TowerObject towerObject = gameObject.AddComponent<TowerObject>();
        towerObject.skeletonRenderSize = gameObject.AddComponent<SkeletonRenderSize>();
        towerObject.LoadModel();
        towerObject.m_currentCamp = CampType.None;

        return towerObject;
    }

    // 모델: 미사일 포트("Tower/missile/missile")와 같은 자리의 "Tower/tower/tower", 타겟 영역, 미사일 포트
    void LoadModel()
    {
        SetSkeletonModel(ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab_Tower, "Tower/tower/tower"));
        if (modelSkeleton != null)
        {
            modelSkeleton.initialSkinName = StringList.PLAYERGUN;
            modelSkeleton.Initialize(true);
        }

        GameObject targetAreaPrefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab_Tower, "Tower/targetArea/targetArea");
        if (targetAreaPrefab)
        {
            GameObject targetAreaObject = Instantiate(targetAreaPrefab);
            targetAreaObject.transform.parent = cachedTransform;
            targetAreaObject.transform.localPosition = Vector3.zero;
            targetAreaObject.transform.localScale = Vector3.one;
            targetArea = targetAreaObject.GetComponent<TargetArea>();
            // 프리팹에서처럼 애니메이션 관리자는 각 스켈레톤 옆에 있다
            targetArea.targetSkeletonTransform = targetArea.targetSkeleton.transform;
            targetArea.targetObjectAnimation = targetArea.targetSkeleton.gameObject.AddComponent<SpineAnimationManager>();
            targetArea.hitAnimation = targetArea.hitSkeleton.gameObject.AddComponent<SpineAnimationManager>();
            targetArea.spikeAnimation = targetArea.spikeSkeleton.gameObject.AddComponent<SpineAnimationManager>();
            targetArea.SetTower(this);
        }

        missilePort = MissilePort.CreateMissilePort();
        missilePort.SetOwnerTowerObject(this);
        missilePort.cachedTransform.parent = cachedTransform;
        missilePort.HideObject();
    }

    /// <summary>
    /// 타워를 주어진 위치에 중립으로 세운다.
    /// </summary>
    public void Respawn(Vector3 position)
    {
        ShowObject(position);
        ResetData();
        CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_SHOW, 0f);
    }

    public void SetStart(bool isStart)
    {
        m_isStart = isStart;
    }

    public override void ResetData()
    {
        base.ResetData();

        rider = null;
        m_currentCamp = CampType.None;
        if (modelSkeleton != null)
        {
            modelSkeleton.skeleton.SetSkin(StringList.PLAYERGUN);
        }
        ChangeShadowScale(0.62f);

        if (targetArea != null)
        {
            targetArea.ResetData();
        }

        if (missilePort != null)
        {
            missilePort.HideMissilePort();
        }
    }

    public override void SetCampType(CampType campType)
    {
        m_currentCamp = campType;

        if (targetArea != null && campType != CampType.None)
        {
            targetArea.SetCampModel(campType);
        }

        if (missilePort != null)
        {
            missilePort.SetCampType(campType);
        }

        if (ObjectManager.Instance != null)
        {
            ObjectManager.Instance.ReTargetFlagMan();
            ObjectManager.Instance.CheckCaptureWin();
        }
    }

    public override void SetPause(bool pause)
    {
        base.SetPause(pause);

        if (targetArea != null)
        {
            targetArea.SetPause(pause);
        }

        if (missilePort != null)
        {
            missilePort.SetPause(pause);
        }
    }

    public void ChangeShadowScale(float scale)
    {
        shadowTransform.localScale = new Vector3(scale, scale, 1f);
    }

    /// <summary>
    /// 깃발병이 사다리를 올릴 수 있는지: 다른 진영(또는 중립)의 타워이고 진영 변경 중이 아닐 때
    /// </summary>
    public bool AvailShowLift(FlagUnitObject flagMan)
    {
        if (flagMan == null || !m_isStart)
            return false;

        if (currentState == FSM_STATE.FSM_STATE_ID_CHANGE || currentState == FSM_STATE.FSM_STATE_ID_HIDE)
            return false;

        return rider == null || rider.currentCamp != flagMan.currentCamp;
    }

    /// <summary>
    /// 깃발병이 타워에 올라탐: 타워가 그 진영으로 바뀐다.
    /// </summary>
    public void SetRider(UnitObject flagMan)
    {
        rider = flagMan;
        CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_CHANGE_TEAM, 0f, (int)flagMan.currentCamp);

        if (missilePort != null)
        {
            missilePort.ShowMissilePort();
        }
    }

    public override bool AvailableBasicAction(float penalty = 0)
    {
        if (!m_isStart || rider == null || currentCamp == CampType.None || targetArea == null)
            return false;

        return targetArea.AvailableAttack();
    }

    /// <summary>
    /// 공격 애니메이션의 hit 이벤트: 타겟 영역 안의 적에게 탑승자의 공격을 준다.
    /// </summary>
    public void delayAttack()
    {
        if (rider == null || targetArea == null || !targetArea.AvailableAttack())
            return;

        int attackVal = rider.unitObjData.attack;
        for (int i = 0; i < targetArea.targetUnits.Count; i++)
        {
            TObject target = targetArea.targetUnits[i];
            if (target == null || !target.isLive)
                continue;

            target.OnDamage(attackVal);

            // 얼음 타워는 느리게, 독 타워는 불태운다 (이펙트는 CState_Tower_Attack 이 보인다)
            switch (rider.unitItem.GetAttackType())
            {
                case Lorneren.AttackType.Slow:
                    target.ApplyStatus("tower_slow", m_slow);
                    break;
                case Lorneren.AttackType.Fire:
                    target.ApplyStatus("tower_burn", m_burn);
                    break;
            }
        }
    }
}
