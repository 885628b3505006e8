/*
 * Plays a hit reaction with knockback and, when it finishes, decides whether the hero fights on or
 * the stage ends. OnEnter starts the hit animation, or idle if the model lacks a hit animation,
 * and hooks a one-shot end callback that moves the state to its end step. Knockback is given 90%
 * of the current track's end time. OnEnd stops the knockback. A living hero then gets its next
 * input and super armor; a dead hero has its map icon marked dead and its model hidden, the stage
 * is lost or won by camp, and die is sent.
 */
using UnityEngine;
using Spine.Unity;
using Lorneren;
public class CState_Hero_Hit : CState_Hero_Base
{
    public CState_Hero_Hit()
        : base()
    {

    }
    public override void OnEnd()
    {
        // Knockback is ended before either branch, so it is stopped whether the hero lives or
        // dies.
        ownerHero.EndKnockback();
        if (ownerHero.isLive)
        {
            if (ownerFSM.ownerObject.AvailableBasicAction())
            {
                if (ownerHero.unitItem.unitData.unitType != UnitType.Special)
                {
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_ATTACK, ownerHero.unitObjData.attackDelay);
                }
                else
                {
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, 0.6f);
                }
            }
            else
            {
                // Unlike Fly, a living hero here that cannot take a basic action goes straight to
                // move rather than idle.
                CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE);
            }

            ownerHero.StartSuperArmor(ownerHero.unitObjData.superArmorTime);
        }
        else
        {
            if (ownerHero.mapIcon != null)
            {
                ownerHero.mapIcon.Die();
            }
            ownerHero.HideModel();
            // Any hero that dies from this state settles the stage: the player camp means a loss,
            // and every other camp means a win.
            if (ownerHero.currentCamp == TObject.CampType.Player)
            {
                StageManager.Instance.Lose();
            }
            else
            {
                StageManager.Instance.Win();
            }
            CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DIE);

        }
        

    }
    public override void OnEnter()
    {
        if (ownerHero.GetCurrentWeapon() != null && ownerHero.GetCurrentWeapon().weaponType != WeaponObject.WeaponType.Throw)
        {
            ownerHero.GetCurrentWeapon().HideBullets();
        }
        if (modelAnimationManager.AvailableAnimtion(StringList.HIT))
        {
            modelAnimationManager.CrossFadeAuto(StringList.HIT, false, 1f);
            if (subModelAnimationManager)
            {
                subModelAnimationManager.CrossFadeAuto(StringList.HIT, false, 1f);
            }
        }
        else
        {
            modelAnimationManager.CrossFadeAuto(StringList.IDLE, false, 1f);
            if (subModelAnimationManager)
            {
                subModelAnimationManager.CrossFadeAuto(StringList.IDLE, false, 1f);
            }
        }
        // The callback clears itself before ending the step, so it runs once for each entry into
        // this state.
        modelAnimationManager.EndEventTrigger = delegate
        {
            modelAnimationManager.EndEventTrigger = null;
            SetStateStep(STATE_STEP.STATE_STEP_END);

        };
        // Knockback is passed 90% of the current track's end time; for example, an end time of 0.5
        // gives 0.45.
        ownerHero.Knockback(modelAnimationManager.currentTrack.endTime * 0.9f);
        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }
    public override void OnUpdate()
    {
        
    }

    public override void SetStateID()
    {
        stateID = FSM_STATE.FSM_STATE_ID_HIT;
    }


    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID)
    {
        // Fly is accepted here, so a fly input can take a hero straight out of a hit. Inputs
        // without a case return false.
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
        switch (FSMMsg.m_nInputID)
        {
            case FSM_INPUT.FSM_INPUT_ID_IDLE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_ATTACK:
                nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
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
            case FSM_INPUT.FSM_INPUT_ID_BACK_MOVE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_BACK_MOVE;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_DEFENSE:
                nNextStateID = FSM_STATE.FSM_STATE_ID_DEFENSE;
                return true;
            case FSM_INPUT.FSM_INPUT_ID_SPECIAL_ATTACK:
                nNextStateID = FSM_STATE.FSM_STATE_ID_SPECIAL_ATTACK;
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
