/*
 * Appearance state for a unit. Summons play a one-shot appear animation on the main model and on
 * the sub model if present. They end on the animation's end event, where Heal units also show an
 * extra effect. Other units loop idle and end once the entering message's time has passed and
 * their weapon, if any, can attack; with zero time and a ready weapon they end at once. On end a
 * random roll against the special-attack rate picks special or normal behaviour, and the attack
 * type picks an attack or defense message; a unit without basic actions moves instead.
 */
using Lorneren;
using UnityEngine;

public class CState_Unit_Appear : CState_Unit_Base
{
    public CState_Unit_Appear()
    {
    }

    public override void OnEnd()
    {
        if (ownerFSM.ownerObject.AvailableBasicAction())
        {
            // A roll below specialAttackRate picks the special branch. For example, with a rate of
            // 30, a roll of 12 goes special and a roll of 45 does not.
            if (Util.Rand(0, 99) < ownerUnit.objectData.specialAttackRate)
            {
                // Nomal and Heal both send the special attack input. Types other than Nomal, Heal
                // and Defense send no message from this branch.
                switch (ownerUnit.unitItem.GetSpecialAttackType())
                {
                case AttackType.Nomal:
                case AttackType.Heal:
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_SPECIAL_ATTACK, ownerUnit.unitObjData.attackDelay);
                    break;
                case AttackType.Defense:
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DEFENSE, ownerUnit.unitObjData.attackDelay);
                    break;

                }
            }
            else
            {
                // Same mapping with the unit's regular attack type, but Nomal and Heal send the
                // plain attack input.
                switch (ownerUnit.unitItem.GetAttackType())
                {
                case AttackType.Nomal:
                case AttackType.Heal:
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_ATTACK, ownerUnit.unitObjData.attackDelay);
                    break;
                case AttackType.Defense:
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DEFENSE, ownerUnit.unitObjData.attackDelay);
                    break;
                }
            }
        }
        else
        {
            CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE, 0f);
        }
    }

    public override void OnEnter()
    {
        m_stateTimer = 0;
        m_stateTime = ownerFSM.ownerObject.currFSMMsg.m_stateTotalTime;

        if (ownerUnit.unitItem.GetUnitType() == UnitType.Summon)
        {
            modelAnimationManager.CrossFadeAuto(StringList.APPEAR, false, 1.0f, 0);

            if (subModelAnimationManager)
            {
                subModelAnimationManager.CrossFadeAuto(StringList.APPEAR, false, 1.0f, 0);
            }
            modelAnimationManager.EndEventTrigger = () =>
            {
                if(ownerUnit.unitItem.GetAttackType() == AttackType.Heal){
                    ownerUnit.ShowBacchusEffect();
                }

                modelAnimationManager.EndEventTrigger = null;
                SetStateStep(STATE_STEP.STATE_STEP_END);
            };

            // Summons use a step apart from the timed path below; their end comes from the
            // animation's end event.
            stateStepID = STATE_STEP.STATE_STEP_UPDATE2;
        }
        else
        {
            // With zero time and a ready or absent weapon, the idle animation is skipped. The step
            // is set to END and OnEnd runs directly, so the next message goes out at once.
            if(m_stateTime == 0)
            {
                // A unit with no current weapon counts as ready to attack.
                if(ownerUnit.GetCurrentWeapon() == null || ownerUnit.GetCurrentWeapon().AvailableAttack())
                {
                    stateStepID = STATE_STEP.STATE_STEP_END;
                    OnEnd();
                    return;
                }
            }

            modelAnimationManager.CrossFadeAuto(StringList.IDLE, true, 1.0f, 0);

            if (subModelAnimationManager)
            {
                subModelAnimationManager.CrossFadeAuto(StringList.IDLE, true, 1.0f, 0);
            }

            stateStepID = STATE_STEP.STATE_STEP_UPDATE;
        }
    }

    public override void OnUpdate()
    {
        m_stateTimer += Time.deltaTime;
        if (m_stateTimer > m_stateTime)
        {
            // After the time passes, the state keeps waiting until the weapon can attack.
            if (ownerUnit.GetCurrentWeapon() == null || ownerUnit.GetCurrentWeapon().AvailableAttack())
            {
                stateStepID = STATE_STEP.STATE_STEP_END;
            }
        }
    }

    public override void SetStateID()
    {
        stateID = FSM_STATE.FSM_STATE_ID_APPEAR;
    }

    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID)
    {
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
        }

        return false;
    }
}
