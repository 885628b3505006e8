/*
 * A hero FSM state that performs one skill action: it picks the clip and weapon slot from the kind
 * of skill, spawns the action effect, plays voices, and resolves a target. It then wires the
 * animation's THROW, HIT and SHOW events to weapon and skill calls. OnEnter does all the setup and
 * OnUpdate is empty, so the step reaches END through the animation's end callback or OnEnter's
 * early exit. OnEnd then consumes and releases the skill and sends the hero to idle with the
 * unused state time. Transition accepts most inputs and hides the action effect if it is still
 * showing.
 */
using UnityEngine;

public class CState_Hero_SpecialAttack : CState_Hero_Base
{
	/// <summary>
	/// Effect spawned in OnEnter; the pool's completion callback sets it back to null, so
	/// Transition only hides an effect that is still alive.
	/// </summary>
	EffectObject actionEffectObj;
	/// <summary>
	/// Offset from the hero's model center, pushed -100 on z, passed with the hero transform to the
	/// effect pool.
	/// </summary>
	Vector3 effectPosition = Vector3.zero;
	
	public CState_Hero_SpecialAttack()
	{
	}
	
	public override void OnEnd()
	{
		// The null check matters because OnEnter's early exit calls OnEnd precisely when there is
		// no skill.
		if( ownerHero.useSkill != null )
		{
			ownerHero.useSkill.UseSkill();
		}

		ownerHero.ReleaseSkill();

		// The idle delay is the time left in this state, floored at 0; for example m_stateTime 1.5
		// and m_stateTimer 0.4 give 1.1 seconds, and an overrun timer gives 0.
		CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, Mathf.Max(m_stateTime - m_stateTimer, 0));
	}

	public override void OnEnter()
	{
		// With no skill, the timer is set equal to the state time so that OnEnd sends idle with a
		// delay of max(0, 0) = 0.
		if (ownerHero.useSkill == null) {
			this.stateStepID = STATE_STEP.STATE_STEP_END;
			m_stateTimer = m_stateTime;
			OnEnd ();
			return;
		}

		TObject targetObject = null;
		
		// Animation events are read from the sub model when one exists, otherwise from the main
		// model; both models are driven with the same clip and speed below.
		SpineAnimationManager eventModel = subModelAnimationManager != null ? subModelAnimationManager : modelAnimationManager;
		// Defaults to the unit's special throw sound; only the plain ATTACK fallback below
		// replaces it.
		SoundManager.characterSoundName throwSound = ownerHero.unitItem.unitData.specialThrowSound;
		SoundManager.characterSoundName useSound = SoundManager.characterSoundName.none;
		
		// Special skills use weapon slot 1 and the SPECIAL clip at speed 1 + attackParam / 100,
		// and take the special attack voice.
		if (ownerHero.useSkill.isSpecialSkill) {
			ownerHero.SetCurrentWeapon (1);
			this.modelAnimationManager.CrossFadeAuto (StringList.SPECIAL, false, 1 + ownerHero.unitObjData.attackParam / 100);
			if (this.subModelAnimationManager) {
				this.subModelAnimationManager.CrossFadeAuto (StringList.SPECIAL, false, 1 + ownerHero.unitObjData.attackParam / 100);
			}

			useSound = ownerHero.unitItem.unitData.specialAttackVoice;
		} else {
			// Attack-type rune skills use RUNE_ATTACK with slot 1 when the model has that clip,
			// otherwise the basic ATTACK clip with slot 0 and the plain throw sound; every other
			// action type plays RUNE_SUPPORT with weapon index -1.
			if (ownerHero.useSkill.actionType == EKActionType.Attack) {
                if (modelAnimationManager.AvailableAnimtion(StringList.RUNE_ATTACK))
                {
                    ownerHero.SetCurrentWeapon(1);
                    this.modelAnimationManager.CrossFadeAuto(StringList.RUNE_ATTACK, false, 1 + ownerHero.unitObjData.attackParam / 100);
                    if (this.subModelAnimationManager)
                    {
                        this.subModelAnimationManager.CrossFadeAuto(StringList.RUNE_ATTACK, false, 1 + ownerHero.unitObjData.attackParam / 100);
                    }
                }
                else 
                {
                    throwSound = ownerHero.unitItem.unitData.throwSound;
                    ownerHero.SetCurrentWeapon(0);
                    this.modelAnimationManager.CrossFadeAuto(StringList.ATTACK, false, 1 + ownerHero.unitObjData.attackParam / 100);
                    if (this.subModelAnimationManager)
                    {
                        this.subModelAnimationManager.CrossFadeAuto(StringList.ATTACK, false, 1 + ownerHero.unitObjData.attackParam / 100);
                    }
                }
			} else {
				ownerHero.SetCurrentWeapon (-1);
				this.modelAnimationManager.CrossFadeAuto (StringList.RUNE_SUPPORT, false, 1 + ownerHero.unitObjData.attackParam / 100);
				if (this.subModelAnimationManager) {
					this.subModelAnimationManager.CrossFadeAuto (StringList.RUNE_SUPPORT, false, 1 + ownerHero.unitObjData.attackParam / 100);
				}
			}
			// Every non-special skill, attack or support, uses the rune voice.
			useSound = ownerHero.unitItem.unitData.runeVoice;
		}
		
		effectPosition = ownerHero.modelCenter.localPosition;
		effectPosition.z += -100f;
		
		// The skill's own effect and sound take priority; EffectType.None and
		// characterSoundName.none fall back to the unit's special attack values.
		EffectType effecType = ownerHero.useSkill.actionEffect;


		SoundManager.characterSoundName sound = ownerHero.useSkill.actionSound;
		
		if (effecType == EffectType.None) {
			effecType = ownerHero.unitItem.unitData.specialAttackEffect;
		}
		
		if (sound == SoundManager.characterSoundName.none) {
			sound = ownerHero.unitItem.unitData.specialAttackSound;
		}
		
		actionEffectObj = EffectObjectPool.Instance.ShowObject(effecType, ownerHero.cachedTransform, effectPosition, true, () => {
			actionEffectObj = null;
		});
		
		// The action sound is skipped only for outofindex, while the voice below is skipped only
		// for none.
		if(sound != SoundManager.characterSoundName.outofindex) {
			SoundManager.instance.PlaySound (SoundManager.SoundType.character, sound.ToString());
		}
		
		if(useSound != SoundManager.characterSoundName.none) {
			SoundManager.instance.PlaySound (SoundManager.SoundType.character, useSound.ToString());
		}
		
		// Without a resolved target, the hero's own position becomes the aim point.
		targetObject = ObjectManager.Instance.GetTargetUnit (ownerHero, ownerHero.useSkill.targetInfo);
		
		Vector3 targetPosition = Vector3.one;
		
		if (targetObject != null) {
			targetPosition = targetObject.cachedTransform.position;
		} else {
			targetPosition = ownerHero.cachedTransform.position;
		}
		
		// Non-throw weapons strike right away in OnEnter. Swing weapons have their aim x clamped
		// to the skill range beyond the hero's leading edge. For example, with rightXPos 10, range
		// 5 and a target at x 20, the aim is 15; with the target at 12 it stays 12; with no target
		// it is 15.
		if(ownerHero.GetCurrentWeapon() != null && ownerHero.GetCurrentWeapon().weaponType != WeaponObject.WeaponType.Throw) {
			if(ownerHero.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Swing) {
				if (ownerHero.currentCamp == TObject.CampType.Player) {
					if(targetObject != null) {
						targetPosition.x = Mathf.Min (ownerHero.rightXPos + ownerHero.useSkill.targetInfo.range, targetPosition.x);
					} else {
						targetPosition.x = ownerHero.rightXPos + ownerHero.useSkill.targetInfo.range;
					}
				} else {
					if(targetObject != null) {
						targetPosition.x = Mathf.Max (ownerHero.leftXPos - ownerHero.useSkill.targetInfo.range, targetPosition.x);
					} else {
						targetPosition.x = ownerHero.leftXPos - ownerHero.useSkill.targetInfo.range;
					}
				}
			}

			// This call runs for every non-throw weapon type, not only Swing.
			ownerHero.GetCurrentWeapon().HitWeapon(targetObject, targetPosition, ownerHero.useSkill);
		}

		// Local, so it restarts at zero for each entry; the closure counts HIT events as 1, 2, and
		// so on for HitSkill.
		int hitCount = 0;
		
		eventModel.EventTrigger = (eventName, param)=> {
			if (eventName == StringList.THROW) {
				
				if(throwSound != SoundManager.characterSoundName.outofindex) {
					SoundManager.instance.PlaySound (SoundManager.SoundType.character, throwSound.ToString());
				}
				
				// targetPosition is captured by the closure; without a target, only x moves to the
				// range point, and y and z stay at the hero's position.
				if(targetObject == null) {
					if (ownerHero.currentCamp == TObject.CampType.Player) {
						targetPosition.x = ownerHero.rightXPos + ownerHero.useSkill.targetInfo.range;
					} else {
						targetPosition.x = ownerHero.leftXPos - ownerHero.useSkill.targetInfo.range;
					}
				}
				
				if(ownerHero.GetCurrentWeapon() != null && ownerHero.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Throw) {
					ownerHero.GetCurrentWeapon().ThrowWeapon(targetPosition, ownerHero.useSkill);
				}
			} else if(eventName == StringList.HIT) {
				
				hitCount ++;
				
				// With a target, the hit effect uses where the target is at hit time, not the
				// position captured in OnEnter.
				Vector3 effectPos = targetObject != null ? targetObject.cachedTransform.position : targetPosition;
				
				effectPos.z += -100f;
				
				ownerHero.HitSkill(ownerHero.useSkill, targetObject, effectPos, hitCount, param);
			} else if(eventName == StringList.SHOW) {

				// SHOW repeats THROW's fallback x so a shown throw weapon aims at the same point
				// it will later be thrown to.
				if(ownerHero.GetCurrentWeapon() != null && ownerHero.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Throw) {
					if(targetObject == null) {
						if (ownerHero.currentCamp == TObject.CampType.Player) {
							targetPosition.x = ownerHero.rightXPos + ownerHero.useSkill.targetInfo.range;
						} else {
							targetPosition.x = ownerHero.leftXPos - ownerHero.useSkill.targetInfo.range;
						}
					}

					ownerHero.GetCurrentWeapon().ShowWeapon (targetPosition, ownerHero.useSkill);
				}
			}
		};
		
		eventModel.EndEventTrigger = ()=> {
			// Both triggers are cleared so later clips on this shared animation manager do not
			// call back into this state.
			eventModel.EventTrigger = null;
			eventModel.EndEventTrigger = null;
			SetStateStep(STATE_STEP.STATE_STEP_END);
		};
		
		m_stateTimer = 0;
		
		m_stateTime = ownerHero.currFSMMsg.m_stateTotalTime;
		
		// Super armor lasts until the end time of modelAnimationManager.currentTrack, read after
		// the cross-fade calls above.
		ownerHero.StartSuperArmor (modelAnimationManager.currentTrack.endTime);
		
		stateStepID = STATE_STEP.STATE_STEP_UPDATE;
	}
	
	public override void OnUpdate()
	{
	}
    
    public override void SetStateID()
    {
        stateID = FSM_STATE.FSM_STATE_ID_SPECIAL_ATTACK;
	}

    /// <summary>
    /// The ATTACK value is only a placeholder; callers should use nNextStateID only when the result
    /// is true.
    /// </summary>
    public override bool Transition( CFSMMsg FSMMsg, out FSM_STATE nNextStateID )
    {
		nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
		
		FSM_INPUT nInputID = FSMMsg.m_nInputID;
		
		bool r = false;

		switch( nInputID )
		{	
			case FSM_INPUT.FSM_INPUT_ID_IDLE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
				r = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_ATTACK:
				nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
				r = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_MOVE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_MOVE;
				r = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_DIE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_DIE;
				r = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER:
				nNextStateID = FSM_STATE.FSM_STATE_ID_CLIMB;
				r = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_HIT:
				// HIT is refused while isLive is true, and this return skips the effect hiding
				// below.
				if(ownerHero.isLive)
					return false;

				nNextStateID = FSM_STATE.FSM_STATE_ID_HIT;
				r = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_HIDE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
				r = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_BACK_MOVE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_BACK_MOVE;
			r = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_DEFENSE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_DEFENSE;
				r = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_SPECIAL_ATTACK:
				nNextStateID = FSM_STATE.FSM_STATE_ID_SPECIAL_ATTACK;
				r = true;
				break;
			case FSM_INPUT.FSM_INPUT_ID_FLY:
				nNextStateID = FSM_STATE.FSM_STATE_ID_FLY;
				r = true;
				break;
		}
		
		// Any accepted exit hides an effect still playing, so it does not outlive the action.
		if (r && actionEffectObj != null) {
			actionEffectObj.HideObject();
		}
		
		return r;
    }
}
