/*
 * Drives a base camp through idle, attack, hit and die states. SetupState registers the four
 * states and makes the one registered under the idle ID current. The attack state plays its
 * animation and throws the current weapon on the animation's throw event. When the animation ends
 * it marks its step as finished, and its OnEnd sends an idle input back to the owner. The shared
 * base class gives every base camp state typed access to the owner and its animation manager.
 */
using UnityEngine;

public class CFSM_BaseCamp : CFSM {

	// Setup state				// In Derived class
	public override void SetupState() {
		currStateID = FSM_STATE.FSM_STATE_ID_IDLE;

		AddState( new CState_BaseCamp_Idle() );
		AddState( new CState_BaseCamp_Attack() );
		AddState( new CState_BaseCamp_Hit() );
		AddState( new CState_BaseCamp_Die() );
		
		currState = GetState( currStateID );
	}
}


//---------------------------------------------------
// Base Camp's States
//---------------------------------------------------
#region Base Camp states

	public class CState_BaseCamp_Attack : CState_BaseCamp_Base {
		/* Public 함수 */
		public override void OnEnd() {
            // Sends an idle input to the owner so the FSM returns to idle once the attack is over.
            CFSM.SendFSMMessage( ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, 0 );
		}

		public override void OnEnter() {
			spineAnimationManager.CrossFadeAuto( StringList.ATTACK, false );
			// Assigning rather than adding replaces any handler left by an earlier entry, so a
			// re-entered attack keeps just one.
			spineAnimationManager.EventTrigger = delegate( string eventName, int param ) {
				if ( eventName == StringList.THROW ) {
                        SoundManager.instance.PlaySound(SoundManager.SoundType.character
                            , SoundManager.characterSoundName.camp_attack.ToString());
						// A throw happens only if a weapon is equipped, it is a throw weapon and
						// AvailableBasicAction(0.0f) allows it. The camp attack sound plays on
						// every throw event either way.
						if ( ownerBaseCamp.GetCurrentWeapon() && ownerBaseCamp.GetCurrentWeapon().weaponType == WeaponObject.WeaponType.Throw ) {
							if ( ownerBaseCamp.AvailableBasicAction( 0.0f ) ) {
								ownerBaseCamp.GetCurrentWeapon().ThrowWeapon( ownerBaseCamp.targetObject );
							}
						}
				}
			};
			// Both triggers are cleared first, so a later animation on the shared manager cannot
			// call back into this state; then the step is set to END.
			spineAnimationManager.EndEventTrigger = delegate() {
				spineAnimationManager.EventTrigger = null;
				spineAnimationManager.EndEventTrigger = null;

				SetStateStep( STATE_STEP.STATE_STEP_END );
			};

			// The timer is reset and the step is set to UPDATE, so each entry starts fresh.
			m_stateTimer = 0.0f;

			stateStepID = STATE_STEP.STATE_STEP_UPDATE;		// 현재 Update
		}

		public override void OnUpdate() {
		}

		public override void SetStateID() {
			stateID = FSM_STATE.FSM_STATE_ID_ATTACK;
		}
		
		/// <summary>
		/// Maps an input to the next state ID, and returning true asks ProcessFSMMsg to switch.
		/// ProcessFSMMsg skips an ID with no registered state. An ATTACK input selects this same
		/// state again and calls its Init once more. Any other input returns false and keeps the
		/// current state.
		/// </summary>
		public override bool Transition( CFSMMsg FSMMsg, out FSM_STATE nNextStateID ) {
			// The out parameter must be set on every path; ProcessFSMMsg ignores it when false is
			// returned.
			nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
		
			FSM_INPUT nInputID = FSMMsg.m_nInputID;

			switch ( nInputID ) {
				case FSM_INPUT.FSM_INPUT_ID_IDLE: {
					nNextStateID = FSM_STATE.FSM_STATE_ID_IDLE;
					return true;
				}
				case FSM_INPUT.FSM_INPUT_ID_ATTACK: {
					nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
					return true;
				}
				case FSM_INPUT.FSM_INPUT_ID_MOVE: {
					nNextStateID = FSM_STATE.FSM_STATE_ID_MOVE;
					return true;
				}
				case FSM_INPUT.FSM_INPUT_ID_DIE: {
					nNextStateID = FSM_STATE.FSM_STATE_ID_DIE;
					return true;
				}
				case FSM_INPUT.FSM_INPUT_ID_CLIMB_TOWER: {
					nNextStateID = FSM_STATE.FSM_STATE_ID_CLIMB;
					return true;
				}
				case FSM_INPUT.FSM_INPUT_ID_HIDE: {
					nNextStateID = FSM_STATE.FSM_STATE_ID_HIDE;
					return true;
				}
			}

			return false;
		}
	}


	/// <summary>
	/// CFSM.Init assigns ownerFSM only after SetupState has built the states, so these properties
	/// depend on that step having run.
	/// </summary>
	public abstract class CState_BaseCamp_Base : CState {
		private BaseCampObject m_ownerBaseCamp = null;

		// OwnerBaseCamp 프로퍼티
		// FSM의 OwnerObject를 BaseCamp로 캐스팅해서 가지고 있게 한다.
		//---------------------------------------------
		protected BaseCampObject ownerBaseCamp {
			get {
				// The cast is cached on first success. If the owner is not a BaseCampObject, the
				// result is null and the cast is retried on each read.
				if ( m_ownerBaseCamp == null ) {
					m_ownerBaseCamp = ownerFSM.ownerObject as BaseCampObject;
				}
				return m_ownerBaseCamp;
			}
		}

		protected SpineAnimationManager spineAnimationManager {
			get {
				// Not cached, so it always returns the owner's current animation manager.
				return ownerFSM.ownerObject.modelAnimationManager;
			}
		}
	}

#endregion
