using UnityEngine;

// 기지(커맨더)의 수치: 체력, 포격 공격력, 에너지(유닛 소환 자원)
public class BaseCampObjectData : TObjectData
{
	public int hitPoint;
	public int attack;
	public int specialAttack;
	public int maxEnergy;
	public float energyChargeTime;	// 에너지가 0에서 가득 찰 때까지의 시간
	public int attackMaxCnt;
	public float attackChargeTime;

	public void SetBaseData(int hitPoint, int attack, int specialAttack, float attackAreaRange, float specialAttackAreaRange, int maxEnergy, float energyChargeTime, int attackMaxCnt, float attackChargeTime)
	{
		this.hitPoint = hitPoint;
		this.attack = attack;
		this.specialAttack = specialAttack;
		this.attackAreaRange = attackAreaRange;
		this.specialAttackAreaRange = specialAttackAreaRange;
		this.maxEnergy = maxEnergy;
		this.energyChargeTime = energyChargeTime;
		this.attackMaxCnt = attackMaxCnt;
		this.attackChargeTime = attackChargeTime;

		ResetData();
	}

	public void ResetData()
	{
		currentMaxHitPoint = hitPoint;
		currentHitPoint = hitPoint;
	}
}
