namespace SkillSystem
{
	// 이름(소문자)이 attackAction 테이블의 열 이름이다.
	public enum EKAttatkType
	{
		Knockback,
		Drain,
		Direct,
		percent,
	}
}
