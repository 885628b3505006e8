namespace Lorneren
{
	// ビットフラグ: SupportL_Xxx = SupportL | Xxx (呼び出し側は unitType & SupportL / SupportM で支援ユニットを見分ける)。
	// テーブルの type 列は名前で書く (Util.Parse)。
	public enum UnitType
	{
		None = 0,
		Attack = 1,
		Defense = 2,
		Balance = 4,
		Speed = 8,
		Range = 16,
		Special = 32,
		Summon = 64,
		SupportL = 128,
		SupportM = 256,
		SupportL_Attack = SupportL | Attack,
		SupportL_Defense = SupportL | Defense,
		SupportL_Balance = SupportL | Balance,
		SupportL_Speed = SupportL | Speed,
		SupportL_Range = SupportL | Range,
		SupportL_Special = SupportL | Special,
	}
}
