/*
 * Appearance state for a hero. Summon units play a one-shot APPEAR animation on both models and
 * wait in UPDATE2 for the end callback. Other units loop IDLE and wait out the duration carried by
 * the current FSM message. When the state ends, OnEnd picks the next input: attack or defense by
 * attack type if basic actions are allowed, otherwise move if there is horizontal input, otherwise
 * idle.
 */
using UnityEngine;


public class CState_Hero_Appear : CState_Hero_Base 
{
    public CState_Hero_Appear() : base()    {    }

    public override void OnEnd()
    {
        // Heal shares the Nomal branch and sends ATTACK. Any other attack type sends nothing while
        // basic actions are available.
        if(ownerFSM.ownerObject.AvailableBasicAction())
        {
            switch(ownerHero.unitItem.GetAttackType())
            {
                case Lorneren.AttackType.Nomal:
                case Lorneren.AttackType.Heal:
                    // The unit's attackDelay travels with the message as its time argument.
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_ATTACK, ownerHero.unitObjData.attackDelay);
					break;
                case Lorneren.AttackType.Defense:
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DEFENSE, ownerHero.unitObjData.attackDelay);
					break;
			}
		}
		else if(Mathf.Abs(ownerHero.AxisX) > 0)
		{
			CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE);
		}
		else
		{
			CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE);
		}
	}

	public override void OnEnter()
	{
		m_stateTimer = 0;
		// The duration comes from the message that triggered this state; OnUpdate compares the
		// elapsed timer against it.
		m_stateTime = ownerFSM.ownerObject.currFSMMsg.m_stateTotalTime;

        if(ownerHero.unitItem.GetUnitType() == Lorneren.UnitType.Summon)
        {
            modelAnimationManager.CrossFadeAuto(StringList.APPEAR, false, 1, 0);

            if(subModelAnimationManager)
            {
                subModelAnimationManager.CrossFadeAuto(StringList.APPEAR, false, 1, 0);
            }

            // For Heal units the end callback also shows the Bacchus effect before ending the
            // state.
            modelAnimationManager.EndEventTrigger = delegate () {
                if(ownerHero.unitItem.GetAttackType() == Lorneren.AttackType.Heal)
                {
                    ownerHero.ShowBacchusEffect();
                }
                modelAnimationManager.EndEventTrigger = null;
                SetStateStep(STATE_STEP.STATE_STEP_END);
            };

            // UPDATE2 runs the base class's empty OnUpdate2, so the timer below never advances for
            // summons; only the end callback leaves this step.
            stateStepID = STATE_STEP.STATE_STEP_UPDATE2;
        }
        else
        {
            // With a zero duration and either no current weapon or a weapon that can attack, the
            // idle wait is skipped and OnEnd runs in the same frame.
            if (m_stateTime == 0)
            {
				if (ownerHero.GetCurrentWeapon () == null || ownerHero.GetCurrentWeapon ().AvailableAttack ())
				{
					stateStepID = STATE_STEP.STATE_STEP_END;
					OnEnd ();
					return;
				}
			}

            modelAnimationManager.CrossFadeAuto(StringList.IDLE, true, 1, 0);

            if(subModelAnimationManager)
            {
                subModelAnimationManager.CrossFadeAuto(StringList.IDLE, true, 1, 0);
            }

            stateStepID = STATE_STEP.STATE_STEP_UPDATE;
        }
    }

    public override void OnUpdate()
    {
        m_stateTimer += Time.deltaTime;

        // The comparison is strict. With m_stateTime 0.5 and 0.2-second frames, the timer reads
        // 0.2, 0.4 and then 0.6, so the step ends on the third frame.
        if (m_stateTimer > m_stateTime)
        {
            stateStepID = STATE_STEP.STATE_STEP_END;
        }
    }

    public override void SetStateID()
    {
        stateID = FSM_STATE.FSM_STATE_ID_APPEAR;
    }

    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID)
    {
        // APPEAR is accepted, which restarts this state. IDLE and FLY are not listed and return
        // false.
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
            default:
                return false;
        }
    }
}
