/*
 * Handles a unit's death. OnEnter plays the death sound, places a tombstone effect at the unit's
 * position and immediately posts a HIDE input. OnEnd posts HIDE again. OnUpdate does no per-frame
 * work, so the step leaves UPDATE through AnimationEndEvent or an accepted input.
 */
using UnityEngine;
using TStateBase;

public class CState_Unit_Die : CState_Unit_Base {

    /**
     * Constructor
     */
    public CState_Unit_Die() : base(){

    }

    public override void OnEnd() {

        CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_HIDE);
    }

    public override void OnEnter() {

        SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.die.ToString(), false);

        // The tombstone spawns where the unit stands at the moment of death, and the unit itself
        // is passed along with the position.
        EffectObjectPool.Instance.ShowObject(EffectType.TombStoneEffect, ownerUnit.cachedTransform.position,ownerUnit,true);

        CFSM.SendFSMMessage (ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_HIDE);
        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

    /// <summary>
    /// Matches a Spine animation callback signature. It ignores which track finished and simply
    /// marks the step ended.
    /// </summary>
    public void AnimationEndEvent(Spine.AnimationState state, int trackIndex)
    {
        stateStepID = STATE_STEP.STATE_STEP_END;
    }

    /**
     * State실행 
     */
    public override void OnUpdate() {

    }

    /**
     * State식별자 설정
     */
    public override void SetStateID() {
        stateID = FSM_STATE.FSM_STATE_ID_DIE;
    }

    /**
     * 다음으로 천이할 STATE 판단
     */
    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID) {

        // This value is kept in the out parameter only when false is returned. Just APPEAR, IDLE,
        // DIE and HIDE are accepted, so hit, move and attack inputs are refused while dying.
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

        switch (FSMMsg.m_nInputID) {

            case FSM_INPUT.FSM_INPUT_ID_APPEAR: {
                nNextStateID = FSM_STATE.FSM_STATE_ID_APPEAR;
                return true;
            }

            case FSM_INPUT.FSM_INPUT_ID_IDLE: {
                nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
                return true;
            }

            case FSM_INPUT.FSM_INPUT_ID_DIE: {
                nNextStateID = FSM_STATE.FSM_STATE_ID_DIE;
                return true;
            }
            case FSM_INPUT.FSM_INPUT_ID_HIDE:{
                nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
                return true;
            }
        }

        return false;
    }
}
