using System.Collections.Generic;

/// <summary>
/// Base state machine. Derived classes register their states in SetupState and pick the start
/// state; messages are queued and applied on Update.
/// </summary>
public abstract class CFSM
{
	// Controlling state machine
	// Controlling all states from here.

	/* Private data. */
	private CState				m_CurrState;			// Current state	(Node)
	private TObject		m_ownerObject;			// Owner(Individual) of this FSM
	/* Protected data. */
	protected List<CFSMMsg>					m_List_FSMMsg = new List<CFSMMsg>();			// Message queue (if there's no money than create a FSM message, KEEP in that queue).
	protected Dictionary<FSM_STATE, CState>	m_Map_State = new Dictionary<FSM_STATE, CState>();				// All states of FSM
	protected FSM_STATE						m_nCurrStateID = FSM_STATE.FSM_STATE_ID_HIDE;	// Current State ID

	public int m_nTrolTemplateID = 10507;	// Now troll(obj) ID

	/* public member function. */
	public CFSM() {
		// SetupState is virtual and runs here from the base constructor, so a derived override
		// runs before the derived constructor body.
		Init();
	}

	#region Get, Set property
	public CState currState {
		get {
			return m_CurrState;
		}
		set {
			m_CurrState = value;
		}
	}

	public int MsgCount {
		get {
			return m_List_FSMMsg.Count;
		}
	}
			
	public FSM_STATE currStateID {
		get {
			return m_nCurrStateID;
		}
		set {
			m_nCurrStateID = value;
		}
	}
				
	public TObject ownerObject {
		get {
			return m_ownerObject;
		}
		set {
			m_ownerObject = value;
		}
	}
	#endregion
			
	public void AddFSMMsg( CFSMMsg FSMMsg )
	{
		m_List_FSMMsg.Add( FSMMsg );
	}
	
	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so every registered state must report a distinct
	/// stateID.
	/// </summary>
	public void AddState( CState state ) {
		m_Map_State.Add( state.stateID, state );
	}
	
	// Get current state
	public CState GetState( FSM_STATE nStateID ) {
		// An unregistered id yields null; ProcessFSMMsg then skips that message.
		if ( m_Map_State.ContainsKey( nStateID ) == false ) {
			return null;
		}
		return m_Map_State[ nStateID ];
	}
	
	// class init.
	public void Init() {
		// Setup the following classes with the appropriate settings. Pattern over magic numbers!
		SetupState();	// Setup state				// Need to overriding in derived class

		// Every state gets its owner FSM here, after SetupState, so states must not use ownerFSM
		// while they are being constructed.
		foreach ( KeyValuePair<FSM_STATE, CState> kvp in m_Map_State ) {
			kvp.Value.ownerFSM = this;
		}
	}

	//--------------------------------------Message Center--------------

	// Send a specific fsm message to a target.
	// If this msg id is defined not to be delay until an update is called, then it can be
	// invoked imediately from here. Otherwise it will be stored in a queue, and when an update
	// is called the queued messages will be processed in that sequence.
	public static void SendFSMMessage( TObject tObject, FSM_INPUT nInputID, float stateTotalTime = 0f, object param = null ) { 
		// A null target drops the message. With the switch below empty, every message is queued
		// rather than applied at once.
		if ( tObject != null ) {
			CFSMMsg msg = new CFSMMsg() { m_nInputID = nInputID, m_param = param, m_stateTotalTime = stateTotalTime };

			// Decide when to process message received by SendFSMMessage method into CFSM.
			switch ( nInputID ) {
				//상태전환 처리 지연을 원할 경우 각 FSM에 종속적인 메시지 ID를 아래 switch() 문에 추가할 것.
				//이유는 SendMessage()라는 함수가 보내진 메시지가 실시간으로 처리되기도 하고, 
				//프레임 갱신 막간을 이용하여 처리되기도 하기 때문.
			}

			tObject.PushFSMMsg( msg );
		}
	}

	/// <summary>
	/// Each accepted transition replaces currState, so the next queued message is judged by the
	/// newly entered state. The list must not grow while this loop runs, because List enumeration
	/// throws on modification.
	/// </summary>
	private void ProcessFSMMsg() {
		foreach ( CFSMMsg FSMMsg in m_List_FSMMsg ) {
			FSM_STATE nextState;
			if ( Transition( FSMMsg, out nextState ) ) {
				CState statePtr = GetState( nextState );
				if ( statePtr == null ) {
					continue;
				} else {
					currState = statePtr;
					currStateID = nextState;

					// Init runs on every accepted transition, including one into the current
					// state, which restarts that state.
					currState.Init();
					
					ownerObject.currFSMMsg = FSMMsg;
				}				
			}
		}

		m_List_FSMMsg.Clear();
	}

	//---------------------------------------------------

	/* public member function. */
		
	public void Release() {		// Release fsm
		// The lists are null afterwards, so this FSM must not be updated or sent messages again.
		m_List_FSMMsg.Clear();
		m_List_FSMMsg = null;
		
		m_Map_State.Clear();
		m_Map_State = null;
	}

	virtual public void Run() {
	}

	public abstract void SetupState();	// Setup state			// In Derived class

	private bool Transition(CFSMMsg FSMMsg, out FSM_STATE nNextStateID) {
		return currState.Transition(FSMMsg, out nNextStateID);
	}
	
	public void Update() {
		// Queued messages go first, so a state entered this frame also gets its Update this frame.
		// Run comes last.
		ProcessFSMMsg();

		if ( currState != null ) {
			currState.Update();
		}
		Run();
	}
}
