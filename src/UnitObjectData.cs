using UnityEngine;

// 유닛의 전투 중 수치. 기본값(SetBaseData)에 상태이상(EKUnitStatus)이 주는 보정값을 더해서 읽는다.
public class UnitObjectData : TObjectData
{
	public int lv;
	public int hitPoint;
	public int baseAttack;
	public int specialAttack;
	public float attackSpeed;
	public float attackRange;
	public float specialAttackRange;
	public float baseMoveSpeed;
	public float cost;

	// 상태이상 보정값 (%)
	public int attackRate;		// Atkup(+), AttackDown(-)
	public int attackParam;		// Haste(+) : 공격 속도
	public int moveParam;		// Spdup(+), Slow(-) : 이동 속도
	public int reduceDamage;	// ReduceDamage(+) : 받는 데미지 감소
	public int critical;
	public int drain;

	// 피격/날아간 뒤 슈퍼아머 시간
	public float superArmorTime = 0.5f;

	public int attack
	{
		get { return Mathf.Max(0, Mathf.FloorToInt(baseAttack * (100 + attackRate) / 100f)); }
	}

	public float moveSpeed
	{
		get { return Mathf.Max(0f, baseMoveSpeed * (1f + moveParam / 100f)); }
	}

	public float attackDelay
	{
		get { return attackSpeed / Mathf.Max(0.1f, 1f + attackParam / 100f); }
	}

	public void SetBaseData(int lv, int hitPoint, int attack, float attackSpeed, float attackRange, float attackAreaRange, float specialAttackRate, int specialAttack, float specialAttackRange, float specialAttackAreaRange, float moveSpeed, float cost)
	{
		this.lv = lv;
		this.hitPoint = hitPoint;
		this.baseAttack = attack;
		this.attackSpeed = attackSpeed;
		this.attackRange = attackRange;
		this.attackAreaRange = attackAreaRange;
		this.specialAttackRate = specialAttackRate;
		this.specialAttack = specialAttack;
		this.specialAttackRange = specialAttackRange;
		this.specialAttackAreaRange = specialAttackAreaRange;
		this.baseMoveSpeed = moveSpeed;
		this.cost = cost;

		currentMaxHitPoint = hitPoint;
		currentHitPoint = hitPoint;
	}

	public void SetBaseData(int lv, int hitPoint, int attack, int specialAttack, float moveSpeed)
	{
		this.lv = lv;
		this.hitPoint = hitPoint;
		this.baseAttack = attack;
		this.specialAttack = specialAttack;
		this.baseMoveSpeed = moveSpeed;

		currentMaxHitPoint = hitPoint;
		currentHitPoint = hitPoint;
	}

	public void SetCurrentHitPoint(int hitPoint)
	{
		currentHitPoint = Mathf.Clamp(hitPoint, 0, currentMaxHitPoint);
	}

	public void ResetData()
	{
		currentMaxHitPoint = hitPoint;
		currentHitPoint = hitPoint;

		attackRate = 0;
		attackParam = 0;
		moveParam = 0;
		reduceDamage = 0;
	}
}
