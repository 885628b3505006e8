/// <summary>
/// Registers eleven unit states, from appear through fly, and makes the one registered under HIDE
/// current; if none carries that ID, GetState gives null.
/// </summary>
public class CFSM_Unit : CFSM {

	// Setup state				// In Derived class
	public override void SetupState() {
		currStateID = FSM_STATE.FSM_STATE_ID_HIDE;

		AddState( new CState_Unit_Appear() );
		AddState( new CState_Unit_Idle() );
		AddState( new CState_Unit_Attack() );
		AddState( new CState_Unit_SpecialAttack() );
		AddState( new CState_Unit_Defense() );
		AddState( new CState_Unit_Walk() );
		AddState( new CState_Unit_BackWalk() );
		AddState( new CState_Unit_Hit() );
		AddState( new CState_Unit_Die() );
		AddState( new CState_Unit_Hide() );
		AddState( new CState_Unit_Fly() );

		currState = GetState( currStateID );
	}
}
