using UnityEngine;

/// <summary>
/// Carries only an event message id; no other data travels with it.
/// </summary>
public class CEventMessage {
	/* Member var. */

	public EventMessageID	messageID;		// Example : EventMessageID.MSG_ID_CLIMB
}
