/*
 * Base Unity component for battle objects that share a camp, an object type, a facing, a Spine
 * skeleton model with an optional sub-model, a shadow and pooled effects. Awake runs _Init once to
 * add a kinematic Rigidbody2D and a shadow child. SetSkeletonModel then instantiates the model and
 * calls _initSize, which sets the bounds flag that _Update requires along with an active, unpaused
 * state. Each frame _Update advances the FSM and then the knockback, damage-tint, super-armor and
 * cooldown steps. Combat and movement members are virtual, and most of them are empty or return
 * defaults in this class.
 */
using UnityEngine;
using System.Collections.Generic;

using Spine;
using Spine.Unity;

public class TObject : baseObject
{
    public enum CampType
    {
        Player = 0,
        Enemy,
        None,
    }
    public enum ObjectType
    {
        Unit = 0,
        BaseCamp, 
        Tower,
        Missile,
        Weapon,
        Hero,
    }

    /// <summary>
    /// None is defined as Left, so both are 0 and compare equal.
    /// </summary>
    public enum MoveDir
    {
        None = Left,
        Left = 0,
        Right
    }

    /// <summary>
    /// Starts as None, which makes AvailableAction reject every target until a camp is set. The
    /// base SetCampType leaves it unchanged.
    /// </summary>
    protected CampType m_currentCamp = CampType.None;
    protected ObjectType m_objType;
    protected MoveDir m_currentMoveDir;

    protected AudioClip m_hitSound;
    
    // 컴포넌트 캐시
    protected CircleCollider2D m_cachedCircleCollider2D;    
    protected Transform m_cachedTransform;

    // 오브젝트 캐시
    protected CFSM m_fsm;
    protected TObjectData m_objectData;

    protected TObject m_targetObject;

    public ObjectType objType
    {
        get { return m_objType; }
    }

    public CampType currentCamp
    {
        get { return m_currentCamp; }
    }

    public MoveDir currentMoveDir
    {
        get { return m_currentMoveDir; }
    }

    // 레퍼런스 캐시
    public SkeletonAnimation modelSkeleton {get; protected set;}
    public Transform weaponParent {get; protected set;}
    public SpineAnimationManager modelAnimationManager {get; protected set;}
    public Transform modelTransform {get; protected set;}
    public Transform modelCenter { get; protected set; }
    public SpineAnimationManager subModelAnimationManager { get; protected set; }
    public Transform subModelTransform { get; protected set; }
    protected SkeletonRenderSize skeletonRenderSize;
    public ParticleSystem DieEffect { get; protected set; }

    /// <summary>
    /// Indexed by m_currentWeapon. Pause and time-scale propagation skip null entries.
    /// </summary>
    public List<WeaponObject> weapons = new List<WeaponObject>();

    /// <summary>
    /// Looks up the collider on the model lazily and adds one if none exists. Returns null while no
    /// model is set, and retries on each access until it finds one.
    /// </summary>
    public CircleCollider2D cachedCircleCollider2D 
    { 
        get
        {
            if (m_cachedCircleCollider2D == null && modelTransform != null)
            {
                m_cachedCircleCollider2D = modelTransform.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D;
                if (m_cachedCircleCollider2D == null)
                {
                    m_cachedCircleCollider2D = modelTransform.gameObject.AddComponent<CircleCollider2D>();
                }
            }
            
            return m_cachedCircleCollider2D;
        }
    }

    public Transform cachedTransform
    {
        get
        {
            if (m_cachedTransform == null)
            {
                m_cachedTransform = transform;
            }

            return m_cachedTransform;
        }
    }

    public Transform shadowTransform {get; protected set;}
    public SpriteRenderer shadowRenderer {get; protected set;}
    public SpriteRenderer spriteEffect {get; protected set;}
    public Transform spriteEffectTransform {get; protected set;}

    public CFSM fsm
    {
        get { return m_fsm; }
    }

    protected CFSMMsg m_currFSMMsg = new CFSMMsg();
    public CFSMMsg currFSMMsg
    {
        get {return m_currFSMMsg;}
        set {m_currFSMMsg = value;}
    }

    public TObjectData objectData
    {
        get { return m_objectData; }
    }

    public TObject targetObject
    {
        set { m_targetObject = value; }
        get { return m_targetObject; }
    }

    /// <summary>
    /// Size values come from the model's SkeletonRenderSize. Without one, offset, scale and half
    /// size read as zero and the setters do nothing.
    /// </summary>
    public Vector2 modelOffset
    {
        get
        {
            if (skeletonRenderSize == null)
                return Vector2.zero;
            return skeletonRenderSize.modelOffset;
        }
    }

