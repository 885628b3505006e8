/*
 * Death state for a base camp. On entry it plays the die effect, the sound and a non-looping LOSE
 * animation, then waits in UPDATE for the animation's end callback to set END. OnEnd then reports
 * the stage result and deactivates the camp.
 */
using UnityEngine;

public class CState_BaseCamp_Die : CState_BaseCamp_Base 
{   
	public CState_BaseCamp_Die():base()	{	}	

    public override void OnEnd()
    {
        // A player-side camp dying means the stage is lost; a camp of any other side means it is
        // won.
        if (ownerBaseCamp.currentCamp == TObject.CampType.Player)
        {
            StageManager.Instance.Lose();
        }
        else
        {
            StageManager.Instance.Win();
        }

        ownerBaseCamp.SetActive(false);
    }

    public override void OnEnter()
    {
        ownerBaseCamp.DieEffect.Play();
        SoundManager.instance.PlaySound(SoundManager.SoundType.character, SoundManager.characterSoundName.camp_die.ToString());
        spineAnimationManager.CrossFadeAuto(StringList.LOSE, false, 1, 0);
        // The callback clears itself so it fires only once. It sets END, so OnEnd runs on the next
        // Update.
        spineAnimationManager.EndEventTrigger = delegate()
        {
            spineAnimationManager.EndEventTrigger = null;
            SetStateStep(STATE_STEP.STATE_STEP_END);
        };
        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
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
        // Unrecognised inputs, including DIE and HIT, return false with nNextStateID left as
        // ATTACK.
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

        switch (FSMMsg.m_nInputID)
        {
            case FSM_INPUT.FSM_INPUT_ID_MOVE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_MOVE;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_IDLE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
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
