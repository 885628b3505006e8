/*
 * Camp-change state for a tower. The new camp arrives as the entering message's parameter and
 * chooses the sound, the target shadow size and the reverse or transform animation; the rider's
 * camp and attack type choose the skin. The camp is set on entry. OnUpdate then blends the shadow
 * scale from its old size to the target over the animation's length. The animation's end event
 * ends the state, and OnEnd shows or hides the target area, counts player captures and sends a
 * zero-time idle.
 */
using UnityEngine;

public class CState_Tower_Change : CState_Tower_Base
{
    public TObject.CampType nextCampType = TObject.CampType.None;

    public CState_Tower_Change()
    {
    }

    public override void OnEnd()
    {
        // This reads the camp that OnEnter already set. A tower that turned neutral goes back to
        // the PLAYERGUN skin and hides its target area.
        if (ownerTower.currentCamp != TObject.CampType.None)
        {
            ownerTower.targetArea.ShowTargetArea();
            if (ownerTower.currentCamp == TObject.CampType.Player)
            {
                StageManager.Instance.captureCount++;
            }
        }
        else
        {
            ownerTower.modelSkeleton.skeleton.SetSkin(StringList.PLAYERGUN);
            ownerTower.targetArea.HideTargetArea();
        }

        // Sets the exact target, since the last OnUpdate frame may stop short of rate 1.
        ownerTower.ChangeShadowScale(m_shadowSize);

        CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, 0f);
    }

    private float m_prevShadowSize;
    private float m_shadowSize; 

    public override void OnEnter()
    {
        // The parameter is cast through int, so it must hold the camp enum's numeric value.
        nextCampType = (TObject.CampType)(int)ownerTower.currFSMMsg.m_param;
        bool isNeutral = false;
        m_prevShadowSize = ownerTower.shadowTransform.localScale.x;
        // Player and Enemy keep full size 1; only None shrinks it to 0.62.
        m_shadowSize = 1;

        switch (nextCampType)
        {
        case TObject.CampType.Player:
        {
            SoundManager.instance.PlaySound(SoundManager.SoundType.character,SoundManager.characterSoundName.tower_ready.ToString(),false);
        }
            break;
        case TObject.CampType.Enemy:
        {
            SoundManager.instance.PlaySound(SoundManager.SoundType.character,SoundManager.characterSoundName.tower_ready.ToString(),false);
        }
            break;
        case TObject.CampType.None:
        {
            isNeutral = true;
            SoundManager.instance.PlaySound(SoundManager.SoundType.character,SoundManager.characterSoundName.tower_neutral.ToString(),false);
            m_shadowSize = 0.62f;
        }
            break;
        }

        if (ownerTower.rider != null)
        {
            // Any rider camp other than Player picks the enemy skins.
            string campString = (ownerTower.rider.currentCamp == TObject.CampType.Player) ? "player" : "enemy";
            switch (ownerTower.rider.unitItem.GetAttackType())
            {
            case Lorneren.AttackType.Nomal:
                ownerTower.modelSkeleton.skeleton.SetSkin(string.Format("{0}_gun",campString));
                break;
            case Lorneren.AttackType.Slow:
                ownerTower.modelSkeleton.skeleton.SetSkin(string.Format("{0}_iced", campString));
                break;
            case Lorneren.AttackType.Fire:
                ownerTower.modelSkeleton.skeleton.SetSkin(string.Format("{0}_poison", campString));
                break;
            }
        }

        ownerTower.SetCampType(nextCampType);
        if (isNeutral)
        {
            spineAnimationManager.CrossFadeAuto(StringList.REVERSE, false, 1.0f, 0);
        }
        else
        {
            spineAnimationManager.CrossFadeAuto(StringList.TRANSFORM, false, 1.0f, 0);
        }
        spineAnimationManager.EndEventTrigger = () =>
        {
            spineAnimationManager.EndEventTrigger = null;
            SetStateStep(STATE_STEP.STATE_STEP_END);
        };

        m_stateTimer = 0;
        // The blend runs over the current track's end time.
        m_stateTime = spineAnimationManager.currentTrack.endTime;
        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

    public override void OnUpdate()
    {
        m_stateTimer += Time.deltaTime;

        // Linear blend with rate capped at 1. For example, old size 1, target 0.62 and rate 0.5
        // give a scale of 0.81.
        float rate = Mathf.Min(m_stateTimer / m_stateTime, 1.0f);
        ownerTower.ChangeShadowScale(m_prevShadowSize * (1.0f - rate) + m_shadowSize * rate);
    }

    public override void SetStateID()
    {
        stateID = FSM_STATE.FSM_STATE_ID_CHANGE;
    }

    public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID)
    {
        nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

        switch (FSMMsg.m_nInputID)
        {
            case FSM_INPUT.FSM_INPUT_ID_IDLE:
                {
                    nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
                    return true;
                }
            case FSM_INPUT.FSM_INPUT_ID_HIDE:
            {
                nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
                return true;
            }
        }

        return false;
    }
}
