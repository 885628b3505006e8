/// <summary>
/// Registers seven flag-unit states, mixing flag-specific idle, walk and climb with shared unit
/// states, and makes the state registered under HIDE current.
/// </summary>
public class CFSM_Flag_Unit : CFSM {

	// Setup state				// In Derived class
	public override void SetupState() {
		currStateID = FSM_STATE.FSM_STATE_ID_HIDE;

		AddState( new CState_flag_Unit_Idle() );
		AddState( new CState_flag_Unit_Walk() );
		AddState( new CState_flag_Unit_Climb() );
		AddState( new CState_Unit_Hit() );
		AddState( new CState_Unit_Die() );
		AddState( new CState_Unit_Hide() );
		AddState( new CState_Unit_Fly() );

		currState = GetState( currStateID );
	}
}
