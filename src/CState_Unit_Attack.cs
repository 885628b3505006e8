using UnityEngine;

public class CState_Unit_Attack : CState_Unit_Base {

    EffectObject attackEffect;

    // 특수 공격(CState_Unit_SpecialAttack)이면 두 번째 무기(Weapon1)와 special 애니메이션, 특수 공격 수치를 쓴다.
    readonly bool isSpecial;

    /**
     * Constructor
     */
    public CState_Unit_Attack() : this(false){

    }

    protected CState_Unit_Attack(bool isSpecial) : base(){
        this.isSpecial = isSpecial;
    }

    public override void OnEnd() {

        if (attackEffect != null) {
            attackEffect.HideObject();
            attackEffect = null;
        }

        CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, Mathf.Max(m_stateTime - m_stateTimer, 0));
    }

    public override void OnEnter() {

        ownerUnit.SetDefaultMoveDir();
        ownerUnit.SetCurrentWeapon(isSpecial ? 1 : 0);
        UnitData unitData = ownerUnit.unitItem.unitData;
        string animationName = isSpecial ? StringList.SPECIAL : StringList.ATTACK;
        float range = isSpecial ? ownerUnit.unitObjData.specialAttackRange : ownerUnit.unitObjData.attackRange;
        bool isHeal = (isSpecial ? ownerUnit.unitItem.GetSpecialAttackType() : ownerUnit.unitItem.GetAttackType()) == Lorneren.AttackType.Heal;
        TObject targetObject = null;

        SpineAnimationManager eventModel = subModelAnimationManager != null ? subModelAnimationManager : modelAnimationManager;

        modelAnimationManager.CrossFadeAuto (animationName, false, 1 + ownerUnit.unitObjData.attackParam / 100f, 0);

        if (subModelAnimationManager)
            subModelAnimationManager.CrossFadeAuto (animationName, false, 1 + ownerUnit.unitObjData.attackParam / 100f, 0);

        attackEffect = EffectObjectPool.Instance.ShowObject (isSpecial ? unitData.specialAttackEffect : unitData.attackEffect, ownerUnit.cachedTransform, ownerUnit.modelCenter.localPosition, true, delegate() {
            attackEffect = null;
        });

        SoundManager.characterSoundName attackSound = isSpecial ? unitData.specialAttackSound : unitData.attackSound;
        SoundManager.characterSoundName attackVoice = isSpecial ? unitData.specialAttackVoice : unitData.attackVoice;
        SoundManager.characterSoundName throwSound = isSpecial ? unitData.specialThrowSound : unitData.throwSound;

        if (attackSound != SoundManager.characterSoundName.outofindex)
            SoundManager.instance.PlaySound (SoundManager.SoundType.character, attackSound.ToString());

        if (attackVoice != SoundManager.characterSoundName.outofindex)
            SoundManager.instance.PlaySound (SoundManager.SoundType.character, attackVoice.ToString());

        eventModel.EventTrigger = delegate(string eventName, int param) {
            if (eventName == StringList.THROW) {
                if (throwSound != SoundManager.characterSoundName.outofindex)
                    SoundManager.instance.PlaySound (SoundManager.SoundType.character, throwSound.ToString());

                if (ownerUnit.GetCurrentWeapon() != null && ownerUnit.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Throw && ownerUnit.AvailableBasicAction()) {
                    ownerUnit.GetCurrentWeapon().ThrowWeapon(ownerUnit.targetObject);
                }
            } else if (eventName == StringList.HIT) {
                if (ownerUnit.AvailableBasicAction()) {
                    if (isSpecial)
                        ownerUnit.SpecialHit(param);
                    else
                        ownerUnit.Hit(param);
                }
            } else if (eventName == StringList.SHOW) {
                if (ownerUnit.GetCurrentWeapon() != null && ownerUnit.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Throw) {
                    if (!isHeal) {
                        if (ownerUnit.AvailableBasicAction()) {
                            ownerUnit.GetCurrentWeapon().ShowWeapon(ownerUnit.targetObject);
                        }
                    } else {
                        targetObject = ownerUnit.GetRecoveryTarget(range);

                        if (targetObject == null) {
                            targetObject = ownerUnit;
                        }

                        ownerUnit.GetCurrentWeapon().ShowWeapon(targetObject);
                    }
                }
            }
        };

        eventModel.EndEventTrigger = delegate() {
            eventModel.EventTrigger = null;
            eventModel.EndEventTrigger = null;
            SetStateStep(STATE_STEP.STATE_STEP_END);
        };

        if (ownerUnit.GetCurrentWeapon() != null && ownerUnit.GetCurrentWeapon().weaponType != WeaponObject.WeaponType.Throw) {
            if (!isHeal) {
                targetObject = ownerUnit.targetObject;
            } else {
                targetObject = ownerUnit.GetRecoveryTarget(range);

                if (targetObject == null) {
                    targetObject = ownerUnit;
                }
            }

            if (targetObject != null) {
                Vector3 hitPosition = targetObject.cachedTransform.position;

                if (ownerUnit.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Special) {
                    if (ownerUnit.currentCamp == TObject.CampType.Player) {
                        hitPosition.x = Mathf.Min(ownerUnit.rightXPos + range, hitPosition.x);
                    } else {
                        hitPosition.x = Mathf.Max(ownerUnit.leftXPos - range, hitPosition.x);
                    }
                } else {
                    hitPosition = ownerUnit.GetCurrentWeapon().cachedTransform.position;
                }

                ownerUnit.GetCurrentWeapon().HitWeapon(targetObject, hitPosition);
            }
        }

        m_stateTimer = 0;
        m_stateTime = ownerUnit.currFSMMsg.m_stateTotalTime;
        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

    /**
     * State실행 
     */
    public override void OnUpdate() {
        m_stateTimer += Time.deltaTime;
    }

    /**
     * State식별자 설정
     */
    public override void SetStateID() {
        stateID = FSM_STATE.FSM_STATE_ID_ATTACK;
    }

    /**
     * 다음으로 천이할 STATE 판단
     */
    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID) {

        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

        bool bRet = false;

        switch (FSMMsg.m_nInputID) {
            case FSM_INPUT.FSM_INPUT_ID_APPEAR:
                nNextStateID = FSM_STATE.FSM_STATE_ID_APPEAR;
                bRet = true;
                break;
            case FSM_INPUT.FSM_INPUT_ID_IDLE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
                bRet = true;
                break;
            case FSM_INPUT.FSM_INPUT_ID_ATTACK:
                nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
                bRet = true;
                break;
            case FSM_INPUT.FSM_INPUT_ID_MOVE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_MOVE;
                bRet = true;
                break;
            case FSM_INPUT.FSM_INPUT_ID_DIE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_DIE;
                bRet = true;
                break;
            case FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER:
                nNextStateID = FSM_STATE.FSM_STATE_ID_CLIMB;
                bRet = true;
                break;
            case FSM_INPUT.FSM_INPUT_ID_HIT:
                nNextStateID = FSM_STATE.FSM_STATE_ID_HIT;
                bRet = true;
                break;
            case FSM_INPUT.FSM_INPUT_ID_HIDE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
                bRet = true;
                break;
            case FSM_INPUT.FSM_INPUT_ID_BACK_MOVE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_BACK_MOVE;
                bRet = true;
                break;
            case FSM_INPUT.FSM_INPUT_ID_DEFENSE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_DEFENSE;
                bRet = true;
                break;
            case FSM_INPUT.FSM_INPUT_ID_SPECIAL_ATTACK:
                nNextStateID = FSM_STATE.FSM_STATE_ID_SPECIAL_ATTACK;
                bRet = true;
                break;
            case FSM_INPUT.FSM_INPUT_ID_FLY:
                nNextStateID = FSM_STATE.FSM_STATE_ID_FLY;
                bRet = true;
                break;
        }

        if (bRet && attackEffect != null) {
            attackEffect.HideObject();
            attackEffect = null;
        }

        return bRet;
    }
}
