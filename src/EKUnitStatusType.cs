using System;

// 비트 플래그: 이름(소문자)이 액션 테이블의 열 이름이다.
[Flags]
public enum EKUnitStatusType
{
	None = 0,
	Atkup = 1 << 0,
	ReduceDamage = 1 << 1,
	Spdup = 1 << 2,
	Haste = 1 << 3,
	AttackDown = 1 << 4,
	Burn = 1 << 5,
	Cold = 1 << 6,
	Slow = 1 << 7,
}
