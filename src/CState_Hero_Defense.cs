/*
 * Defense stance for a hero. It loops DEFENSE on both models, grants super armor for the duration
 * carried by the triggering message, and counts time in UPDATE. It ends on horizontal input, when
 * the timer passes the duration, or when basic actions become unavailable. OnEnd then sends MOVE
 * on horizontal input, otherwise IDLE with the leftover time.
 */
using UnityEngine;


public class CState_Hero_Defense : CState_Hero_Base 
{
    public CState_Hero_Defense() : base()    {    }

    public override void OnEnd()
    {
        if (Mathf.Abs(ownerHero.AxisX) > 0)
        {
            CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE);
        }
        else
        {
            // If basic actions are lost at 0.3 of a 1.0 duration, IDLE receives 0.7. On timeout
            // the difference is negative, so 0 is sent.
            CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, Mathf.Max(m_stateTime - m_stateTimer, 0));
        }        
    }

	public override void OnEnter()
	{
		modelAnimationManager.CrossFadeAuto(StringList.DEFENSE, true, 1f, 0);

        if(subModelAnimationManager)
        {
            subModelAnimationManager.CrossFadeAuto(StringList.DEFENSE, true, 1f, 0);
        }

        m_stateTimer = 0;
        m_stateTime = ownerHero.currFSMMsg.m_stateTotalTime;
        // Super armor covers the full stance duration and is granted once on entry, not renewed in
        // OnUpdate.
        ownerHero.StartSuperArmor(m_stateTime);
        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
	}

	public override void OnUpdate()
	{
		m_stateTimer += Time.deltaTime;

		// Checked every frame after the timer advances; any one of the three conditions ends the
		// stance.
		if (Mathf.Abs(ownerHero.AxisX) > 0 || m_stateTimer > m_stateTime || !ownerFSM.ownerObject.AvailableBasicAction())
		{
			stateStepID = STATE_STEP.STATE_STEP_END;
		}
    }

	public override void SetStateID()
	{
		stateID = FSM_STATE.FSM_STATE_ID_DEFENSE;
	}

	public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID)	
	{			
		// Accepts the same twelve inputs as the attack state; anything else returns false.
		nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
		
		switch (FSMMsg.m_nInputID)
		{				
			case FSM_INPUT.FSM_INPUT_ID_APPEAR:
				nNextStateID = FSM_STATE.FSM_STATE_ID_APPEAR;
				return true;
			case FSM_INPUT.FSM_INPUT_ID_IDLE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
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
			case FSM_INPUT.FSM_INPUT_ID_HIT:
				nNextStateID = FSM_STATE.FSM_STATE_ID_HIT;
				return true;
			case FSM_INPUT.FSM_INPUT_ID_HIDE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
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
			case FSM_INPUT.FSM_INPUT_ID_FLY:
				nNextStateID = FSM_STATE.FSM_STATE_ID_FLY;
				return true;
			default:
				return false;
		}
	}		
	
}
