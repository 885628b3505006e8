namespace Lorneren
{
	// 테이블의 growthType / unitGrowths.type 열 (Util.Parse)
	public enum GrowthType
	{
		Attack_L,
		Defense,
	}
}
