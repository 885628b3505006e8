/*
 * Hidden state for a tower. It does nothing each frame and leaves only on a show input, which
 * returns it to idle.
 */
using UnityEngine;

public class CState_Tower_Hide : CState_Tower_Base
{
    public CState_Tower_Hide()
    {
    }

    public override void OnEnd()
    {
    }

    public override void OnEnter()
    {
        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

    public override void OnUpdate()
    {
    }

    public override void SetStateID()
    {
        stateID = FSM_STATE.FSM_STATE_ID_HIDE;
    }

    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID)
    {
        // Placeholder out value; a false return means no transition takes place.
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

        FSM_INPUT FSMInput = FSMMsg.m_nInputID;

        switch (FSMInput)
        {
            case FSM_INPUT.FSM_INPUT_ID_SHOW:
                nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
                return true;
        }

        return false;
    }

}
