namespace Lorneren
{
	// 테이블의 attackType / specialAttackType 열 (Util.Parse)
	public enum AttackType
	{
		Nomal,
		Fire,
		Slow,
		Defense,
		Heal,
	}
}
