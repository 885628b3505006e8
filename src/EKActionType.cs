public enum EKActionType
{
	None,
	Attack,
	Heal,
	Summon,
	Buff,
	Debuff,
	Param,
}
