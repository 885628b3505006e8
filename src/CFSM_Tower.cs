/// <summary>
/// Registers the tower's idle, attack, change and hide states and starts in the state registered
/// under HIDE.
/// </summary>
public class CFSM_Tower : CFSM {

	// Setup state				// In Derived class
	public override void SetupState() {
		currStateID = FSM_STATE.FSM_STATE_ID_HIDE;

		AddState( new CState_Tower_Idle() );
		AddState( new CState_Tower_Attack() );
		AddState( new CState_Tower_Change() );
		AddState( new CState_Tower_Hide() );

		currState = GetState( currStateID );
	}
}
