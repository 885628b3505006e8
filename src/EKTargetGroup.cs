public enum EKTargetGroup
{
	None,
	Enemy,
	Ally,
	Self,
}