    public Vector3 modelScale
    {
        get
        {
            if (skeletonRenderSize == null)
                return Vector3.zero;
            return skeletonRenderSize.modelScale;
        }
        set
        {
            if (skeletonRenderSize != null)
            {
                skeletonRenderSize.modelScale = value;
            }
        }
    }

    public float modelHalfSize
    {
        get
        {
            if (skeletonRenderSize == null)
                return 0;
            return skeletonRenderSize.modelHalfSize;
        }
        set
        {
            if (skeletonRenderSize != null)
            {
                skeletonRenderSize.modelHalfSize = value;
            }
        }
    }

    /// <summary>
    /// Edge and center positions fall back to this object's own x when there is no
    /// SkeletonRenderSize, so all three are then equal.
    /// </summary>
    public float leftXPos
    {
        get
        {
            if (skeletonRenderSize == null)
                return cachedTransform.position.x;
            return skeletonRenderSize.leftXPos;
        }
    }

    public float rightXPos
    {
        get
        {
            if (skeletonRenderSize == null)
                return cachedTransform.position.x;
            return skeletonRenderSize.rightXPos;
        }
    }

    public float centerXPos
    {
        get
        {
            if (skeletonRenderSize == null)
                return cachedTransform.position.x;
            return skeletonRenderSize.centerXPos;
        }
    }

    /// <summary>
    /// Reads objectData, so SetObjectData must have been called. Zero or negative hit points count
    /// as dead.
    /// </summary>
    public bool isLive
    {
        get
        {
            return objectData.currentHitPoint > 0;
        }
    }

    /// <summary>
    /// Adds the 2D model offset to the world position; the offset adds nothing on z.
    /// </summary>
    public Vector3 GetCenterPosition()
    {
        return cachedTransform.position + (Vector3)modelOffset;
    }

    protected bool m_inited;
    /// <summary>
    /// Set once by _initSize. Until then _Update returns false and no timer or FSM advances.
    /// </summary>
    protected bool m_initBoundsInfo;
    public bool initBoundsInfo { get { return m_initBoundsInfo; } }

    // 상태 제어 관련 인터페이스
    public FSM_STATE currentState
    {
        // Without an FSM the state reads as HIDE and assignments are dropped.
        get { return m_fsm != null ? m_fsm.currStateID : FSM_STATE.FSM_STATE_ID_HIDE; }
        set
        {
            if (m_fsm != null)
            {
                m_fsm.currStateID = value;
            }
        }
    }

    public STATE_STEP currentStateStep
    {
        // Reports STATE_STEP_END when there is no FSM or no current state.
        get
        {
            if (m_fsm != null && m_fsm.currState != null)
            {
                return m_fsm.currState.stateStepID;
            }
            return STATE_STEP.STATE_STEP_END;
        }
    }

    public bool isSuperArmour = false;

    protected int checkCnt = 0;
    protected int m_currentWeapon = 0;
    /// <summary>
    /// Remaining super-armor seconds, counted down in scaled frame time.
    /// </summary>
    private float m_superArmorTime;
    protected float m_damageEffectTime;
    protected float m_damageEffectTimer;
    protected bool m_isShowDamageEffect;
    /// <summary>
    /// RealTime.time of the last damage tint. DamageEffect uses it to allow at most one tint start
    /// per 0.4 s.
    /// </summary>
    private float m_playDamageEffectRealTime = 0f;
    protected bool m_isSlow;

    protected float m_knockbackTime;
    protected float m_knockbackTimer;
    protected bool m_isKnockback;
    protected float m_knockBackSpeed;

    protected Vector3 m_defaultPosition = Vector3.zero;

    /// <summary>
    /// Holds at most one effect per type. Entries come from EffectObjectPool and are hidden through
    /// HideEffectObject.
    /// </summary>
    protected Dictionary<EffectType, EffectObject> m_effectDic = new Dictionary<EffectType, EffectObject>();
    /// <summary>
    /// Asking for a type that is already shown does nothing, so the existing effect and its
    /// listener stay.
    /// </summary>
    public void ShowEffectObject(EffectType effectType, Transform parent, EffectObject.endEventListner eventListner = null)
    {
        if(!m_effectDic.ContainsKey(effectType))
        {
            m_effectDic.Add(effectType, EffectObjectPool.Instance.ShowObject(effectType, parent, Vector3.zero, true, eventListner));
        }
    }

