using UnityEngine;

// 소환수 (UnitType.Summon)
public class SummonUnitObject : UnitObject
{
	// TODO [battle] 소환수의 수명 규칙(시간/조건)을 모른다.
	public void StartLifeCheck()
	{
	}

	// TODO [battle] 방어 중 이펙트 (프리팹을 모른다)
	public void ShowDefenceEffect()
	{
	}

	public void HideDefenceEffect()
	{
	}
}
