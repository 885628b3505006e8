using UnityEngine;
using System.Collections.Generic;

// 기지: 체력이 0이 되면 패배/승리. 전투 시간(activeTimer), 버티기 미션, 깃발병/구출 NPC 등장을 맡는다.
public class BaseCampObject : TObject
{
    private RespawnInfo[] m_respawnInfos;
    private bool m_isStart = false;
    private float m_activeTimer = 0f;

    // 버티기 미션 (Endure)
    private bool m_isEndure = false;
    private int m_endureTime = 0;

    // 점령 미션의 깃발병
    private int m_flagManUnitId = -1;
    private int m_flagManLv = 1;
    private int m_flagManSpawnTime = 0;
    private float m_flagManTimer = 0f;

    // 구출 NPC
    private int m_npcUnitId = -1;
    private int m_npcUnitLv = -1;
    private int m_npcUnitHp = 0;
    private int m_npcUnitTime = 0;
    private bool m_isNpcAppear = false;

    // 에너지 (유닛 소환 자원) 와 기지 포격 충전
    private float m_energy = 0f;
    private int m_attackCount = 0;
    private float m_attackChargeTimer = 0f;

    public float energy
    {
        get { return m_energy; }
    }

    public int attackCount
    {
        get { return m_attackCount; }
    }

    public RespawnInfo[] respawnInfos
    {
        get { return m_respawnInfos; }
    }

    public bool isActive
    {
        get { return m_isActive; }
    }

    public float activeTimer
    {
        get { return m_activeTimer; }
    }

    public BaseCampObjectData baseCampData
    {
        get { return (BaseCampObjectData)m_objectData; }
    }

    protected override void _Init()
    {
        base._Init();

        m_objType = ObjectType.BaseCamp;
        m_fsm = new CFSM_BaseCamp();
        m_fsm.ownerObject = this;
    }

    /// <summary>
    /// 기지 생성
    /// </summary>
    public static BaseCampObject CreateBaseCampObject(BaseCampObjectData baseCampData, RespawnInfo[] respawnInfos, CampType campType)
    {
        GameObject gameObject = new GameObject(campType == CampType.Player ? "PlayerBaseCamp" : "EnemyBaseCamp");
        BaseCampObject baseCamp = gameObject.AddComponent<BaseCampObject>();
        baseCamp.skeletonRenderSize = gameObject.AddComponent<SkeletonRenderSize>();
        baseCamp.m_respawnInfos = respawnInfos;
        baseCamp.m_currentCamp = campType;
        baseCamp.SetObjectData(baseCampData);
        baseCamp.LoadModel();

        return baseCamp;
    }

    // 모델과 포격 무기: 기지 프리팹 "BaseCamp/{player|enemy}/{player|enemy}" 와 "..._weapon"
    void LoadModel()
    {
        string campName = currentCamp == CampType.Player ? "player" : "enemy";
        SetSkeletonModel(ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.None, string.Format("BaseCamp/{0}/{0}", campName)));

