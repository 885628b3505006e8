/*
 * Waits for a set time and then picks the unit's next action. OnEnter takes the wait from the
 * current FSM message. It either ends at once, when the wait is zero and a weapon is ready, or
 * plays the idle animation. OnUpdate counts time and ends only once the wait has passed and the
 * weapon is ready. OnEnd rolls against specialAttackRate and posts a special attack, a normal
 * attack or a defense, or MOVE when basic actions are unavailable.
 */
using UnityEngine;
using TStateBase;

public class CState_Unit_Idle : CState_Unit_Base {

    /**
     * Constructor
     */
    public CState_Unit_Idle() : base(){

    }

    public override void OnEnd() {

        if (ownerFSM.ownerObject.AvailableBasicAction()) {

            // Example: with specialAttackRate 30, a roll of 12 takes the special branch and a roll
            // of 45 takes the normal one.
            if (Util.Rand(0,99) < ownerUnit.objectData.specialAttackRate) {
                // Only Heal, Nomal and Defense are handled; any other special attack type posts no
                // input from here.
                switch (ownerUnit.unitItem.GetSpecialAttackType()) {
                    case Lorneren.AttackType.Heal:
                    case Lorneren.AttackType.Nomal: 
                        {
                            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_SPECIAL_ATTACK, ownerUnit.unitObjData.attackDelay);
                            break;
                        }
                    case Lorneren.AttackType.Defense: 
                        {
                            // A Defense-type special still posts a DEFENSE input, carrying
                            // attackDelay as the attacks do.
                            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DEFENSE, ownerUnit.unitObjData.attackDelay);
                            break;
                        }
                }
            }
            else
            {
                // The normal branch maps the same way: Heal and Nomal both become ATTACK, Defense
                // becomes DEFENSE, and other types again post nothing.
                switch (ownerUnit.unitItem.GetAttackType()) {
                    case Lorneren.AttackType.Heal:
                    case Lorneren.AttackType.Nomal: 
                        {
                            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_ATTACK, ownerUnit.unitObjData.attackDelay);
                            break;
                        }
                    case Lorneren.AttackType.Defense: 
                        {
                            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DEFENSE, ownerUnit.unitObjData.attackDelay);
                            break;
                        }
                }
            }

        } else {
            // A unit that cannot use basic actions is sent MOVE instead of an attack.
            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE);
        }
    }

    public override void OnEnter() {


        m_stateTimer = 0;
        m_stateTime = ownerFSM.ownerObject.currFSMMsg.m_stateTotalTime;

        // For summons, the life check starts on every entry into idle.
        if (ownerUnit.unitItem.GetUnitType() == Lorneren.UnitType.Summon) {
            (((SummonUnitObject)ownerUnit)).StartLifeCheck();
        }

        // A zero wait with a ready weapon skips the animation. OnEnd is called directly here, so
        // the next action is posted during this entry.
        if (m_stateTime == 0 && ownerUnit.AvailbleWeapon()) {
            stateStepID = STATE_STEP.STATE_STEP_END;
            // stateStepID is set to END before the direct call, so the step already reads as ended
            // while OnEnd posts its input.
            OnEnd();
        } else {
            modelAnimationManager.CrossFadeAuto (StringList.IDLE);

            if (subModelAnimationManager)
                subModelAnimationManager.CrossFadeAuto (StringList.IDLE);

            stateStepID = STATE_STEP.STATE_STEP_UPDATE;
        }


    }

    /**
     * State실행 
     */
    public override void OnUpdate() {
        m_stateTimer += Time.deltaTime;

        // Both conditions must hold. A unit whose weapon is not ready stays idle past its wait: a
        // 0.5 s wait can stretch until AvailbleWeapon returns true.
        if (m_stateTimer > m_stateTime && ownerUnit.AvailbleWeapon()) {

            stateStepID = STATE_STEP.STATE_STEP_END;
        }
    }

    /**
     * State식별자 설정
     */
    public override void SetStateID() {
        stateID = FSM_STATE.FSM_STATE_ID_IDLE;
    }

    /**
     * 다음으로 천이할 STATE 판단
     */
    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID) {

        // This value is kept in the out parameter only when false is returned. IDLE itself is not
        // among the accepted inputs, so an IDLE input is refused here.
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

        switch (FSMMsg.m_nInputID) {

            case FSM_INPUT.FSM_INPUT_ID_APPEAR: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_APPEAR;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_HIT: {
                                nNextStateID = FSM_STATE.FSM_STATE_ID_HIT;
                                return true;
                            }
            case FSM_INPUT.FSM_INPUT_ID_ATTACK: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_BACK_MOVE:
                {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_BACK_MOVE;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_DEFENSE:
                {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_DEFENSE;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_SPECIAL_ATTACK:
                {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_SPECIAL_ATTACK;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_MOVE: {
                nNextStateID = FSM_STATE.FSM_STATE_ID_MOVE;
                return true;
            }
            case FSM_INPUT.FSM_INPUT_ID_DIE: {
                nNextStateID = FSM_STATE.FSM_STATE_ID_DIE;
                return true;
            }
            case FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER: {
                nNextStateID = FSM_STATE.FSM_STATE_ID_CLIMB;
                return true;
            }
            case FSM_INPUT.FSM_INPUT_ID_HIDE: {
                nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
                return true;
            }
            case FSM_INPUT.FSM_INPUT_ID_FLY: {
                nNextStateID = FSM_STATE.FSM_STATE_ID_FLY;
                return true;
            }
        }

        return false;
    }
}
