/*
 * Carries one state-machine input: its ID, an optional payload and a state time; Init restores the
 * defaults.
 */
using UnityEngine;

public class CFSMMsg
{
	/* Public data. */

	public object m_param;

	public float m_stateTotalTime;

	public FSM_INPUT	m_nInputID;				// Input message ID

	public void Init()
	{
		m_nInputID = FSM_INPUT.FSM_INPUT_ID_IDLE;
		m_stateTotalTime = 0f;
		m_param = null;
	}
}
