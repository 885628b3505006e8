/*
 * A hero movement state: it loops the walk clip, re-evaluates facing every frame, and either keeps
 * moving or hands off to attack, defense or idle. Auto heroes face forward for their camp unless
 * RuneAwayCheck reverses them, and they stop to act once a basic action is available and they are
 * not in danger. Manually controlled heroes move while AxisX is non-zero and go idle otherwise.
 * Any accepted transition stops auto heroes and restores the default move direction.
 */
using UnityEngine;

public class CState_Hero_Walk : CState_Hero_Base
{
	public CState_Hero_Walk()
	{
	}
	
	public override void OnEnd()
	{
	}
	
	public override void OnEnter()
	{
		// Looping walk clip at moveAnimationSpeed on both models.
		this.modelAnimationManager.CrossFadeAuto (StringList.WALK, true, ownerHero.moveAnimationSpeed);

		if (this.subModelAnimationManager) {
			this.subModelAnimationManager.CrossFadeAuto (StringList.WALK, true, ownerHero.moveAnimationSpeed);
		}

		m_stateTimer = 0;
		m_stateTime = ownerHero.currFSMMsg.m_stateTotalTime;
		
		_SetMoveDIr();
		
		stateStepID = STATE_STEP.STATE_STEP_UPDATE;
	}
	
	private void _SetMoveDIr()
	{
		// Only auto heroes are turned: the player camp faces right and the enemy camp left,
		// reversed when RuneAwayCheck is true; other camps keep their direction. ApplyMoveDir runs
		// in every case.
		if (ownerHero.isAuto) {
			switch(ownerHero.currentCamp) {
				case TObject.CampType.Player:
					if(ObjectManager.Instance.RuneAwayCheck(ownerHero)) {
						ownerHero.Left ();
					} else {
						ownerHero.Right();
					}
					break;
				case TObject.CampType.Enemy:
					if(ObjectManager.Instance.RuneAwayCheck(ownerHero)) {
						ownerHero.Right();
					} else {
						ownerHero.Left ();
					}
					break;
			}
		}

		ownerHero.ApplyMoveDir();
	}
	
	public override void OnUpdate()
	{
		if(ownerHero.isAuto) {

			_SetMoveDIr();

			// When not in danger and able to act, Nomal and Heal units stop and request an attack,
			// Defense units request defense, both after attackDelay; other attack types send
			// nothing and do not move this frame.
			if(!ownerHero.isDangerous()) {
				if(ownerFSM.ownerObject.AvailableBasicAction()) {

					switch( ownerHero.unitItem.GetAttackType() )
					{
					case Lorneren.AttackType.Nomal: 
					case Lorneren.AttackType.Heal: 
						ownerHero.Stop();
						CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_ATTACK, ownerHero.unitObjData.attackDelay);
						break;
					case Lorneren.AttackType.Defense:
						ownerHero.Stop();
						CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_DEFENSE, ownerHero.unitObjData.attackDelay);
						break;
					}
				} else {
					_SetMoveDIr();
					ownerHero.Move();
				}
			} else {
				// In danger, the hero keeps moving while RuneAwayCheck holds; otherwise it stops
				// and goes idle with no delay.
				if(ObjectManager.Instance.RuneAwayCheck(ownerHero)) {
					_SetMoveDIr();
					ownerHero.Move();
				} else {
					ownerHero.Stop();
					CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, 0);
				}
			}
		} else {
			// Any non-zero stick value keeps walking; at zero, idle is requested with attackDelay
			// as the delay.
			if(Mathf.Abs(ownerHero.AxisX) > 0.0f) {
				_SetMoveDIr();
				ownerHero.Move();
			} else {
				CFSM.SendFSMMessage(ownerFSM.ownerObject, FSM_INPUT.FSM_INPUT_ID_IDLE, ownerHero.unitObjData.attackDelay);
			}
		}
	}

	public override void SetStateID()
	{
		stateID = FSM_STATE.FSM_STATE_ID_MOVE;
	}
	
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
		case FSM_INPUT.FSM_INPUT_ID_HIT:
			nNextStateID = FSM_STATE.FSM_STATE_ID_HIT;
			r = true;
			break;
		case FSM_INPUT.FSM_INPUT_ID_ATTACK:
			nNextStateID = FSM_STATE.FSM_STATE_ID_ATTACK;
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
		
		// Accepted exits stop only auto heroes, but every hero gets its default move direction
		// back.
		if (r && ownerHero != null) {
			if(ownerHero.isAuto) {
				ownerHero.Stop();
			}

			ownerHero.SetDefaultMoveDir();
		}
		
		return r;
	}
}
