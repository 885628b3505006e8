/*
 * Plays a unit's hit reaction with knockback and then routes the unit onward. OnEnter picks the
 * hit clip, or idle if the model lacks one, and starts knockback for most of that clip's length.
 * It also registers a one-shot end-of-animation callback that ends the step. OnEnd stops the
 * knockback and sends ATTACK, IDLE, MOVE or DIE depending on whether the unit is alive and can
 * act. OnUpdate is empty, so the callback or an accepted input drives the exit.
 */
using UnityEngine;
using TStateBase;

public class CState_Unit_Hit : CState_Unit_Base {

    /**
     * Constructor
     */
    public CState_Unit_Hit() : base(){

    }

    public override void OnEnd() {

        // Knockback is stopped before any follow-up input is sent, whether the unit lived or died.
        ownerUnit.EndKnockback();

        if (ownerUnit.isLive) {

            if (ownerFSM.ownerObject.AvailableBasicAction()) {

                // Routing matches the end of a flight: non-Special units get ATTACK with
                // attackDelay, and Special units get IDLE with 0.6.
                if (ownerUnit.unitItem.unitData.unitType != Lorneren.UnitType.Special) {
                    CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_ATTACK, ownerUnit.unitObjData.attackDelay);
                } else {
                    CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, 0.6f);
                }

            } else {
                CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE);
            }

            ownerUnit.StartSuperArmor(ownerUnit.unitObjData.superArmorTime);
        } else {

            // For a dead unit, the map icon is updated first; then the model is hidden and DIE is
            // posted.
            if (ownerUnit.mapIcon != null) {
                ownerUnit.mapIcon.Die();
            }

            ownerUnit.HideModel();
            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DIE);
        }
    }

    public override void OnEnter() {

        if (ownerUnit.GetCurrentWeapon () != null && ownerUnit.GetCurrentWeapon().weaponType != WeaponObject.WeaponType.Throw) {
            ownerUnit.GetCurrentWeapon ().HideBullets();
        }

        // Models without a hit clip fall back to idle, so the end callback and the knockback below
        // still have a track to measure.
        if( modelAnimationManager.AvailableAnimtion(StringList.HIT) )
        {
            modelAnimationManager.CrossFadeAuto (StringList.HIT, false);

            if( subModelAnimationManager)
                subModelAnimationManager.CrossFadeAuto (StringList.HIT, false);
        }else
        {
            modelAnimationManager.CrossFadeAuto (StringList.IDLE, false);
            if( subModelAnimationManager)
                subModelAnimationManager.CrossFadeAuto (StringList.IDLE, false);
        }

        // The callback clears itself before ending the step, so it fires once. A later clip ending
        // on the same manager does not call SetStateStep on this state again.
        modelAnimationManager.EndEventTrigger = delegate {
            modelAnimationManager.EndEventTrigger = null;
            SetStateStep(STATE_STEP.STATE_STEP_END);    
            };

        // Knockback lasts 90% of the current track's end time, read after the crossfade: a 0.5 s
        // clip gives 0.45 s.
        ownerUnit.Knockback(modelAnimationManager.currentTrack.endTime * 0.9f);
        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

    /**
     * State실행 
     */
    public override void OnUpdate() {
    
    }

    /**
     * State식별자 설정
     */
    public override void SetStateID() {
        stateID = FSM_STATE.FSM_STATE_ID_HIT;
    }

    /**
     * 다음으로 천이할 STATE 판단
     */
    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID) {

        // This value is kept in the out parameter only when false is returned. APPEAR is refused,
        // while FLY is accepted and can interrupt the hit.
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

        switch (FSMMsg.m_nInputID) {

            case FSM_INPUT.FSM_INPUT_ID_IDLE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
                    return true;
                 }
            case FSM_INPUT.FSM_INPUT_ID_ATTACK: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
                    return true;
                    }
            case FSM_INPUT.FSM_INPUT_ID_MOVE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_MOVE;
                    return true;
                    }
            case FSM_INPUT.FSM_INPUT_ID_DIE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_DIE;
                    return true;
                    }
            case FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_CLIMB;
                    return true;
                    }

            case FSM_INPUT.FSM_INPUT_ID_HIDE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
                    return true;
                    }
            case FSM_INPUT.FSM_INPUT_ID_BACK_MOVE:
                {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_BACK_MOVE;
                    return true;
                }

            case FSM_INPUT.FSM_INPUT_ID_DEFENSE:
                {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_DEFENSE;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_SPECIAL_ATTACK:
                {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_SPECIAL_ATTACK;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_FLY:
                {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_FLY;
                    return true;
                }

        }

        return false;
    }
}
