using UnityEngine;

// 깃발병 대기: 올라갈 타워가 있으면 걸어가고, 없으면 기다린다.
public class CState_flag_Unit_Idle : CState_Unit_Base {

    const float RETARGET_TIME = 0.5f;

    /**
     * Constructor
     */
    public CState_flag_Unit_Idle() : base(){

    }

    protected FlagUnitObject ownerFlagUnit {
        get { return ownerUnit as FlagUnitObject; }
    }

    public override void OnEnd() {

        if (ownerUnit.AvailableClimbTower()) {
            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER, 0f);
        } else {
            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE, 0f);
        }
    }

    public override void OnEnter() {

        m_stateTimer = 0;
        m_stateTime = ownerFSM.ownerObject.currFSMMsg.m_stateTotalTime;

        modelAnimationManager.CrossFadeAuto (StringList.IDLE);

        if (subModelAnimationManager)
            subModelAnimationManager.CrossFadeAuto (StringList.IDLE);

        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

    /**
     * State실행 
     */
    public override void OnUpdate() {
        m_stateTimer += Time.deltaTime;

        if (m_stateTimer > Mathf.Max(m_stateTime, RETARGET_TIME)) {
            m_stateTimer = 0;

            if (ownerFlagUnit.targetTower != null || ownerUnit.GetTargetTower()) {
                stateStepID = STATE_STEP.STATE_STEP_END;
            }
        }
    }

    /**
     * State식별자 설정
     */
    public override void SetStateID() {
        stateID = FSM_STATE.FSM_STATE_ID_IDLE;
    }

    /**
     * 다음으로 천이할 STATE 판단
     */
    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID) {

        nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;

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
