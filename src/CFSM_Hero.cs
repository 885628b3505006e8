/// <summary>
/// Registers eleven hero states, from appear through fly, and makes the one registered under HIDE
/// current; if none carries that ID, GetState gives null.
/// </summary>
public class CFSM_Hero : CFSM {

	// Setup state				// In Derived class
	public override void SetupState() {
		currStateID = FSM_STATE.FSM_STATE_ID_HIDE;

		AddState( new CState_Hero_Appear() );
		AddState( new CState_Hero_Idle() );
		AddState( new CState_Hero_Attack() );
		AddState( new CState_Hero_SpecialAttack() );
		AddState( new CState_Hero_Defense() );
		AddState( new CState_Hero_Walk() );
		AddState( new CState_Hero_BackWalk() );
		AddState( new CState_Hero_Hit() );
		AddState( new CState_Hero_Die() );
		AddState( new CState_Hero_Hide() );
		AddState( new CState_Hero_Fly() );

		currState = GetState( currStateID );
	}
}
