public enum EKRuneType
{
	None,
	Rune_Attack,
	Rune_Heal,
	Rune_Support,
	Rune_Summon,
	Rune_Passive,
}
