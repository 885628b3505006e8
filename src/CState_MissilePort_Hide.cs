/*
 * A missile port hide state: it plays the REVERSE clip, and when the clip's end event sets END,
 * OnEnd calls HideMissilePort once per entry. Only APPEAR and IDLE are accepted as transitions.
 */
using UnityEngine;

public class CState_MissilePort_Hide : CState_MissilePort_Base
{
	/// <summary>
	/// Reset on each entry, so HideMissilePort runs at most once per visit even if OnEnd is called
	/// again.
	/// </summary>
	bool isHide = false;

	public CState_MissilePort_Hide()
	{
	}
	
	public override void OnEnd()
	{
		if (isHide == false) {
			ownerMissilePort.HideMissilePort();
			isHide = true;
		}
	}
	
	public override void OnEnter()
    {
		m_stateTimer = 0;
		m_stateTime = ownerFSM.ownerObject.currFSMMsg.m_stateTotalTime;

		isHide = false;
		
		this.modelAnimationManager.CrossFadeAuto (StringList.REVERSE);
		// The callback clears itself before ending the state, so later clips do not re-trigger it.
		this.modelAnimationManager.EndEventTrigger = ()=> {
			this.modelAnimationManager.EndEventTrigger = null;
			SetStateStep(STATE_STEP.STATE_STEP_END);
		};

		stateStepID = STATE_STEP.STATE_STEP_UPDATE2;
    }

    public override void OnUpdate()
	{
    }
    
   	public override void SetStateID()
     {
        stateID = FSM_STATE.FSM_STATE_ID_HIDE;
	}
	
    public override bool Transition( CFSMMsg FSMMsg, out FSM_STATE nNextStateID )
    {
		nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
		
		FSM_INPUT nInputID = FSMMsg.m_nInputID;
		
		switch( nInputID )
		{	
			case FSM_INPUT.FSM_INPUT_ID_APPEAR:
				nNextStateID = FSM_STATE.FSM_STATE_ID_APPEAR;
				return true;
			case FSM_INPUT.FSM_INPUT_ID_IDLE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
				return true;
			default:
				return false;
		}
    }
}