        GameObject weaponPrefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.None, string.Format("BaseCamp/{0}/{0}_weapon", campName));
        if (weaponPrefab != null)
        {
            WeaponObject weapon = Instantiate(weaponPrefab).GetComponent<WeaponObject>();
            weapon.transform.parent = modelTransform != null ? modelTransform : cachedTransform;
            weapon.transform.localPosition = Vector3.zero;
            weapon.weaponType = WeaponObject.WeaponType.Throw;
            weapon.init(this);
            weapon.SetAttackInfo(false, baseCampData.attackAreaRange, Lorneren.AttackType.Nomal);
            weapon.SetDir(currentCamp == CampType.Player ? BulletObject.BulletDir.Right : BulletObject.BulletDir.Left);
            weapons.Add(weapon);
        }

        if (modelSkeleton != null)
        {
            modelSkeleton.Initialize(true);
        }

        if (modelTransform != null && currentCamp == CampType.Enemy)
        {
            modelTransform.localScale = new Vector3(-1, 1, 1);
        }

        GameObject dieEffect = new GameObject("DieEffect");
        dieEffect.transform.parent = cachedTransform;
        dieEffect.transform.localPosition = Vector3.zero;
        DieEffect = dieEffect.AddComponent<ParticleSystem>();
    }

    public void SetPosition(Vector3 position)
    {
        cachedTransform.position = position;
    }

    public void SetStart(bool isStart)
    {
        m_isStart = isStart;
        // 전투 시간은 시작할 때 0 부터 (끝난 뒤의 리셋에서는 결과의 클리어 시간으로 남는다)
        if (isStart)
            m_activeTimer = 0f;
    }

    public void SetEndureInfo(bool isEndure, int endureTime)
    {
        m_isEndure = isEndure;
        m_endureTime = endureTime;
    }

    public void SetFlagManNpcInfo(int unitId, int lv, int spawnTime)
    {
        m_flagManUnitId = unitId;
        m_flagManLv = lv;
        m_flagManSpawnTime = spawnTime;
        m_flagManTimer = 0f;
    }

    public void SetNpcInfo(int unitId, int lv, int hp, int appearTime)
    {
        m_npcUnitId = unitId;
        m_npcUnitLv = lv;
        m_npcUnitHp = hp;
        m_npcUnitTime = appearTime;
        m_isNpcAppear = false;
    }

    public override void ResetData()
    {
        base.ResetData();

        if (m_objectData != null)
        {
            baseCampData.ResetData();
        }

        m_flagManTimer = 0f;
        m_isNpcAppear = false;
        m_energy = 0f;
        m_attackCount = 0;
        m_attackChargeTimer = 0f;

        if (m_respawnInfos != null)
        {
            for (int i = 0; i < m_respawnInfos.Length; i++)
            {
                if (m_respawnInfos[i] != null)
                {
                    m_respawnInfos[i].StopDelay();
                }
            }
        }
    }

    protected override bool _Update()
    {
        if (!base._Update())
            return false;

        if (!m_isStart || !isLive || StageManager.Instance == null || StageManager.Instance.currentState != StageManager.StageState.Play || StageManager.Instance.isEnd)
            return true;

        m_activeTimer += Time.deltaTime;

        if (m_respawnInfos != null)
        {
            for (int i = 0; i < m_respawnInfos.Length; i++)
            {
                if (m_respawnInfos[i] != null)
                {
                    m_respawnInfos[i].UpdateTimer();
                }
            }
        }

        if (m_isEndure && m_activeTimer >= m_endureTime)
        {
            StageManager.Instance.Win();
            return true;
        }

        if (m_flagManUnitId > 0)
        {
            m_flagManTimer += Time.deltaTime;
            if (m_flagManTimer >= m_flagManSpawnTime && ObjectManager.Instance.activeFlagUnitList.Count == 0)
            {
                m_flagManTimer = 0f;
                ObjectManager.Instance.RespawnUnit(this, m_flagManUnitId, m_flagManLv, 0);
            }
        }

        if (m_npcUnitId > 0 && !m_isNpcAppear && m_activeTimer >= m_npcUnitTime)
        {
            m_isNpcAppear = true;
            ObjectManager.Instance.npcUnit = ObjectManager.Instance.RespawnUnit(this, m_npcUnitId, m_npcUnitLv, m_npcUnitHp);
        }

        // 에너지: energyChargeTime 동안 0에서 maxEnergy 까지 찬다.
        if (baseCampData.energyChargeTime > 0f)
        {
            m_energy = Mathf.Min(baseCampData.maxEnergy, m_energy + baseCampData.maxEnergy * Time.deltaTime / baseCampData.energyChargeTime);
        }

        // 포격: attackChargeTime 마다 한 발씩 attackMaxCnt 발까지 모인다.
        if (m_attackCount < baseCampData.attackMaxCnt)
        {
            m_attackChargeTimer += Time.deltaTime;
            if (m_attackChargeTimer >= baseCampData.attackChargeTime)
            {
                m_attackChargeTimer = 0f;
                m_attackCount++;
            }
        }

        return true;
    }

    /// <summary>
    /// 에너지를 써서 유닛을 소환할 수 있으면 쓴다.
    /// </summary>
    public bool UseEnergy(int price)
    {
        if (m_energy < price)
            return false;

        m_energy -= price;
        return true;
    }

    /// <summary>
    /// 기지 포격: 모인 포탄으로 가장 앞의 적을 쏜다 (탄환은 애니메이션의 throw 이벤트에 날아간다).
    /// </summary>
    public bool Fire()
    {
        if (m_attackCount <= 0 || !isLive || currentState == FSM_STATE.FSM_STATE_ID_ATTACK)
            return false;

        TObject target = ObjectManager.Instance.GetFirstEnemyUnit(currentCamp);
        if (target == null || !target.isLive)
            return false;

        m_attackCount--;
        targetObject = target;
        SetCurrentWeapon(0);
        CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_ATTACK, 0f);
        return true;
    }

    public override bool AvailableBasicAction(float penalty = 0)
    {
        return isLive && targetObject != null && targetObject.isLive;
    }

    // 포탄이 닿으면 포격 공격력만큼 (범위가 있으면 그 안의 적 모두에게)
    public override void Hit(TObject target, int hitCnt = 1)
    {
        if (baseCampData.attackAreaRange > 0f)
        {
            List<TObject> targets = ObjectManager.Instance.GetAreaInUnits(target.currentCamp, baseCampData.attackAreaRange, target.cachedTransform.position.x);
            for (int i = 0; i < targets.Count; i++)
            {
                targets[i].OnDamage(baseCampData.attack);
            }
        }
        else
        {
            target.OnDamage(baseCampData.attack);
        }
    }

    public override int OnDamage(int damage, bool isKnockback = false, bool isDirect = false, bool isCritical = false)
    {
        if (!isLive || !m_isStart)
            return 0;

        m_objectData.currentHitPoint = Mathf.Max(m_objectData.currentHitPoint - damage, 0);

        if (m_objectData.currentHitPoint <= 0)
        {
            CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_DIE, 0f);
        }
        else if (currentState == FSM_STATE.FSM_STATE_ID_IDLE)
        {
            CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_HIT, 0f);
        }

        return damage;
    }

    public override float OnRecovery(int recoveryVal)
    {
        if (!isLive)
            return 0f;

        m_objectData.currentHitPoint = Mathf.Min(m_objectData.currentHitPoint + recoveryVal, m_objectData.currentMaxHitPoint);
        return recoveryVal;
    }
}
