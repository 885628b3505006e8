/*
 * Retreat state for a hero. On entry it turns the hero to face the other way and loops WALK at the
 * hero's move animation speed. It then moves every frame until it is more than 10 units behind its
 * own base camp, left of the player camp or right of the enemy camp, and OnEnd sends HIDE. Heroes
 * of any other camp keep moving, with no stop condition in this state.
 */
using UnityEngine;


public class CState_Hero_BackWalk : CState_Hero_Base 
{	
	public CState_Hero_BackWalk() : base()	{	}

	public override void OnEnd()
	{
		// HIDE is accepted by this state's Transition and maps to the hide state.
		CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_HIDE);
	}

	public override void OnEnter()
	{
		// Any direction other than Left becomes Left.
		if (ownerHero.currentMoveDir == TObject.MoveDir.Left)
		{
			ownerHero.SetMoveDir(TObject.MoveDir.Right, false);
		}
		else
		{
			ownerHero.SetMoveDir(TObject.MoveDir.Left, false);
		}

		modelAnimationManager.CrossFadeAuto(StringList.WALK, true, ownerHero.moveAnimationSpeed, 0);

        if(subModelAnimationManager)
        {
            subModelAnimationManager.CrossFadeAuto(StringList.WALK, true, ownerHero.moveAnimationSpeed, 0);
        }

		stateStepID = STATE_STEP.STATE_STEP_UPDATE;
	}

	public override void OnUpdate()
    {
        if (ownerHero.currentCamp == TObject.CampType.Player)
        {
            // A player hero stops once its x falls below the player camp's x minus 10; with the
            // camp at 0, that is x < -10.
            if (ownerHero.cachedTransform.position.x < ObjectManager.Instance.playerBaseCamp.cachedTransform.position.x - 10f)
            {
                stateStepID = STATE_STEP.STATE_STEP_END;
            }
            else
            {
                ownerHero.Move();
            }
        }
        else if (ownerHero.currentCamp == TObject.CampType.Enemy)
        {
            // An enemy hero stops once its x exceeds the enemy camp's x plus 10; with the camp at
            // 50, that is x > 60.
            if (ownerHero.cachedTransform.position.x > ObjectManager.Instance.enemyBaseCamp.cachedTransform.position.x + 10f)
            {
                stateStepID = STATE_STEP.STATE_STEP_END;
            }
            else
            {
                ownerHero.Move();
            }
        }
        else
        {
            ownerHero.Move();
        }
	}

	public override void SetStateID()
	{
		stateID = FSM_STATE.FSM_STATE_ID_BACK_MOVE;
	}

	public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID)	
	{			
		nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
		
		switch (FSMMsg.m_nInputID)
		{				
			case FSM_INPUT.FSM_INPUT_ID_APPEAR:
				nNextStateID = FSM_STATE.FSM_STATE_ID_APPEAR;
				return true;
			case FSM_INPUT.FSM_INPUT_ID_IDLE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
				return true;
			case FSM_INPUT.FSM_INPUT_ID_HIT:
				nNextStateID = FSM_STATE.FSM_STATE_ID_HIT;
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
