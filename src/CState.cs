/*
 * Base for one state of a finite state machine. Each state holds its own ID, the CFSM that owns it
 * and a step value. Update runs the hook that matches the current step. Subclasses move between
 * steps by assigning stateStepID inside their hooks, so Update must be called repeatedly for a
 * state to go from enter to update to end.
 */
using UnityEngine;

public abstract class CState
{		
	private CFSM m_OwnerFSM;	
	/// <summary>
	/// Elapsed time and target duration for subclasses that time a step; the base class never reads
	/// them.
	/// </summary>
	protected float m_stateTimer;	
	protected float m_stateTime;		

	private FSM_STATE m_nStateID = FSM_STATE.FSM_STATE_ID_IDLE;	
	public FSM_STATE stateID
	{	
		get{ return m_nStateID; }	
		set{ m_nStateID = value; }	
	}
	
	private STATE_STEP m_nStateStepID = STATE_STEP.STATE_STEP_ENTER;	
	public STATE_STEP stateStepID	
	{	
		get{ return m_nStateStepID; }	
		set{ m_nStateStepID = value; }
	}

	public CFSM ownerFSM
	{	
		get{ return m_OwnerFSM; }	
		set{ m_OwnerFSM = value; }	
	}			

	/// <summary>
	/// The step is reset to ENTER before the subclass's SetStateID runs. SetStateID is a virtual
	/// call made from this constructor, so it runs before the subclass constructor body.
	/// </summary>
	public CState()
	{
		Init();
		SetStateID();
    }
        
	public void Init()	
	{
		m_nStateStepID = STATE_STEP.STATE_STEP_ENTER;
    }		

	public virtual void OnEnter2()
	{
	}
	
	public virtual void OnUpdate2()
	{
	}
	
	public abstract void OnEnd();		
	
	public abstract void OnEnter();		
	
	public abstract void OnUpdate();		

	public abstract void SetStateID();		
	
	public abstract bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID);		

	/// <summary>
	/// Runs one hook per call. A hook that changes the step only takes effect on the next call.
	/// </summary>
	public void Update()	
	{
		switch (m_nStateStepID)
		{
			case STATE_STEP.STATE_STEP_ENTER:
				OnEnter();
				break;
			case STATE_STEP.STATE_STEP_UPDATE:
				OnUpdate();
				break;
			case STATE_STEP.STATE_STEP_END:
				OnEnd();
				break;
			case STATE_STEP.STATE_STEP_ENTER2:
				OnEnter2();
				break;
			case STATE_STEP.STATE_STEP_UPDATE2:
				OnUpdate2();
				break;
		}		
	}			

	public void SetStateStep(STATE_STEP stateStep)	
	{
		m_nStateStepID = stateStep;
	}
}
