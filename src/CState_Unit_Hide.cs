/*
 * Takes a unit out of play: OnEnter deactivates it through ObjectManager and hides its map icon.
 * Afterwards only APPEAR or IDLE inputs are accepted to bring it back, and OnEnd and OnUpdate do
 * nothing.
 */
using UnityEngine;
using TStateBase;

public class CState_Unit_Hide : CState_Unit_Base {

    /**
     * Constructor
     */
    public CState_Unit_Hide() : base(){

    }

    public override void OnEnd() {
    }

    public override void OnEnter() {

        ObjectManager.Instance.DeactiveUnit (ownerUnit);

        // Units without a map icon skip this step.
        if (ownerUnit.mapIcon != null) {
            ownerUnit.mapIcon.Hide();
        }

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
        stateID = FSM_STATE.FSM_STATE_ID_HIDE;
    }

    /**
     * 다음으로 천이할 STATE 판단
     */
    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID) {

        // This value is kept in the out parameter only when false is returned. Every input except
        // APPEAR and IDLE, including DIE and HIT, is refused while hidden.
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
        }

        return false;
    }
}
