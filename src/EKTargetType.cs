public enum EKTargetType
{
	None,
	Foward,
	Back,
	Boss,
	Week,
	All,
}
