/*
 * Plays the death sound and a tombstone effect at the hero's position, then asks the state machine
 * to move the hero into the hide state. OnEnter sends the hide input at once and OnEnd sends it
 * again. Transition accepts only appear, idle, die and hide inputs, so from here a dead hero can
 * only be hidden, brought back or sent into die again.
 */
using UnityEngine;
using Spine.Unity;
using Lorneren;
public class CState_Hero_Die : CState_Hero_Base
{
    public CState_Hero_Die()
        : base()
    {

    }
    public override void OnEnd()
    {
        CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_HIDE);
    }
    public override void OnEnter()
    {
        SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.die.ToString());
        EffectObjectPool.Instance.ShowObject(EffectType.TombStoneEffect, ownerHero.cachedTransform.position, ownerHero, true);
        CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_HIDE);
        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }
    /// <summary>
    /// Its parameters match a Spine animation-state callback. It only marks the step as ended and
    /// leaves any follow-up to OnEnd.
    /// </summary>
    public void AnimationEndEvent(Spine.AnimationState state, int trackIndex)
    {
        stateStepID = STATE_STEP.STATE_STEP_END;


    }
    public override void OnUpdate()
    {

    }

    public override void SetStateID()
    {
        stateID = FSM_STATE.FSM_STATE_ID_DIE;
    }


    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID)
    {
        // As an out parameter it must be set on every path; the attack value remains when no case
        // matches and false is returned.
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
        switch (FSMMsg.m_nInputID)
        {
            case FSM_INPUT.FSM_INPUT_ID_APPEAR:
                nNextStateID = FSM_STATE.FSM_STATE_ID_APPEAR;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_IDLE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_DIE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_DIE;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_HIDE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
                return true;
            default:
                break;
        }
        return false;
    }
}
