/*
 * Carries a unit along with a wind storm from the opposing camp. OnEnter disables the unit's
 * circle collider, hides bullets of weapons that are not thrown, and plays the hit animation.
 * OnUpdate moves the unit by the opposing storm's moveDistance every frame until that storm is
 * gone. OnEnd restores the collider and picks the next input based on whether the unit survived
 * and can act. The storm references on ObjectManager decide how long the flight lasts.
 */
using UnityEngine;
using TStateBase;

public class CState_Unit_Fly : CState_Unit_Base {

    /**
     * Constructor
     */
    public CState_Unit_Fly() : base(){

    }

    public override void OnEnd() {

        // The collider is re-enabled before the live or dead branch runs, undoing the change made
        // in OnEnter.
        if( ownerUnit.cachedCircleCollider2D)
            ownerUnit.cachedCircleCollider2D.enabled = true;

        if (ownerUnit.isLive) {

            if (ownerFSM.ownerObject.AvailableBasicAction()) {

                // Non-Special units are sent ATTACK with their attackDelay; Special units are sent
                // IDLE with 0.6 instead.
                if (ownerUnit.unitItem.unitData.unitType != Lorneren.UnitType.Special) {
                    CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_ATTACK, ownerUnit.unitObjData.attackDelay);
                } else {
                    CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, 0.6f);
                }
            } else {
                // A unit that cannot use basic actions is sent back to moving.
                CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE);
            }

            // Super armor is granted to every surviving unit when the flight ends, whichever input
            // was sent.
            ownerUnit.StartSuperArmor(ownerUnit.unitObjData.superArmorTime);
        } else {
            // A unit that died during the flight has its model hidden before the DIE input is
            // posted.
            ownerUnit.HideModel();
            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DIE);
        }
    }

    public override void OnEnter() {
        m_stateTimer = 0;
        m_stateTime = ownerUnit.currFSMMsg.m_stateTotalTime;
        // Disabling the collider keeps the unit out of 2D physics contacts for the whole flight.
        if (ownerUnit.cachedCircleCollider2D)
            ownerUnit.cachedCircleCollider2D.enabled = false;

        // Thrown weapons keep their bullets; any other weapon type has its bullets hidden.
        if (ownerUnit.GetCurrentWeapon () != null && ownerUnit.GetCurrentWeapon().weaponType != WeaponObject.WeaponType.Throw) {
            ownerUnit.GetCurrentWeapon ().HideBullets();
        }

        // The hit clip is started only if track 0 is empty or playing an animation not named
        // "hit". A unit already showing that animation continues it without a restart.
        if (modelAnimationManager.spineAnimationState.GetCurrent(0) == null 
                || modelAnimationManager.spineAnimationState.GetCurrent(0).Animation.Name != "hit") {
            modelAnimationManager.CrossFadeAuto (StringList.HIT, false);
            if(subModelAnimationManager)
                subModelAnimationManager.CrossFadeAuto (StringList.HIT, false);
        }
        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
  
    }

    /**
     * State실행 
     */
    public override void OnUpdate() {

        // A player unit is pushed by the enemy storm and an enemy unit by the player storm. The
        // return keeps the step in UPDATE while that storm exists.
        if (ownerUnit.currentCamp == TObject.CampType.Player && ObjectManager.Instance.enemyWindStorm != null ) {
            ownerUnit.Move (ObjectManager.Instance.enemyWindStorm.moveDistance);
            return;
        }

        if (ownerUnit.currentCamp == TObject.CampType.Enemy && ObjectManager.Instance.playerWindStorm != null ) {
            ownerUnit.Move (ObjectManager.Instance.playerWindStorm.moveDistance);
            return;
        }

        // Reached when the opposing storm is null, or when the camp matches neither check. In
        // either case the flight ends on that frame.
        stateStepID = STATE_STEP.STATE_STEP_END;
    }

    /**
     * State식별자 설정
     */
    public override void SetStateID() {
        stateID = FSM_STATE.FSM_STATE_ID_FLY;
    }

    /**
     * 다음으로 천이할 STATE 판단
     */
    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID) {

        // This value is kept in the out parameter only when false is returned. APPEAR and HIT are
        // refused while flying, and FLY itself is not listed.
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
        }

        return false;
    }
}