    /// <summary>
    /// EffectType.None means all: each stored effect is hidden and the dictionary emptied.
    /// Otherwise only the given type is hidden and removed, and an absent type is ignored.
    /// </summary>
    public void HideEffectObject(EffectType effectType = EffectType.None)
    {
        if(effectType == EffectType.None)
        {
            foreach(var e in m_effectDic)
            {
                if(e.Value != null)
                {
                    e.Value.HideObject();
                }
               
            }
            m_effectDic.Clear();
        }
        else
        {
            if(m_effectDic.ContainsKey(effectType))
            {
                if(m_effectDic[effectType] != null)
                {
                    m_effectDic[effectType].HideObject();
                }
                
                m_effectDic.Remove(effectType);
            }
        }
    }
    void Awake()
    {
        _Init();
    }

    public virtual void SetMoveDir(MoveDir moveDir, bool different = false)
    { 
        m_currentMoveDir = moveDir;
    }

    /// <summary>
    /// Expects modelAnimationManager to exist, which requires a successful SetSkeletonModel.
    /// Setting enabled also stops Unity from calling Update while the object is inactive.
    /// </summary>
    public virtual void SetActive(bool active)
    {
        m_isActive = active;
        this.enabled = active;

        if (!active)
        {
            modelAnimationManager.Stop();

            if (subModelAnimationManager != null)
            {
                subModelAnimationManager.Stop();
            }
        }
        else
        {
            modelAnimationManager.Play();

            if (subModelAnimationManager != null)
            {
                subModelAnimationManager.Play();
            }
        }
    }

    /// <summary>
    /// Acts only when the flag changes, so repeated calls don't restart animations. Weapons receive
    /// the same pause state.
    /// </summary>
    public virtual void SetPause(bool pause)
    {
        if (m_isPause != pause)
        {
            m_isPause = pause;
            if (pause)
            {
                modelAnimationManager.Pause();

                if (subModelAnimationManager != null)
                {
                    subModelAnimationManager.Pause();
                }
            }
            else
            {
                modelAnimationManager.Play();

                if (subModelAnimationManager != null)
                {
                    subModelAnimationManager.Play();
                }
            }

            for (int i = 0; i < weapons.Count; i++)
            {
                if (weapons[i] != null)
                {
                    weapons[i].SetPause(pause);
                }
            }
        }
    }

    /// <summary>
    /// Only weapons of type Throw are rescaled here; other weapons are not touched.
    /// </summary>
    public override void SetTimeScale(float time)
    {
        base.SetTimeScale(time);

        modelAnimationManager.SetTimeScale(time);

        if (subModelAnimationManager != null)
        {
            subModelAnimationManager.SetTimeScale(time);
        }

        for (int i = 0; i < weapons.Count; i++)
        {
            if (weapons[i] != null && weapons[i].weaponType == WeaponObject.WeaponType.Throw)
            {
                weapons[i].SetTimeScale(time);
            }
        }
    }
    
    /// <summary>
    /// The instance is kept only if it has a SkeletonAnimation; otherwise it is destroyed and no
    /// sizing runs. The first SkeletonRenderSize found is kept, and _initSize runs at most once, so
    /// a later model does not resize effects.
    /// </summary>
    public void SetSkeletonModel(GameObject prefab)
    {
        if (prefab == null)
            return;

        GameObject model = Instantiate(prefab) as GameObject;
        modelSkeleton = model.GetComponent<SkeletonAnimation>();

        if (modelSkeleton != null)
        {
            modelAnimationManager = model.AddComponent<SpineAnimationManager>();
            modelTransform = model.transform;
            // Parenting, then zeroing the local position and using unit scale, places the model
            // exactly on this object.
            modelTransform.parent = cachedTransform;
            modelTransform.localPosition = Vector3.zero;
            modelTransform.localScale = Vector3.one;

            if (skeletonRenderSize == null)
                skeletonRenderSize = model.GetComponent<SkeletonRenderSize>();

            _initSize();
        }
        else
        {
            DestroyImmediate(model);
        }
    }

    /// <summary>
    /// Attaches under modelTransform, so SetSkeletonModel must come first. modelSkeleton keeps
    /// referring to the main model.
    /// </summary>
    public void SetSubSkeletonModel(GameObject prefab)
    {
        if (prefab == null)
            return;

        GameObject model = Instantiate(prefab) as GameObject;

        if (model != null)
        {
            if (model.GetComponent<SkeletonAnimation>() != null)
            {
                subModelAnimationManager = model.AddComponent<SpineAnimationManager>();
                subModelTransform = model.transform;
                subModelTransform.parent = modelTransform;
                subModelTransform.localPosition = new Vector3(0, 0, 0.00001f); // 이펙트가 안보일때가 있어서 약간 앞당김
                subModelTransform.localScale = Vector3.one;
            }
            else
            {
                DestroyImmediate(model);
            }
        }        
    }

