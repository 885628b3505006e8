public enum EKSummonType
{
	SummonUnit,
	SummonEffect,
}
