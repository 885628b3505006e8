using UnityEngine;

// TObject 의 전투 중 수치 (체력, 공격 범위)
public class TObjectData
{
	public int currentHitPoint;
	public int currentMaxHitPoint;

	public float attackAreaRange;
	public float specialAttackAreaRange;
	public float specialAttackRate;

	public float remainHPPercent
	{
		get
		{
			if (currentMaxHitPoint <= 0)
				return 0f;
			return Mathf.Clamp01((float)currentHitPoint / (float)currentMaxHitPoint) * 100f;
		}
	}
}
