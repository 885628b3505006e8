/*
 * Attack state for a tower. On entry it plays a sound, and for Fire a burn effect, chosen by the
 * rider's attack type. It then starts the one-shot attack animation and hooks its events. The
 * animation's HIT event fires the tower's delayed attack, and its end event clears both hooks and
 * ends the state. OnUpdate shows a type-specific hit effect once, 0.18 s in. On end the state
 * hides the hit effect and sends idle for whatever remains of the message's total time.
 */
using UnityEngine;

public class CState_Tower_Attack : CState_Tower_Base
{
    /// <summary>
    /// Makes sure the hit effect shows only once per attack; OnEnter resets it.
    /// </summary>
    bool showHitEffect;


    public CState_Tower_Attack()
    {
    }

    public override void OnEnd()
    {
        ownerTower.targetArea.HideHitEffect();
        // The remaining time is floored at 0. For example, a total of 1.0 s with 0.7 s elapsed
        // sends idle for 0.3 s, and an animation that runs past the total sends 0.
        CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, Mathf.Max(m_stateTime-m_stateTimer, 0));
    }

    public override void OnEnter()
    {
        showHitEffect = false;
        m_stateTimer = 0;
        m_stateTime = ownerTower.currFSMMsg.m_stateTotalTime;

        if (ownerTower.rider != null)
        {
            switch (ownerTower.rider.unitItem.GetAttackType())
            {
            case Lorneren.AttackType.Fire:
                SoundManager.instance.PlaySound(SoundManager.SoundType.character,SoundManager.characterSoundName.tower_poison.ToString(),false);
                ownerTower.targetArea.ShowBurnAttackEffect();
                break;
            case  Lorneren.AttackType.Nomal:
                SoundManager.instance.PlaySound(SoundManager.SoundType.character,SoundManager.characterSoundName.tower_attack.ToString(),false);
                break;
            case Lorneren.AttackType.Slow:
                SoundManager.instance.PlaySound(SoundManager.SoundType.character,SoundManager.characterSoundName.tower_iced.ToString(),false);
                break;
            }
        }

        spineAnimationManager.CrossFadeAuto(StringList.ATTACK, false, 1.0f, 0);
        spineAnimationManager.EventTrigger = (eventName, param) =>
        {
            if (eventName == StringList.HIT)
            {
                ownerTower.delayAttack();
            }
        };
        // Both handlers are cleared before the step ends, so a later animation on the same manager
        // can't re-trigger this state's attack or end step.
        spineAnimationManager.EndEventTrigger = () =>
        {
            spineAnimationManager.EventTrigger = null;
            spineAnimationManager.EndEventTrigger = null;
            SetStateStep(STATE_STEP.STATE_STEP_END);
        };

        stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

    public override void OnUpdate()
    {
        m_stateTimer += Time.deltaTime;
        // Fire gets no hit effect here because its burn effect was shown on entry. With no rider,
        // no effect appears.
        if (!showHitEffect && m_stateTimer > 0.18f)
        {
            showHitEffect = true;
            if (ownerTower.rider != null)
            {
                if(ownerTower.rider.unitItem.GetAttackType() == Lorneren.AttackType.Nomal){
                    ownerTower.targetArea.ShowHitEffect();
                }
                else if(ownerTower.rider.unitItem.GetAttackType() == Lorneren.AttackType.Slow){
                    ownerTower.targetArea.ShowBubbleHitEffect();
                }
            }
        }
    }

    public override void SetStateID()
    {
        stateID = FSM_STATE.FSM_STATE_ID_ATTACK;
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
            case FSM_INPUT.FSM_INPUT_ID_CHANGE_TEAM:
            {
                nNextStateID = FSM_STATE.FSM_STATE_ID_CHANGE;
                return true;
            }
        }

        return false;
    }
}