    /// <summary>
    /// Repositions the object and re-centres the model, but does not call SetActive.
    /// </summary>
    public virtual void ShowObject(Vector3 position)
    {
        cachedTransform.position = position;
        if(modelTransform != null)
        {
            modelTransform.localPosition  = Vector3.zero;
        }
    }

    /// <summary>
    /// Parks the object at a fixed far-off point and deactivates it. ShowObject later sets its real
    /// position.
    /// </summary>
    public virtual void HideObject()
    {
        cachedTransform.position = new Vector3(9999, 9999, 0);
        SetActive(false);
    }

    /// <summary>
    /// Guarded by m_inited so the rigidbody and shadow are added only once. Because the body is
    /// kinematic, physics forces do not move the object.
    /// </summary>
    protected virtual void _Init()
    {
        if (!m_inited)
        {
            Rigidbody2D rigidbody = gameObject.AddComponent<Rigidbody2D>();
            rigidbody.isKinematic = true;

            if (shadowTransform == null)
            {
                GameObject obj = new GameObject("shadow");
                shadowTransform = obj.transform;
                shadowTransform.parent = cachedTransform;
                shadowTransform.localScale = Vector3.one;
                shadowTransform.localRotation = Quaternion.identity;
                shadowTransform.localPosition = new Vector3(0, 0, 20);
                shadowRenderer = obj.AddComponent<SpriteRenderer>();
            }

            m_inited = true;

            // Takes effect only if m_fsm already exists at this point.
            currentState = FSM_STATE.FSM_STATE_ID_HIDE;
        }
    }

    public string debugResetDataText = string.Empty;
    /// <summary>
    /// Ending the damage and slow effects returns the skeleton to a white tint. EndKnockback is
    /// empty in this class.
    /// </summary>
    public virtual void ResetData()
    {
        EndKnockback();
        EndDamageEffect();
        EndSuperArmor();
        EndSlowEffect();
    }

    /// <summary>
    /// Runs once. It sizes the sprite effect and any aura effects already in m_effectDic from
    /// modelScale, mirroring x for every camp other than Player. Auras shown after this call are
    /// not sized here.
    /// </summary>
    public virtual void _initSize()
    {
        if (!m_initBoundsInfo)
        {
            if (spriteEffectTransform)
            {
                spriteEffectTransform.parent = modelSkeleton.transform;
                spriteEffectTransform.localPosition = new Vector3(0, modelScale.y / 2, -0.01f);
                spriteEffectTransform.localScale = modelScale / 2;
            }

            if (m_effectDic.ContainsKey(EffectType.AttackAura))
            {
                int attackAuraScale = currentCamp == CampType.Player ? 1 : -1;
                // For example, modelScale.x 1.72 gives 1.1 on both axes for a player, and x -1.1
                // for any other camp.
                m_effectDic[EffectType.AttackAura].transform.localScale = new Vector3((modelScale.x * 1.1f / 1.72f) * attackAuraScale, modelScale.x * 1.1f / 1.72f, 1);
                m_effectDic[EffectType.AttackAura].transform.localPosition = new Vector3(0, 0, 20);
            }

            if (m_effectDic.ContainsKey(EffectType.DefenseAura))
            {
                int defenseAuraScale = currentCamp == CampType.Player ? 1 : -1;
                // For example, modelScale (1.5, 1.92) gives x 1.3 (-1.3 for a non-player) and y
                // 1.1.
                m_effectDic[EffectType.DefenseAura].transform.localScale = new Vector3((modelScale.x * 1.3f / 1.5f) * defenseAuraScale, (modelScale.y * 1.1f / 1.92f), 1);
                m_effectDic[EffectType.DefenseAura].transform.localPosition = new Vector3(0, -0.01f, -0.1f);
            }

            m_initBoundsInfo = true;
        }
    }

    public virtual void SetCampType(CampType campType)
    {
    }

    public void SetObjectData(TObjectData objectData)
    {
        m_objectData = objectData;
    }

    public void SetCurrentWeapon(int index)
    {
        m_currentWeapon = index;
    }

