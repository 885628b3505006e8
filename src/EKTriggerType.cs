public enum EKTriggerType
{
	None,
}
