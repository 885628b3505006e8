namespace Lorneren
{
	// Google Play Games の実績。User.UnlockAchievementForLevel は Level10 から Level50 まで ++ で 10 レベルずつ進むので、
	// Level20 / Level30 / Level40 もその間に並ぶ。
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
