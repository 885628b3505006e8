/*
 * A missile port attack state: it plays ATTACK with weapon slot 0, shows the attack effect and
 * sounds, and then fires its weapon. Swing weapons strike at once in OnEnter, while throw weapons
 * act on the clip's THROW, HIT and SHOW events. Heal ports aim at GetRecoveryTarget within
 * attackRange, falling back to the owning tower. Other ports aim at their current target and act
 * only while AvailableBasicAction(0.0f) holds. The clip's end event sets END, and OnEnd sends idle
 * with the remaining state time.
 */
using UnityEngine;

public class CState_MissilePort_Attack : CState_MissilePort_Base
{
	/// <summary>
	/// Cleared by the pool's callback, by the first THROW, HIT or SHOW event, and by OnEnd; this
	/// state never hides it itself.
	/// </summary>
	EffectObject attackEffect;
	Vector3 effectPosition = Vector3.zero;
	
	public CState_MissilePort_Attack()
	{
	}
	
	public override void OnEnd()
	{
        attackEffect = null;

        CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, Mathf.Max(m_stateTime - m_stateTimer, 0));
	}
	
	public override void OnEnter()
	{
		ownerMissilePort.SetCurrentWeapon (0);

		// Shared by the swing code and the event closure; the heal branches overwrite it each time
		// they resolve a recovery target.
		TObject targetObject = null;
		
		this.modelAnimationManager.CrossFadeAuto (StringList.ATTACK);
		
		// World position of the port, pushed -100 on z.
		effectPosition = ownerMissilePort.cachedTransform.position;
		effectPosition.z += -100f;

        attackEffect = EffectObjectPool.Instance.ShowObject(ownerMissilePort.attackEffect, effectPosition, ownerMissilePort, true, () =>{
            this.attackEffect = null;
        });
		
		// Both the attack sound and the voice are skipped only when set to outofindex.
		if(ownerMissilePort.attackSound != SoundManager.characterSoundName.outofindex) {
			SoundManager.instance.PlaySound (SoundManager.SoundType.character, ownerMissilePort.attackSound.ToString());
		}
		
		if(ownerMissilePort.attackVoice != SoundManager.characterSoundName.outofindex) {
			SoundManager.instance.PlaySound (SoundManager.SoundType.character, ownerMissilePort.attackVoice.ToString());
		}
		
		this.modelAnimationManager.EventTrigger = (eventName, param)=> {
			if(eventName == StringList.THROW) {
				attackEffect = null;

				if(ownerMissilePort.throwSound != SoundManager.characterSoundName.outofindex) {
					SoundManager.instance.PlaySound (SoundManager.SoundType.character, ownerMissilePort.throwSound.ToString());
				}

				// Non-heal ports throw at ownerMissilePort.targetObject only when the weapon is a
				// throw type and a basic action is still available; heal ports throw at the
				// recovery target or the tower.
				if(ownerMissilePort.attackType != Lorneren.AttackType.Heal) {
					if(ownerMissilePort.GetCurrentWeapon() != null && ownerMissilePort.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Throw && ownerMissilePort.AvailableBasicAction(0.0f)) {
						ownerMissilePort.GetCurrentWeapon().ThrowWeapon(ownerMissilePort.targetObject, null);
					}
				} else {
					if(ownerMissilePort.GetCurrentWeapon() != null && ownerMissilePort.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Throw) {
						targetObject = ownerMissilePort.GetRecoveryTarget(ownerMissilePort.attackRange);
						
						if(targetObject == null) {
							targetObject = ownerTower;
						}
				
						ownerMissilePort.GetCurrentWeapon().ThrowWeapon(targetObject, null);
					} 
				}
			} else if(eventName == StringList.HIT) {
				attackEffect = null;

				// Non-heal hits depend on AvailableBasicAction(0.0f) and pass only param; heal
				// hits always land on the recovery target or the tower.
				if(ownerMissilePort.attackType != Lorneren.AttackType.Heal) {
					if(ownerMissilePort.AvailableBasicAction(0.0f)) {
						ownerMissilePort.Hit (param);
					}
				} else {
					targetObject = ownerMissilePort.GetRecoveryTarget(ownerMissilePort.attackRange);
					
					if(targetObject == null) {
						targetObject = ownerTower;
					}
					
					ownerMissilePort.Hit (targetObject, param);
				}
			} else if(eventName == StringList.SHOW) {

				attackEffect = null;

				if(ownerMissilePort.GetCurrentWeapon() != null && ownerMissilePort.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Throw) {
					if(ownerMissilePort.attackType != Lorneren.AttackType.Heal) {
						if(ownerMissilePort.AvailableBasicAction(0.0f)) {
							ownerMissilePort.GetCurrentWeapon().ShowWeapon(ownerMissilePort.targetObject, null);
						}
					} else {
						targetObject = ownerMissilePort.GetRecoveryTarget(ownerMissilePort.attackRange);
						
						if(targetObject == null) {
							targetObject = ownerTower;
						}

						ownerMissilePort.GetCurrentWeapon().ShowWeapon(targetObject, null);
					}
				}
			}
		};
		
		this.modelAnimationManager.EndEventTrigger = ()=> {
			this.modelAnimationManager.EventTrigger = null;
			this.modelAnimationManager.EndEventTrigger = null;
			SetStateStep(STATE_STEP.STATE_STEP_END);
		};
		
		// Swing weapons expect a non-null targetObject here. Its x is clamped to attackRange
		// beyond the port's edge; for example, rightXPos 3, range 4 and a target at x 10 give 7.
		if(ownerMissilePort.GetCurrentWeapon() != null && ownerMissilePort.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Swing) {
			if(ownerMissilePort.attackType != Lorneren.AttackType.Heal) {
				targetObject = ownerMissilePort.targetObject;
			} else {
				targetObject = ownerMissilePort.GetRecoveryTarget(ownerMissilePort.attackRange);
				
				if(targetObject == null) {
					targetObject = ownerTower;
				}
			}
			
			Vector3 targetPosition = targetObject.cachedTransform.position;

			if(ownerMissilePort.currentCamp == TObject.CampType.Player) {
				targetPosition.x = Mathf.Min (ownerMissilePort.rightXPos + ownerMissilePort.attackRange, targetPosition.x);
			} else {
				targetPosition.x = Mathf.Max (ownerMissilePort.leftXPos - ownerMissilePort.attackRange, targetPosition.x);
			}
			
			ownerMissilePort.GetCurrentWeapon().HitWeapon(targetObject, targetPosition);
		}
		
		m_stateTimer = 0;
		
		m_stateTime = ownerMissilePort.currFSMMsg.m_stateTotalTime;
		
		stateStepID = STATE_STEP.STATE_STEP_UPDATE;
	}
	
	/// <summary>
	/// The timer advances every frame, so OnEnd can send idle after the time left; for example 1.0
	/// − 0.7 = 0.3 seconds.
	/// </summary>
	public override void OnUpdate()
	{
		m_stateTimer += Time.deltaTime;
	}

	public override void SetStateID()
	{
		stateID = FSM_STATE.FSM_STATE_ID_ATTACK;
	}
	
	public override bool Transition( CFSMMsg FSMMsg, out FSM_STATE nNextStateID )
	{
		nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;

		FSM_INPUT nInputID = FSMMsg.m_nInputID;
		
		// Only IDLE, HIDE and CHANGE_TEAM can leave an attack in progress; every other input is
		// rejected.
		switch( nInputID )
		{	
			case FSM_INPUT.FSM_INPUT_ID_IDLE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
				return true;
			case FSM_INPUT.FSM_INPUT_ID_HIDE:
				nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
				return true;
			case FSM_INPUT.FSM_INPUT_ID_CHANGE_TEAM:
				nNextStateID = FSM_STATE.FSM_STATE_ID_CHANGE;
				return true;
			default:
				return false;
		}
	}
}
