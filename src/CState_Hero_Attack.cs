/*
 * Basic attack for a hero. OnEnter cancels at once on horizontal input. Otherwise it equips weapon
 * 0, plays ATTACK at a scaled speed, shows the effect and sounds, and wires animation events:
 * THROW throws the weapon, HIT applies damage, and SHOW shows the weapon at a target. Non-throw
 * weapons strike immediately. The state ends on the animation end event or on movement input, and
 * OnEnd hands off to move, or to idle with the remaining time.
 */
using UnityEngine;


public class CState_Hero_Attack : CState_Hero_Base 
{	
    /// <summary>
    /// Becomes true once per attack, after 0.1 seconds in UPDATE. It is reset in OnEnter and OnEnd
    /// so each attack grants super armor again.
    /// </summary>
    bool startSuperArmor = false;
    /// <summary>
    /// Kept so OnEnd and Transition can hide the effect. The delegate given to the pool also clears
    /// it.
    /// </summary>
    EffectObject attackEffect;
    Vector3 effectPosition = Vector3.zero;

	public CState_Hero_Attack() : base()	{	}

	public override void OnEnd()
	{
		if(attackEffect != null)
		{
			attackEffect.HideObject();
			attackEffect = null;
		}

        startSuperArmor = false;

		if (Mathf.Abs(ownerHero.AxisX) > 0)
		{
			CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_MOVE);
		}
		else
		{
			// Idle receives the unused part of the duration, floored at zero. With m_stateTime 1.2
			// and 0.8 elapsed it gets 0.4; after 1.5 elapsed it gets 0.
			CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, Mathf.Max(m_stateTime-m_stateTimer,0));
		}		
	}

	public override void OnEnter()
	{
		// Horizontal input cancels the attack before any animation, effect or weapon setup.
		if(Mathf.Abs(ownerHero.AxisX) > 0)
		{
			stateStepID = STATE_STEP.STATE_STEP_END;
			OnEnd();
			return;
		}

		ownerHero.SetDefaultMoveDir();
		ownerHero.SetCurrentWeapon(0);
        TObject targetObject = null;

        // Events are listened for on the sub-model when one exists, otherwise on the main model.
        // Both models still play the attack.
        SpineAnimationManager eventModel = subModelAnimationManager != null ? subModelAnimationManager : modelAnimationManager;

        // Playback speed is 1 + attackParam / 100; for example, attackParam 25 gives 1.25.
        modelAnimationManager.CrossFadeAuto(StringList.ATTACK, false, 1 + ownerHero.unitObjData.attackParam / 100f, 0);

        if(subModelAnimationManager)
        {
            subModelAnimationManager.CrossFadeAuto(StringList.ATTACK, false, 1 + ownerHero.unitObjData.attackParam / 100f, 0);
        }

		effectPosition = ownerHero.modelCenter.localPosition;
		attackEffect = EffectObjectPool.Instance.ShowObject(ownerHero.unitItem.unitData.attackEffect, ownerHero.cachedTransform, effectPosition, true, delegate()
        {
            attackEffect = null;
        });

		if (ownerHero.unitItem.unitData.attackSound != SoundManager.characterSoundName.outofindex)
            SoundManager.instance.PlaySound(SoundManager.SoundType.character, ownerHero.unitItem.unitData.attackSound.ToString());

		if (ownerHero.unitItem.unitData.attackVoice != SoundManager.characterSoundName.outofindex)
            SoundManager.instance.PlaySound(SoundManager.SoundType.character, ownerHero.unitItem.unitData.attackVoice.ToString());

        // Throw and hit events check AvailableBasicAction when the event fires, not when the
        // attack started.
        eventModel.EventTrigger = delegate(string eventName, int param)
        {
			if (eventName == StringList.THROW)
			{
                if (ownerHero.unitItem.unitData.throwSound != SoundManager.characterSoundName.outofindex)
                    SoundManager.instance.PlaySound(SoundManager.SoundType.character, ownerHero.unitItem.unitData.throwSound.ToString());

				if (ownerHero.GetCurrentWeapon() != null && ownerHero.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Throw && ownerHero.AvailableBasicAction())
				{
					ownerHero.GetCurrentWeapon().ThrowWeapon(ownerHero.targetObject);
				}
			}
			else if (eventName == StringList.HIT)
			{
                if (ownerHero.AvailableBasicAction())
                {
                    ownerHero.Hit(param);
                }
			}
			else if (eventName == StringList.SHOW)
			{
				// The Heal path skips the AvailableBasicAction check. It targets the hero itself
				// when no recovery target is found within attackRange.
				if (ownerHero.GetCurrentWeapon() != null && ownerHero.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Throw)
				{
					if (ownerHero.unitItem.GetAttackType() != Lorneren.AttackType.Heal)
					{
                        if(ownerHero.AvailableBasicAction())
                        {
				            ownerHero.GetCurrentWeapon().ShowWeapon(ownerHero.targetObject);
                        }
					}
					else
					{
						targetObject = ownerHero.GetRecoveryTarget(ownerHero.unitObjData.attackRange);

						if (targetObject == null)
						{
							targetObject = ownerHero;
						}

						ownerHero.GetCurrentWeapon().ShowWeapon(targetObject);
					}
				}
			}
        };

        // Both triggers are cleared before END is set, so a later animation on the same model does
        // not call back into this state.
        eventModel.EndEventTrigger = delegate () {
            eventModel.EventTrigger = null;
            eventModel.EndEventTrigger = null;
            SetStateStep(STATE_STEP.STATE_STEP_END);
        };

        // Weapons that are not Throw hit at once from OnEnter instead of waiting for an animation
        // event.
        if (ownerHero.GetCurrentWeapon() != null && ownerHero.GetCurrentWeapon().weaponType != WeaponObject.WeaponType.Throw)
        {
            if (ownerHero.unitItem.GetAttackType() != Lorneren.AttackType.Heal)
            {
                targetObject = ownerHero.targetObject;
            }
            else
            {
                targetObject = ownerHero.GetRecoveryTarget(ownerHero.unitObjData.attackRange);

                if (targetObject == null)
                {
                    targetObject = ownerHero;
                }
            }

            Vector3 hitPosition = targetObject.cachedTransform.position;

            // Special weapons hit at the target's x, capped at attackRange beyond the hero's front
            // edge. For a player hero with rightXPos 4 and attackRange 3, the hit lands at x =
            // min(7, target x).
            if (ownerHero.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Special)
            {
                if(ownerHero.currentCamp == TObject.CampType.Player)
                {
                    hitPosition.x = Mathf.Min(ownerHero.rightXPos + ownerHero.unitObjData.attackRange, hitPosition.x);
                }
                else
                {
                    hitPosition.x = Mathf.Max(ownerHero.leftXPos - ownerHero.unitObjData.attackRange, hitPosition.x);
                }
            }
            else
            {
                // Other non-throw weapons hit at the weapon's own position.
                hitPosition = ownerHero.GetCurrentWeapon().cachedTransform.position;
            }

            ownerHero.GetCurrentWeapon().HitWeapon(targetObject, hitPosition);
        }

        // The timer starts after the weapon setup; the duration comes from the message that
        // started the attack.
        m_stateTimer = 0;
		m_stateTime = ownerHero.currFSMMsg.m_stateTotalTime;
        startSuperArmor = false;
		stateStepID = STATE_STEP.STATE_STEP_UPDATE;
    }

	public override void OnUpdate()
	{
		m_stateTimer += Time.deltaTime;

		if (Mathf.Abs(ownerHero.AxisX) > 0)
		{
			stateStepID = STATE_STEP.STATE_STEP_END;
		}
		else if(!startSuperArmor && m_stateTimer > 0.1f)
		{
			// Super armor lasts from now to the current track's end. With endTime 0.9 and 0.12
			// elapsed, it lasts 0.78. It is skipped entirely once movement input ends the state.
			ownerHero.StartSuperArmor(modelAnimationManager.currentTrack.endTime - m_stateTimer);
			startSuperArmor = true;
		}
    }

	public override void SetStateID()
	{
		stateID = FSM_STATE.FSM_STATE_ID_ATTACK;
	}

	public override bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID)	
	{			
		nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

		bool bRet = false;

		switch (FSMMsg.m_nInputID)
		{				
			case FSM_INPUT.FSM_INPUT_ID_APPEAR:
				nNextStateID = FSM_STATE.FSM_STATE_ID_APPEAR;
				bRet = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_IDLE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
				bRet = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_ATTACK:
				nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
				bRet = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_MOVE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_MOVE;
				bRet = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_DIE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_DIE;
				bRet = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER:
				nNextStateID = FSM_STATE.FSM_STATE_ID_CLIMB;
				bRet = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_HIT:
				nNextStateID = FSM_STATE.FSM_STATE_ID_HIT;
				bRet = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_HIDE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
				bRet = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_BACK_MOVE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_BACK_MOVE;
				bRet = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_DEFENSE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_DEFENSE;
				bRet = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_SPECIAL_ATTACK:
				nNextStateID = FSM_STATE.FSM_STATE_ID_SPECIAL_ATTACK;
				bRet = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_FLY:
				nNextStateID = FSM_STATE.FSM_STATE_ID_FLY;
				bRet = true;
				break;
			default:
				break;
		}

		// Any accepted transition hides the effect early. attackEffect stays set here; OnEnd
		// clears it.
		if (bRet && attackEffect != null)
		{
			attackEffect.HideObject();
		}

		return bRet;
	}		
	
}
