/*
 * Takes a hero out of play. On entry it deactivates the unit through the object manager and hides
 * its map icon if one exists. It then does no per-frame work until an appear or idle input brings
 * it back.
 */
using UnityEngine;
using Spine.Unity;
using Lorneren;
public class CState_Hero_Hide : CState_Hero_Base
{
    public CState_Hero_Hide()
        : base()
    {

    }
    public override void OnEnd()
    {
        
    }
    public override void OnEnter()
    {
        ObjectManager.Instance.DeactiveUnit(ownerHero);
		if(ownerHero.mapIcon != null)
			ownerHero.mapIcon.Hide();
		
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
        // Only appear and idle inputs leave this state; any other input returns false.
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
        switch (FSMMsg.m_nInputID)
        {
            case FSM_INPUT.FSM_INPUT_ID_APPEAR:
                nNextStateID = FSM_STATE.FSM_STATE_ID_APPEAR;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_IDLE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
                return true;
            
            default:
                break;
        }
        return false;
    }
}