    /// <summary>
    /// SetCurrentWeapon stores any index. An index outside weapons yields null here instead of
    /// throwing.
    /// </summary>
    public WeaponObject GetCurrentWeapon()
    {
        if (m_currentWeapon >= weapons.Count || m_currentWeapon < 0)
        {
            return null;
        }

        return weapons[m_currentWeapon];
    }

    /// <summary>
    /// Messages are dropped when no FSM exists.
    /// </summary>
    public virtual void PushFSMMsg(CFSMMsg msg)
    { if (fsm != null)
            fsm.AddFSMMsg(msg); }

    /// <summary>
    /// After this, isLive and anything that reads objectData need SetObjectData again.
    /// </summary>
    public void Release()
    {
        m_objectData = null;
        m_currFSMMsg = null;
    }

    public virtual void Update()
    {
        _Update();
    }
    /// <summary>
    /// Returns false when skipped so overrides can skip their own work. m_fsm must be assigned
    /// before an active, unpaused object with bounds info updates.
    /// </summary>
    protected virtual bool _Update()
    {
        if (m_isActive == false || m_isPause == true || m_initBoundsInfo == false)
        {
            return false;
        }
        m_fsm.Update();

        _UpdateKnockback();
        _UpdateDamageEffect();
        _UpdateSuperArmor();

        _UpdateSkillCoolTime();

        return true;
    }

    /// <summary>
    /// Keeps the longer duration: with 2 s left, StartSuperArmor(1) leaves 2 s and
    /// StartSuperArmor(3) sets 3 s.
    /// </summary>
    public virtual void StartSuperArmor(float time)
    {
        m_superArmorTime = Mathf.Max(m_superArmorTime, time);
        isSuperArmour = true;
    }

    protected virtual void _UpdateSkillCoolTime()
    { }

    /// <summary>
    /// Ends super armor once the remaining time reaches zero or below.
    /// </summary>
    protected virtual void _UpdateSuperArmor()
    {
        if (isSuperArmour)
        {
            m_superArmorTime -= Time.deltaTime;

            if (m_superArmorTime <= 0)
            {
                EndSuperArmor();
            }
        }
    }

    public virtual void EndSuperArmor()
    {
        isSuperArmour = false;
        m_superArmorTime = 0f;
    }

    /// <summary>
    /// Tints the whole main skeleton and requires modelSkeleton; the sub-model is not tinted.
    /// </summary>
    public void ChangeSkeletonColor(float r = 1, float g = 1, float b = 1, float a = 1)
    {
        modelSkeleton.skeleton.R = r;
        modelSkeleton.skeleton.G = g;
        modelSkeleton.skeleton.B = b;
        modelSkeleton.skeleton.A = a;
    }

    /// <summary>
    /// Skipped while a tint is showing or the object is slowed, and throttled by real time. After a
    /// tint at 10.0 s, a call at 10.3 s is ignored and one at 10.4 s starts. The duration is then
    /// measured in scaled time by _UpdateDamageEffect.
    /// </summary>
    protected virtual void DamageEffect(float time)
    {
        if ( m_isShowDamageEffect || m_isSlow )
            return ;

        if (m_playDamageEffectRealTime + 0.4f > RealTime.time)
            return;

        m_isShowDamageEffect = true;

        ChangeSkeletonColor(0.9f, 0.5f, 0.5f);
        
        m_damageEffectTimer = 0.0f;
        m_damageEffectTime = time;
        m_playDamageEffectRealTime = RealTime.time;
    }

    protected virtual void _UpdateDamageEffect()
    {
        if (m_isShowDamageEffect)
        {
            m_damageEffectTimer += Time.deltaTime;

            if (m_damageEffectTimer >= m_damageEffectTime)
            {
                EndDamageEffect();
            }
        }
    }

    /// <summary>
    /// Leaves the slow tint in place while slowed; otherwise the color returns to white.
    /// </summary>
    protected virtual void EndDamageEffect()
    {
        m_isShowDamageEffect = false;

        if (!m_isSlow)
            ChangeSkeletonColor(1, 1, 1);

        m_damageEffectTimer = 0f;
    }

    /// <summary>
    /// Repeated calls do nothing. While slowed, DamageEffect is suppressed, so this tint is not
    /// overwritten.
    /// </summary>
    public virtual void StartSlowEffect()
    {
        if (m_isSlow)
            return;

        m_isSlow = true;

        ChangeSkeletonColor(0f, 0.79f, 1, 1);
    }

    public virtual void ApplyAnimationSpeed()
    {
    }

