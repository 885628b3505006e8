namespace Lorneren
{
	// テーブルの attackType / specialAttackType 列 (Util.Parse)
	public enum AttackType
	{
		Nomal,
		Fire,
		Slow,
		Defense,
		Heal,
	}
}
