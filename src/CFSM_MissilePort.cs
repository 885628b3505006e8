/// <summary>
/// Registers the missile port's appear, idle, attack and hide states and makes the state registered
/// under HIDE current.
/// </summary>
public class CFSM_MissilePort : CFSM {

	// Setup state				// In Derived class
	public override void SetupState() {
		currStateID = FSM_STATE.FSM_STATE_ID_HIDE;

		AddState( new CState_MissilePort_Appear() );
		AddState( new CState_MissilePort_Idle() );
		AddState( new CState_MissilePort_Attack() );
		AddState( new CState_MissilePort_Hide() );

		currState = GetState( currStateID );
	}
}
