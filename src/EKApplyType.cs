public enum EKApplyType
{
	None,
}
