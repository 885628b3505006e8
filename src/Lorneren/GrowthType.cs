namespace Lorneren
{
	// テーブルの growthType / unitGrowths.type 列 (Util.Parse)
	public enum GrowthType
	{
		Attack_L,
		Defense,
	}
}
