/*
 * Pushes a hero along while an opposing wind storm exists, then decides where the hero goes next.
 * On entry the hero's circle collider is turned off, bullets of a non-throw weapon are hidden and
 * the hit animation is started. Each update moves the hero by the opposing camp's storm distance,
 * and the state ends once no such storm remains. OnEnd turns the collider back on. For a living
 * hero it sends an attack, idle or move input and starts super armor; for a dead hero it hides the
 * model and sends die.
 */
using UnityEngine;
using Spine.Unity;
using Lorneren;
public class CState_Hero_Fly : CState_Hero_Base
{
    public CState_Hero_Fly()
        : base()
    {

    }
    public override void OnEnd()
    {
        // This undoes the collider switch-off made in OnEnter, whichever branch follows.
        if (ownerHero.cachedCircleCollider2D)
        {
            ownerHero.cachedCircleCollider2D.enabled = true;
        }
        if (ownerHero.isLive)
        {
            if (ownerFSM.ownerObject.AvailableBasicAction())
            {
                // Non-special units go to attack and pass their attack delay with the message;
                // special units go to idle with a fixed 0.6.
                if (ownerHero.unitItem.unitData.unitType != UnitType.Special)
                {
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_ATTACK, ownerHero.unitObjData.attackDelay);
                }
                else
                {
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, 0.6f);
                }
            }
            else if (ownerHero.isAuto)
            {
                // Any non-zero horizontal axis sends move; for example, -0.5 gives 0.5, which is
                // greater than zero. Exactly zero sends idle.
                if (Mathf.Abs(ownerHero.AxisX) > 0)
                {
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE);
                }
                else
                {
                    CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE);
                }
            }
            else
            {
                CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE);
            }

            // Super armor starts only on the living path, after the next input has been sent, and
            // uses the unit's configured duration.
            ownerHero.StartSuperArmor(ownerHero.unitObjData.superArmorTime);
        }
        else
        {
            ownerHero.HideModel();
            CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DIE);

        }


    }
    public override void OnEnter()
    {
        m_stateTimer = 0f;
        // The timer and duration are reset from the triggering message. The end of this state is
        // decided in OnUpdate by the wind storm.
        m_stateTime = ownerHero.currFSMMsg.m_stateTotalTime;
        if (ownerHero.cachedCircleCollider2D)
        {
            ownerHero.cachedCircleCollider2D.enabled = false;
        }
        if (ownerHero.GetCurrentWeapon() != null && ownerHero.GetCurrentWeapon().weaponType != WeaponObject.WeaponType.Throw)
        {
            ownerHero.GetCurrentWeapon().HideBullets();
        }
        // The hit animation starts only when track 0 is empty or is playing something other than
        // "hit", so a hit animation that is already running is not restarted.
        if (modelAnimationManager.spineAnimationState.GetCurrent(0) == null || modelAnimationManager.spineAnimationState.GetCurrent(0).Animation.Name != "hit")
        {
            modelAnimationManager.CrossFadeAuto(StringList.HIT, false, 1.0f);
            if (subModelAnimationManager)
            {
                subModelAnimationManager.CrossFadeAuto(StringList.HIT, false, 1.0f);
            }
        }
        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }
    public override void OnUpdate()
    {

        // A player hero is moved by the enemy storm and an enemy hero by the player storm. The
        // move distance is applied on every update for as long as that storm object is non-null.
        if (ownerHero.currentCamp == TObject.CampType.Player && ObjectManager.Instance.enemyWindStorm != null)
        {
            ownerHero.Move(ObjectManager.Instance.enemyWindStorm.moveDistance);

        }
        else if (ownerHero.currentCamp == TObject.CampType.Enemy && ObjectManager.Instance.playerWindStorm != null)
        {
            ownerHero.Move(ObjectManager.Instance.playerWindStorm.moveDistance);
        }
        else
        {
            stateStepID = STATE_STEP.STATE_STEP_END;
        }

    }
    public override void SetStateID()
    {
        stateID = FSM_STATE.FSM_STATE_ID_FLY;
    }

    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID)
    {
        // Inputs without a case return false and leave the preset attack value in the out
        // parameter.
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
            default:
                break;
        }
        return false;
    }
}
