using UnityEngine;

// 깃발병이 타워에 오른다: 끝나면 타워의 탑승자가 되고 전장에서 빠진다.
public class CState_flag_Unit_Climb : CState_Unit_Base {

    TowerObject m_targetTower;

    /**
     * Constructor
     */
    public CState_flag_Unit_Climb() : base(){

    }

    public override void OnEnd() {

        if (m_targetTower != null && ownerUnit.isLive && m_targetTower.AvailShowLift((FlagUnitObject)ownerUnit)) {
            m_targetTower.SetRider(ownerUnit);

            // 탑승한 깃발병은 풀로 돌아간다: 다시 꺼내져도 같은 유닛(같은 진영, 같은 공격)이라 타워는 그 수치를 그대로 쓴다.
            ObjectManager.Instance.DeactiveUnit(ownerUnit);
        } else {
            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, 0f);
        }

        m_targetTower = null;
    }

    public override void OnEnter() {

        m_targetTower = ((FlagUnitObject)ownerUnit).targetTower;

        modelAnimationManager.CrossFadeAuto (StringList.IDLE, false);

        if (subModelAnimationManager)
            subModelAnimationManager.CrossFadeAuto (StringList.IDLE, false);

        modelAnimationManager.EndEventTrigger = () => {
            modelAnimationManager.EndEventTrigger = null;
            SetStateStep(STATE_STEP.STATE_STEP_END);
        };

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
        stateID = FSM_STATE.FSM_STATE_ID_CLIMB;
    }

    /**
     * 다음으로 천이할 STATE 판단
     */
    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID) {

        nNextStateID = FSM_STATE.FSM_STATE_ID_CLIMB;

        switch (FSMMsg.m_nInputID) {
            case FSM_INPUT.FSM_INPUT_ID_IDLE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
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
        }

        return false;
    }
}
