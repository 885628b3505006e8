/*
 * Holds a unit in a timed defensive pose with super armor. OnEnter reads the duration from the
 * current FSM message, shows the defence effect and animation, and starts super armor for that
 * time. OnUpdate counts elapsed time and ends the step on timeout or when basic actions become
 * unavailable. OnEnd hides the effect and passes the leftover time to a MOVE or IDLE input. The
 * fields m_stateTimer and m_stateTime carry the timing across these three calls.
 */
using UnityEngine;
using TStateBase;

public class CState_Unit_Defense : CState_Unit_Base {

    /**
     * Constructor
     */
    public CState_Unit_Defense() : base(){

    }

    public override void OnEnd() {

        // The effect depends on the runtime class, while the follow-up input below depends on the
        // item's unit type; these are two separate checks.
        if(ownerUnit is SummonUnitObject)
        {
            SummonUnitObject summonUnit = (SummonUnitObject)ownerUnit;
            summonUnit.HideDefenceEffect();
        }

        if( ownerUnit.unitItem.GetUnitType() == Lorneren.UnitType.Summon)
        {
            // Leftover time is clamped at zero. A 3 s defence ended after 1.2 s passes 1.8. One
            // that ran out passes 0, because the timer has already passed the duration.
            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE,Mathf.Max(m_stateTime - m_stateTimer, 0));
        }
        else
        {
            CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, Mathf.Max(m_stateTime - m_stateTimer, 0));
        }
    }

    public override void OnEnter() {

        if (ownerUnit is SummonUnitObject) {
            SummonUnitObject summonUnit = (SummonUnitObject)ownerUnit;
            summonUnit.ShowDefenceEffect();
        }

        modelAnimationManager.CrossFadeAuto(StringList.DEFENSE);

        if (subModelAnimationManager)
                subModelAnimationManager.CrossFadeAuto(StringList.DEFENSE);
        m_stateTimer = 0;
        // The duration comes from the message that caused this transition, so the sender decides
        // how long the unit defends.
        m_stateTime = ownerUnit.currFSMMsg.m_stateTotalTime;
        // Super armor is given the same length as the defence itself.
        ownerUnit.StartSuperArmor(m_stateTime);

        if (ownerUnit.unitItem.GetUnitType() == Lorneren.UnitType.Summon) {
            (((SummonUnitObject)ownerUnit)).StartLifeCheck();
        }

        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

    /**
     * State실행 
     */
    public override void OnUpdate() {
        m_stateTimer += Time.deltaTime;
        // Either condition ends the step early; with only the timer check, a unit would keep
        // defending after it can no longer act.
        if (m_stateTimer>m_stateTime ||!ownerFSM.ownerObject.AvailableBasicAction()) {
            stateStepID = STATE_STEP.STATE_STEP_END;
        }
    }

    /**
     * State식별자 설정
     */
    public override void SetStateID() {
        stateID = FSM_STATE.FSM_STATE_ID_DEFENSE;
    }

    /**
     * 다음으로 천이할 STATE 판단
     */
    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID) {

        // This value is kept in the out parameter only when false is returned. DEFENSE is also
        // accepted and maps to this same state.
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

        switch (FSMMsg.m_nInputID) {

            case FSM_INPUT.FSM_INPUT_ID_APPEAR:{
                    nNextStateID = FSM_STATE.FSM_STATE_ID_APPEAR;
                    return true;
                }

            case FSM_INPUT.FSM_INPUT_ID_IDLE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_ATTACK: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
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
            case FSM_INPUT.FSM_INPUT_ID_HIT: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_HIT;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_FLY: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_FLY;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_HIDE: {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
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
        }

        return false;
    }
}
