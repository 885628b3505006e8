/*
 * Idle state for a base camp. It loops the IDLE animation and then stays in UPDATE doing nothing.
 * It is left only through Transition, on hit, attack, move, die, climb or hide input.
 */
using UnityEngine;

public class CState_BaseCamp_Idle : CState_BaseCamp_Base 
{
	public CState_BaseCamp_Idle():base()	{	}

	public override void OnEnd()
	{
		
	}
	
	public override void OnEnter()
	{
        spineAnimationManager.CrossFadeAuto(StringList.IDLE, true, 1, 0);
		// Nothing in this class sets END, so OnEnd is never reached through this state's own
		// steps.
		stateStepID = STATE_STEP.STATE_STEP_UPDATE;
	}
	
	public override void OnUpdate()
	{
		
	}

    public override void SetStateID()
	{
		stateID = FSM_STATE.FSM_STATE_ID_IDLE;
	}

	public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID)
	{
		nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

		// IDLE is not listed, so an IDLE input returns false while already idle.
		switch (FSMMsg.m_nInputID)
		{
			case FSM_INPUT.FSM_INPUT_ID_HIT:
				nNextStateID = FSM_STATE.FSM_STATE_ID_HIT;
				return true;
            case FSM_INPUT.FSM_INPUT_ID_ATTACK:
                nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
                return true;
			case FSM_INPUT.FSM_INPUT_ID_MOVE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_MOVE;
				return true;
            case FSM_INPUT.FSM_INPUT_ID_DIE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_DIE;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER:
                nNextStateID = FSM_STATE.FSM_STATE_ID_CLIMB;
                return true;
			case FSM_INPUT.FSM_INPUT_ID_HIDE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
				return true;
            default:
			    return false;
		}
	}	
}
