/*
 * Turns a tower-mounted missile launcher into a game object, loads its Spine model with up to
 * three weapon parts, and takes its attack stats from the owning tower's rider. CreateMissilePort
 * builds the object and calls LoadModel, which fills the weapons list one slot per weapon name.
 * SetOwnerTowerObject has to come before ShowMissilePort, because ShowMissilePort reads everything
 * through ownerTower.rider. ShowMissilePort copies the rider's stats, sizes mTargetInfo and sends
 * the appear message. AvailableBasicAction then uses mTargetInfo to look up a target through
 * ObjectManager.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

/// <summary>
/// 미사일 포트
/// </summary>
public class MissilePort : TObject
{
    TowerObject m_ownerTower;
    
    /// <summary>
    /// Starts with zero range and zero area. ShowMissilePort overwrites both with the rider's
    /// special attack values, so target searches use whatever the latest show set.
    /// </summary>
    private EKTargetInfo    mTargetInfo = new EKTargetInfo(EKTargetGroup.Enemy, EKTargetType.Foward, 0, 0);

    public TowerObject ownerTower
    {
        get
        {
            return m_ownerTower;
        }
        private set
        {
            m_ownerTower = value;
        }
    }

    public EffectType attackEffect { get; private set; }
    public SoundManager.characterSoundName attackSound { get; private set; }
    public SoundManager.characterSoundName attackVoice { get; private set; }
    public SoundManager.characterSoundName throwSound { get; private set; }

    public Lorneren.AttackType attackType { get; private set; }

    public float attackRange { get; private set; }
    public float attackSpeed { get; private set; }

    protected override void _Init()
    {
        m_objType = ObjectType.Missile;

        // The state machine is bound to this port, so the FSM messages sent in ShowMissilePort and
        // HideMissilePort act on it.
        m_fsm = new CFSM_MissilePort();
        m_fsm.ownerObject = this;
    }

    /// <summary>
    /// 미사일 포트 생성
    /// </summary>
    /// <returns></returns>
    public static MissilePort CreateMissilePort()
    {
        GameObject gameObject = new GameObject("MissilePort");
        MissilePort missilePort = gameObject.AddComponent<MissilePort>();
        missilePort.skeletonRenderSize = gameObject.AddComponent<SkeletonRenderSize>();
        missilePort.skeletonRenderSize.modelHalfSize = 3f;
        // LoadModel has to run before SetCampType so the weapons already exist when a camp change
        // sets their direction.
        missilePort.LoadModel();
        missilePort.SetCampType(CampType.None);
        
        return missilePort;
    }

    /// <summary>
    /// 아군 적군 설정
    /// </summary>
    /// <param name="campType">진영 설정</param>
    public override void SetCampType(CampType campType)
    {
        // 아군 적군 구분 설정
        if (m_currentCamp != campType)
        {
            // Weapons are re-aimed only when the camp actually changes. Enemy aims them Left and
            // Player aims them Right. None leaves their direction as it was.
            m_currentCamp = campType;

            switch (campType)
            {
                case CampType.Enemy:
                    {
                        for (int i = 0; i < weapons.Count; i++)
                        {
                            if (weapons[i] != null)
                            {
                                weapons[i].SetDir(BulletObject.BulletDir.Left);
                            }
                        }
                        break;
                    }
                case CampType.Player:
                    {
                        for (int i = 0; i < weapons.Count; i++)
                        {
                            if (weapons[i] != null)
                            {
                                weapons[i].SetDir(BulletObject.BulletDir.Right);
                            }
                        }
                        break;
                    }
                case CampType.None:
                    {
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// 모델링 불러오기
    /// </summary>
    public void LoadModel()
    {
        SetSkeletonModel(ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab_Tower, "Tower/missile/missile"));
        modelSkeleton.initialSkinName = "default";
        modelSkeleton.Initialize(true);

        // Three slots are tried: i=0 gives "Tower/missile/missile_weapon", i=1 gives
        // "missile_weapon1" and i=2 gives "missile_weapon2". A missing prefab still adds a null
        // entry, so slot i stays at index i.
        for (int i = 0; i < 3; i++)
        {
            string weaponName = i == 0 ? "weapon" : string.Format("weapon{0}", i);

            GameObject prefabWeapon = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab_Tower, string.Format("Tower/missile/missile_{0}", weaponName));

            if (prefabWeapon)
            {
                GameObject goWeapon = Instantiate(prefabWeapon);

                if (goWeapon != null)
                {
                    // weapons[i] refers to the entry just added only when the list was empty
                    // before this call. A prefab without a WeaponObject adds null and is skipped.
                    weapons.Add(goWeapon.GetComponent<WeaponObject>());
                    if (weapons[i] != null)
                    {
                        // One parent is created for every weapon and hangs under the model. It
                        // follows the bone "target_1" when the skeleton has that bone; otherwise
                        // it stays at the model origin.
                        if (weaponParent == null)
                        {
                            GameObject weaponObject = new GameObject("targetObject");
                            weaponParent = weaponObject.transform;
                            weaponParent.parent = modelTransform;
                            weaponParent.localPosition = Vector3.zero;
                            weaponParent.localScale = Vector3.one;

                            Bone weaponBone = modelSkeleton.skeleton.FindBone("target_1");
                            if (weaponBone != null)
                            {
                                Spine.Unity.BoneFollower boneFollower = weaponObject.AddComponent<Spine.Unity.BoneFollower>();
                                boneFollower.skeletonRenderer = modelSkeleton;

                                boneFollower.boneName = "target_1";
                            }
                        }

                        // Each weapon is reset to the parent's origin, so all of them launch from
                        // the same point.
                        weapons[i].transform.parent = weaponParent;
                        weapons[i].transform.localPosition = Vector3.zero;
                        weapons[i].transform.localScale = Vector3.one;

                        weapons[i].init(this);
                    }
                }
            }
            else
            {
                weapons.Add(null);
            }
        }
    }

    /// <summary>
    /// 미사일 포트의 주인이 되는 타워 오브젝트 설정
    /// </summary>
    /// <param name="towerObj">타워의 오브젝트</param>
    public void SetOwnerTowerObject(TowerObject towerObj)
    {
        ownerTower = towerObj;
    }

    /// <summary>
    /// 등장이 되어지는 룰
    /// </summary>
    public void ShowMissilePort()
    {
        // Nothing happens unless the rider's special attack rate is above zero. In that case the
        // port stays hidden and its properties keep their earlier values.
        if (ownerTower != null && ownerTower.rider != null && ownerTower.rider.unitItem.GetSpecialAttackRate() > 0)
        {
            attackEffect = ownerTower.rider.unitItem.unitData.specialAttackEffect;
            attackSound = ownerTower.rider.unitItem.unitData.specialAttackSound;
            attackVoice = ownerTower.rider.unitItem.unitData.specialAttackVoice;
            throwSound = ownerTower.rider.unitItem.unitData.throwSound;

            attackType = ownerTower.rider.unitItem.unitData.specialAttackType;

            attackRange = ownerTower.rider.unitItem.unitData.specialAttackRange;
            // attackSpeed comes from the rider's object data, while the other stats come from the
            // unit's static data.
            attackSpeed = ownerTower.rider.unitObjData.specialAttackRate;

            SetObjectData(ownerTower.rider.objectData);

            // The special attack range serves as the search range, and the special attack area
            // serves as the area.
            mTargetInfo.SetInfo(EKTargetGroup.Enemy, EKTargetType.Foward, attackRange, ownerTower.rider.unitItem.unitData.specialAttackAreaRange);

            ShowObject();

            // The appear message is sent after ShowObject has placed and activated the object.
            CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_APPEAR, 0f, null);

            // The fixed count of three relies on LoadModel having added one entry per slot, null
            // included.
            for (int i=0; i<3; ++i)
            {
                if (weapons[i] != null)
                {
                    weapons[i].SetAttackInfo(true, ownerTower.rider.unitItem.GetSpecialAttackAreaRange(), ownerTower.rider.unitItem.GetSpecialAttackType());
                    weapons[i].hitSoundName = ownerTower.rider.unitItem.unitData.specialAttackHitSound;
                    weapons[i].hitEffectType = ownerTower.rider.unitItem.unitData.specialAttackHitEffect;
                }
            }
        }
    }

    /// <summary>
    /// 사라짐이 되어지는 룰
    /// </summary>
    public void HideMissilePort()
    {
        CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_HIDE, 0f, null);
    }

    /// <summary>
    /// 기본 공격 가능한지
    /// </summary>
    /// <returns></returns>
    public override bool AvailableBasicAction(float penalty = 0)
    {
        // 아군인지 적군인지 확인
        if (currentCamp == CampType.None || ownerTower.rider == null)
            return false;
        
        // The found target is stored in m_targetObject, and the port can act only when one exists.
        m_targetObject = ObjectManager.Instance.GetTargetUnit(this, mTargetInfo);

        return m_targetObject != null;
    }

    /// <summary>
    /// 공격받는 범위내에 들었는지 확인
    /// </summary>
    /// <param name="targetObject">확인할 타겟</param>
    /// <param name="targetInfo">공격 정보</param>
    /// <returns></returns>
    public override bool AvailableAction(TObject targetObject, EKTargetInfo targetInfo, float panaltyRange = 0)
    {
        // 아군인지 적군인지 확인
        if (currentCamp == CampType.None)
            return false;

        if (targetObject)
        {
            // Only which side the target is on counts; distance is not checked here. For example,
            // an Enemy-camp port with right edge 10 accepts a target whose left edge is 12 and
            // rejects one at 8. A Player-camp port needs the target's right edge at or left of its
            // own left edge.
            if (currentCamp == CampType.Enemy)
            {
                // 아군 진영에 있는지 확인 및 체크
                if (targetObject.leftXPos >= this.rightXPos)
                    return true;
            }
            else if (currentCamp == CampType.Player)
            {
                // 적군 진영에 있는지 확인 및 체크
                if (targetObject.rightXPos <= leftXPos)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 등장을 시키는 부분
    /// </summary>
    public void ShowObject()
    {
        // Undoes the off-screen parking from HideObject by returning the object and its model to
        // the local origin.
        cachedTransform.localPosition = Vector3.zero;
        if (modelTransform != null)
        {
            modelTransform.localPosition = Vector3.zero;
        }

        SetActive(true);
    }

    /// <summary>
    /// 사라짐을 시키는 부분
    /// </summary>
    public override void HideObject()
    {
        // The object is moved far off-screen before it is deactivated. ShowObject later brings it
        // back to the origin.
        cachedTransform.position = new Vector3(9999, 9999, 0);

        SetActive(false);
    }
}
