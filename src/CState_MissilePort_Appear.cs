/*
 * A missile port appearance state: it plays the TRANSFORM clip and ends when the clip's end event
 * fires, or once m_stateTime has passed. OnEnd then chooses the next action, sending attack or
 * defense when a basic action is available and idle otherwise. Transition accepts a fixed set of
 * inputs and rejects the rest.
 */
using UnityEngine;

public class CState_MissilePort_Appear : CState_MissilePort_Base
{
	public CState_MissilePort_Appear()
	{
	}
	
	public override void OnEnd()
	{
		// Nomal and Heal ports attack and Defense ports defend, each with attackSpeed as the
		// message argument; any other attack type sends nothing.
		if (ownerFSM.ownerObject.AvailableBasicAction()) {
			switch( ownerMissilePort.attackType )
			{
				case Lorneren.AttackType.Nomal: 
				case Lorneren.AttackType.Heal: 
					CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_ATTACK, ownerMissilePort.attackSpeed);
					break;
				case Lorneren.AttackType.Defense:
					CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DEFENSE, ownerMissilePort.attackSpeed);
					break;
			}
		} else {
			CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE);
		}
	}

	public override void OnEnter()
    {
		m_stateTimer = 0;
		m_stateTime = ownerFSM.ownerObject.currFSMMsg.m_stateTotalTime;

		this.modelAnimationManager.CrossFadeAuto (StringList.TRANSFORM);
		// The callback removes itself so it fires once for this clip.
		this.modelAnimationManager.EndEventTrigger = ()=> {
			this.modelAnimationManager.EndEventTrigger = null;
			SetStateStep(STATE_STEP.STATE_STEP_END);
		};

		stateStepID = STATE_STEP.STATE_STEP_UPDATE2;
	}

    public override void OnUpdate()
	{
		// Fallback end: if m_stateTime is 0.8, the step becomes END on the first update after more
		// than 0.8 seconds, even without the clip's end event.
		m_stateTimer += Time.deltaTime;

		if( m_stateTimer > m_stateTime )
		{
			stateStepID = STATE_STEP.STATE_STEP_END;
		}
    }
    
   	public override void SetStateID()
   	{
        stateID = FSM_STATE.FSM_STATE_ID_APPEAR;
	}

    public override bool Transition( CFSMMsg FSMMsg, out FSM_STATE nNextStateID )
    {
		nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
		
		FSM_INPUT nInputID = FSMMsg.m_nInputID;

		// Inputs not listed here, such as APPEAR, FLY or CHANGE_TEAM, are rejected.
		switch( nInputID )
		{	
			case FSM_INPUT.FSM_INPUT_ID_IDLE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
				return true;
			case FSM_INPUT.FSM_INPUT_ID_HIT:
				nNextStateID = FSM_STATE.FSM_STATE_ID_HIT;
				return true;
			case FSM_INPUT.FSM_INPUT_ID_ATTACK:
				nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
				return true;
			case FSM_INPUT.FSM_INPUT_ID_BACK_MOVE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_BACK_MOVE;
				return true;
			case FSM_INPUT.FSM_INPUT_ID_DEFENSE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_DEFENSE;
				return true;
			case FSM_INPUT.FSM_INPUT_ID_SPECIAL_ATTACK:
				nNextStateID = FSM_STATE.FSM_STATE_ID_SPECIAL_ATTACK;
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