    /// <summary>
    /// Resets to white and clears m_isSlow even when a damage tint is running.
    /// </summary>
    public virtual void EndSlowEffect()
    {
        m_isSlow = false;

        ChangeSkeletonColor(1, 1, 1);
    }

    /// <summary>
    /// Knockback hooks are empty here, so ResetData's EndKnockback and _Update's _UpdateKnockback
    /// do nothing in this class.
    /// </summary>
    public virtual void Knockback(float time)
    { }

    protected virtual void _UpdateKnockback()
    { }

    public virtual void EndKnockback()
    { }

    public virtual void Attack()
    { }

    public virtual void SpecialAttack()
    { }

    public virtual bool Move()
    { return true; }

    public virtual void Hit(int hitCnt = 1)
    { }

    public virtual void Hit(TObject target, int hitCnt = 1)
    { }

    public virtual void SpecialHit(int hitCnt = 1)
    { }

    public virtual void SpecialHit(TObject target, int hitCnt = 1)
    { }

    /// <summary>
    /// Returns the damage unchanged in this class.
    /// </summary>
    public virtual int OnDamage(int damage, bool isKnockback = false, bool isDirect = false, bool isCritical = false)
    {
        return damage;
    }

    public virtual float OnRecovery(int recoveryVal)
    {
        return recoveryVal;
    }

    public virtual bool AvailableClimbTower()
    { return false; }

    public virtual bool AvailableBasicAction(float penalty = 0)
    { return false; }

    /// <summary>
    /// For a player, a target whose center lies left of this object's left edge counts as behind;
    /// for an enemy, one right of its right edge does. Any other camp passes.
    /// </summary>
    public virtual bool isUnitFoward(TObject targetObject)
    {
        if (currentCamp == CampType.Player && targetObject.centerXPos < leftXPos)
        {
            return false;
        }

        if (m_currentCamp == CampType.Enemy && targetObject.centerXPos > rightXPos)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Horizontal only: the absolute difference of center x positions, ignoring y and model sizes.
    /// </summary>
    public virtual float GetDistance(TObject targetObject)
    {
        return Mathf.Abs(targetObject.centerXPos - centerXPos);
    }

    /// <summary>
    /// The bool test on targetObject uses Unity's object check, so destroyed objects are rejected
    /// too. Target groups other than Self, Ally and Enemy skip the camp check and go straight to
    /// the range test.
    /// </summary>
    public virtual bool AvailableAction(TObject targetObject, EKTargetInfo targetInfo, float panaltyRange = 0f)
    {
        if (m_currentCamp == CampType.None || !targetObject)
        {
            return false;
        }

        if (m_currentCamp == CampType.Player && targetObject.centerXPos < leftXPos)
        {
            return false;
        }

        if (m_currentCamp == CampType.Enemy && targetObject.centerXPos > rightXPos)
        {
            return false;
        }

        switch (targetInfo.targetGroup)
        {
            case EKTargetGroup.Self:
                return this == targetObject;

            case EKTargetGroup.Ally:
                if (m_currentCamp != targetObject.currentCamp)
                {
                    return false;
                }
                break;
            case EKTargetGroup.Enemy:
                if (m_currentCamp == targetObject.currentCamp)
                {
                    return false;
                }
                break;
        }

        // Reach is measured from the leading edge. A player with rightXPos 5, range 2 and penalty
        // 0.5 reaches 6.5, so a target whose left edge is at 6 passes. Other camps mirror this
        // from their left edge.
        float attackRange = targetInfo.range - panaltyRange;

        if (targetObject)
        {
            if (m_currentCamp == CampType.Player)
            {
                if (targetObject.leftXPos < (rightXPos + attackRange))
                {
                    return true;
                }
            }
            else
            {
                if (targetObject.rightXPos > (leftXPos - attackRange))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public virtual bool AvailbleWeapon() { return false; }

    // 서포팅
    public virtual TObject GetRecoveryTarget(float range)
    {
        return null;
    }

    public virtual bool GetTargetTower()
    { 
        return false; 
    }

    /// <summary>
    /// Skill and status hooks do nothing in this class.
    /// </summary>
    public virtual void HitSkill(EKSkillDataWrapper skill, TObject target, Vector3 hitPosition, int hitCount = 1, int maxHitCount = 1)
    { }

    public virtual void ApplyStatus(string skillId, EKSkillDataWrapper.AttributeWrapper attribute)
    { }

    public virtual void RemoveStatus(EKUnitStatusType statusType, string skillId)
    { }
}
