/*
 * Idle state for a missile port's state machine. It loops the idle animation and waits out the
 * total time carried by the message that entered the state. Once that time has passed, it ends
 * only if the owner allows a basic action. On end it queues the next message: an attack timed by
 * the port's attack speed, or another zero-time idle.
 */
using UnityEngine;

public class CState_MissilePort_Idle : CState_MissilePort_Base
{
    public CState_MissilePort_Idle()
    {
    }

    public override void OnEnd()
    {
        // The zero-time idle branch covers basic actions that are blocked at this point.
        // Re-entering idle then retries the check on each frame after the first, because any
        // positive frame time already exceeds 0.
        if (ownerFSM.ownerObject.AvailableBasicAction())
        {
            CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_ATTACK, ownerMissilePort.attackSpeed, null);
        }
        else
        {
            CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, 0f);
        }
    }

    public override void OnEnter()
    {
        m_stateTimer = 0;
        m_stateTime = ownerFSM.ownerObject.currFSMMsg.m_stateTotalTime;

        modelAnimationManager.CrossFadeAuto(StringList.IDLE, true, 1.0f, 0);

        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

    public override void OnUpdate()
    {
        m_stateTimer += Time.deltaTime;

        // If basic actions stay blocked, the state runs past its time and checks again every
        // frame.
        if (m_stateTimer > m_stateTime)
        {
            if (ownerFSM.ownerObject.AvailableBasicAction())
            {
                stateStepID = STATE_STEP.STATE_STEP_END;
            }
        }
    }

    public override void SetStateID()
    {
        stateID = FSM_STATE.FSM_STATE_ID_IDLE;
    }

    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID)
    {
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

        switch (FSMMsg.m_nInputID)
        {
            case FSM_INPUT.FSM_INPUT_ID_ATTACK:
                nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_IDLE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER:
                nNextStateID = FSM_STATE.FSM_STATE_ID_CLIMB;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_HIDE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_CHANGE_TEAM:
                nNextStateID = FSM_STATE.FSM_STATE_ID_CHANGE;
                return true;
        }

        return false;
    }
}
