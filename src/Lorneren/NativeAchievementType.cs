namespace Lorneren
{
	// Google Play Games 업적. User.UnlockAchievementForLevel 은 Level10 부터 Level50 까지 ++ 로 10 레벨씩 진행하므로,
	// Level20 / Level30 / Level40 도 그 사이에 둔다.
	public enum NativeAchievementType
	{
		Level10,
		Level20,
		Level30,
		Level40,
		Level50,
		Stage45,
		Stage75,
		Stage95,
		EFCClear,
		EFC_HighRanker,
		EFC_Champion,
		PVP_Gold,
		PVP_Black,
		PVP_Red,
		PVP_Brown,
		PVP_Purple,
		PVP_Blue,
		PVP_Yellow,
		PVP_White,
		UnitCollect_10,
		UnitCollect_75,
		UnitCollect_95,
		UnitCollect_100,
	}
}
