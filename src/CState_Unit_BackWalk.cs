/*
 * Walks a unit back toward its own side and stops it once it is past its base camp. OnEnter turns
 * the unit around and starts the walk animation. OnUpdate moves the unit each frame until it is 10
 * units behind its camp's base, and then marks the step as ended. OnEnd posts a HIDE input to the
 * owner's state machine, and Transition decides which inputs may interrupt the walk.
 */
using UnityEngine;
using TStateBase;

public class CState_Unit_BackWalk : CState_Unit_Base {

    /**
     * Constructor
     */
    public CState_Unit_BackWalk() : base(){
        
    }

    public override void OnEnd() {

        CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_HIDE);
    }

    public override void OnEnter() {

        // Any direction other than Left flips to Left, so the unit reverses from whichever way it
        // faced.
        if (ownerUnit.currentMoveDir == TObject.MoveDir.Left) {
            ownerUnit.SetMoveDir(TObject.MoveDir.Right);
        } else {
            ownerUnit.SetMoveDir(TObject.MoveDir.Left);
        }

        // The sub model, when one exists, gets the same walk clip at the same speed so both layers
        // stay in step.
        modelAnimationManager.CrossFadeAuto (StringList.WALK, true, ownerUnit.moveAnimationSpeed);

        if( subModelAnimationManager)
            subModelAnimationManager.CrossFadeAuto (StringList.WALK, true, ownerUnit.moveAnimationSpeed);

        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

    /**
     * State실행 
     */
    public override void OnUpdate() {

        if(ownerUnit.currentCamp == TObject.CampType.Player)
        {
            // Player units walk toward smaller x: with the player base at x = 0, the walk ends
            // once x drops below -10.
            if( ownerUnit.cachedTransform.position.x < ObjectManager.Instance.playerBaseCamp.cachedTransform.position.x - 10.0f)
            {
                stateStepID = STATE_STEP.STATE_STEP_END;
                return;
            }
        }

        if (ownerUnit.currentCamp == TObject.CampType.Enemy)
        {
            // Enemy units mirror this toward larger x: with the enemy base at x = 50, the walk
            // ends once x exceeds 60.
            if( ownerUnit.cachedTransform.position.x > ObjectManager.Instance.enemyBaseCamp.cachedTransform.position.x + 10.0f)
            {
                stateStepID = STATE_STEP.STATE_STEP_END;
                return;
            }
        }
        
        // Reached only while the unit is still inside its limit; a unit whose camp is neither
        // Player nor Enemy is never stopped here.
        ownerUnit.Move();
    }

    /**
     * State식별자 설정
     */
    public override void SetStateID() {
        stateID = FSM_STATE.FSM_STATE_ID_BACK_MOVE;
    }

    /**
     * 다음으로 천이할 STATE 판단
     */
    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID) {

        // This value is left in the out parameter only when the input is refused and false is
        // returned. MOVE and ATTACK are not among the accepted inputs.
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

        switch (FSMMsg.m_nInputID) {

            case FSM_INPUT.FSM_INPUT_ID_APPEAR: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_APPEAR;
                    return true;
                }

            case FSM_INPUT.FSM_INPUT_ID_IDLE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
                    return true;
                }

            case FSM_INPUT.FSM_INPUT_ID_HIT: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_HIT;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_DIE:
                {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_DIE;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER:
                {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_CLIMB;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_HIDE:
                {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
                    return true;
                }

        }

        return false;
    }
}
