/*
 * Keeps a hero in a looping idle animation until it has something else to do, then sends the
 * matching input. OnEnter and OnUpdate each decide when to leave. In the stage's Ready state the
 * hero just idles. Otherwise an auto hero leaves when it must run away or has a usable weapon, and
 * a manual hero leaves when it can attack or has horizontal input. OnEnd turns that into an
 * attack, defense, move or idle input, based on the unit's attack type and the same checks.
 * OnEnter calls OnEnd itself when it decides to leave immediately.
 */
using UnityEngine;
using Spine.Unity;
using Lorneren;
public class CState_Hero_Idle : CState_Hero_Base
{
    public CState_Hero_Idle()
        : base()
    {

    }
    public override void OnEnd()
    {
        if (ownerHero.isAuto)
        {
			// Running away takes priority: when RuneAwayCheck is true, the else branch sends move
			// even if an attack would be possible.
			if(!ObjectManager.Instance.RuneAwayCheck(ownerHero)
				&& ownerFSM.ownerObject.AvailableBasicAction())
            {
				// Only the normal, heal and defense attack types send anything; any other attack
				// type leaves OnEnd without sending an input.
				switch(ownerHero.unitItem.GetAttackType())
				{
				case AttackType.Nomal :
				case AttackType.Heal:
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_ATTACK, ownerHero.unitObjData.attackDelay);
                    break;
				case AttackType.Defense:
					CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DEFENSE, ownerHero.unitObjData.attackDelay);
					break;
				}
                
            }
            else
            {
                CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE);
            }

        }
        else
        {
            // A manual hero attacks or defends first if it can, otherwise walks on any horizontal
            // input, and otherwise asks for idle again.
            if (ownerFSM.ownerObject.AvailableBasicAction())
			{
				switch(ownerHero.unitItem.GetAttackType())
				{
				case AttackType.Nomal:
				case AttackType.Heal:
					CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_ATTACK, ownerHero.unitObjData.attackDelay);
					break;
				case AttackType.Defense:
					CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DEFENSE, ownerHero.unitObjData.attackDelay);
					break;
				}


			}
			else if (Mathf.Abs(ownerHero.AxisX) > 0)
			{
				CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE);
			}
			else
			{
				CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE);
			}
        }


    }
    public override void OnEnter()
    {
		m_stateTimer = 0f;
		// The duration comes from the message that entered this state and is checked only by the
		// manual-hero test below.
		m_stateTime = ownerFSM.ownerObject.currFSMMsg.m_stateTotalTime;
        //편집 중에는 idle는 돌아야 한다.
        if (StageManager.Instance.currentState == StageManager.StageState.Ready)
        {
			// No run-away, weapon or input check is made here, so the hero waits whatever it could
			// otherwise do.
			modelAnimationManager.CrossFadeAuto(StringList.IDLE, true, 1f);
			if (subModelAnimationManager)
            {
				subModelAnimationManager.CrossFadeAuto(StringList.IDLE, true, 1f);
            }
            stateStepID = STATE_STEP.STATE_STEP_UPDATE;
            return;
        }


        if (ownerHero.isAuto)
        {
            if (ObjectManager.Instance.RuneAwayCheck(ownerHero))
            {
                // The step is set to end and OnEnd is called directly, so the move input is sent
                // during entry without starting the idle animation.
                stateStepID = STATE_STEP.STATE_STEP_END;
                OnEnd();
                return;

            }
            else
            {
				modelAnimationManager.CrossFadeAuto(StringList.IDLE, true, 1f);
				if (subModelAnimationManager)
                {
					subModelAnimationManager.CrossFadeAuto(StringList.IDLE, true, 1f);
                }
                stateStepID = STATE_STEP.STATE_STEP_UPDATE;
                return;
            }
              
            
        }
        else
        {
			// && binds tighter than ||, so this reads as (zero duration and usable weapon and
			// basic action) or horizontal input. For example, duration 0, a usable weapon, a basic
			// action and AxisX 0 give true, so the hero leaves at once. Duration 0.6 with AxisX 0
			// stays idle. Any non-zero AxisX leaves whatever the duration.
			if (m_stateTime == 0 && ownerHero.AvailbleWeapon() && ownerFSM.ownerObject.AvailableBasicAction()
			    || Mathf.Abs(ownerHero.AxisX) > 0)
            {
                stateStepID = STATE_STEP.STATE_STEP_END;
                OnEnd();
                return;
            }
            else
            {
				modelAnimationManager.CrossFadeAuto(StringList.IDLE, true, 1f);
				if (subModelAnimationManager)
                {
					subModelAnimationManager.CrossFadeAuto(StringList.IDLE, true, 1f);
                }
                stateStepID = STATE_STEP.STATE_STEP_UPDATE;
                return;
            }
        }
        

    }
    public override void OnUpdate()
    {
        //편집 중에는 기본 처리
        if (StageManager.Instance.currentState == StageManager.StageState.Ready)
        {
            //패스
            return;
        }
		// The timer advances only outside Ready and only while this state is being updated.
		m_stateTimer += Time.deltaTime;

        if (ownerHero.isAuto)
        {
			//타워 언덕 체크 : 언덕으로 올라가야 할 경우 상태 종료
			if(ObjectManager.Instance.RuneAwayCheck(ownerHero))
			{
				stateStepID = STATE_STEP.STATE_STEP_END;
			}//does not run away, but dangerous
			else if(ownerHero.isDangerous())
			{
				//do availiable thing
				if (ownerHero.AvailbleWeapon() && ownerFSM.ownerObject.AvailableBasicAction())
	            {
	                stateStepID = STATE_STEP.STATE_STEP_END;
	                
	            }
			}//normal
			else
			{
				
				if (ownerHero.AvailbleWeapon())
				{
					stateStepID = STATE_STEP.STATE_STEP_END;
					
				}
			}
            
        }
        else
        {
			// This is the same check as in OnEnter without the zero-duration condition, so after
			// entry a manual hero leaves as soon as it can act or gets horizontal input.
			if (ownerHero.AvailbleWeapon() && ownerFSM.ownerObject.AvailableBasicAction()
                || Mathf.Abs(ownerHero.AxisX) > 0)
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
        // Inputs without a case return false and leave the preset attack value in the out
        // parameter.
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
        switch (FSMMsg.m_nInputID)
        {
            case FSM_INPUT.FSM_INPUT_ID_APPEAR:
                nNextStateID = FSM_STATE.FSM_STATE_ID_APPEAR;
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
            case FSM_INPUT.FSM_INPUT_ID_FLY:
                nNextStateID = FSM_STATE.FSM_STATE_ID_FLY;
                return true;
            default:
                break;
        }
        return false;
    }
}
