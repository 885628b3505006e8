using UnityEngine;

public class CState_Unit_Walk : CState_Unit_Base {

    /**
     * Constructor
     */
    public CState_Unit_Walk() : base(){

    }

    // 공격 대상이 사거리에 들어오면 Idle 로 넘겨서 공격/특수공격/방어를 고르게 한다.
    public override void OnEnd() {

        CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, 0f);
    }

    public override void OnEnter() {

        ownerUnit.SetDefaultMoveDir();

        modelAnimationManager.CrossFadeAuto (StringList.WALK, true, ownerUnit.moveAnimationSpeed);

        if (subModelAnimationManager)
            subModelAnimationManager.CrossFadeAuto (StringList.WALK, true, ownerUnit.moveAnimationSpeed);

        m_stateTimer = 0;
        m_stateTime = ownerUnit.currFSMMsg.m_stateTotalTime;

        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

    /**
     * State실행 
     */
    public override void OnUpdate() {
        m_stateTimer += Time.deltaTime;

        if (ownerFSM.ownerObject.AvailableBasicAction()) {
            stateStepID = STATE_STEP.STATE_STEP_END;
            return;
        }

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
            case FSM_INPUT.FSM_INPUT_ID_ATTACK: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_BACK_MOVE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_BACK_MOVE;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_DEFENSE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_DEFENSE;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_SPECIAL_ATTACK: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_SPECIAL_ATTACK;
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
            case FSM_INPUT.FSM_INPUT_ID_FLY: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_FLY;
                    return true;
                }
        }

        return false;
    }
}
