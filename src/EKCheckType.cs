public enum EKCheckType
{
	None,
}
