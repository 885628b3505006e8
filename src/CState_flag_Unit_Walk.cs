using UnityEngine;

// 깃발병 이동: 목표 타워 앞까지 걸어가서 사다리가 올라오면 오른다.
public class CState_flag_Unit_Walk : CState_Unit_Base {

    /**
     * Constructor
     */
    public CState_flag_Unit_Walk() : base(){

    }

    protected FlagUnitObject ownerFlagUnit {
        get { return ownerUnit as FlagUnitObject; }
    }

    public override void OnEnd() {

        if (ownerUnit.AvailableClimbTower()) {
            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER, 0f);
        } else {
            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, 0f);
        }
    }

    public override void OnEnter() {

        if (ownerFlagUnit.targetTower == null && !ownerUnit.GetTargetTower()) {
            stateStepID = STATE_STEP.STATE_STEP_END;
            OnEnd();
            return;
        }

        _SetMoveDir();

        modelAnimationManager.CrossFadeAuto (StringList.WALK, true, ownerUnit.moveAnimationSpeed);

        if (subModelAnimationManager)
            subModelAnimationManager.CrossFadeAuto (StringList.WALK, true, ownerUnit.moveAnimationSpeed);

        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

    void _SetMoveDir() {
        if (ownerFlagUnit.targetTower == null)
            return;

        if (ownerFlagUnit.targetTower.cachedTransform.position.x >= ownerUnit.cachedTransform.position.x) {
            ownerUnit.SetMoveDir(TObject.MoveDir.Right, true);
        } else {
            ownerUnit.SetMoveDir(TObject.MoveDir.Left, true);
        }
    }

    /**
     * State실행 
     */
    public override void OnUpdate() {

        if (ownerFlagUnit.targetTower == null) {
            stateStepID = STATE_STEP.STATE_STEP_END;
            return;
        }

        if (ownerFlagUnit.GetDistanceToTower() < 0.1f) {
            // 타워 앞에서 사다리를 기다린다.
            if (ownerUnit.AvailableClimbTower()) {
                stateStepID = STATE_STEP.STATE_STEP_END;
            }
            return;
        }

        _SetMoveDir();
        ownerUnit.Move();
    }

    /**
     * State식별자 설정
     */
    public override void SetStateID() {
        stateID = FSM_STATE.FSM_STATE_ID_MOVE;
    }

    /**
     * 다음으로 천이할 STATE 판단
     */
    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID) {

        nNextStateID = FSM_STATE.FSM_STATE_ID_MOVE;

        switch (FSMMsg.m_nInputID) {
            case FSM_INPUT.FSM_INPUT_ID_IDLE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_MOVE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_MOVE;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_CLIMB;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_HIT: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_HIT;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_DIE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_DIE;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_HIDE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_FLY: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_FLY;
                    return true;
                }
        }

        return false;
    }
}
