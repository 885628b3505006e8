namespace Lorneren
{
	// 비트 플래그: SupportL_Xxx = SupportL | Xxx (호출하는 쪽은 unitType & SupportL / SupportM 으로 지원 유닛을 구분한다).
	// 테이블의 type 열은 이름으로 쓴다 (Util.Parse).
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
