using UnityEngine;

public class TacticsObjectData : ListDataBase {
	/// <summary>
	/// 0: 에너지 충전 속도 증가
	///	1: 최대 에너지 증가
	///	2: 체력 증가(전체 병사)
	///	3: 공격력 증가(전체 병사)
	///	4: 특기 게이지 충전 증가
	/// 5: 기본적으로 니뮴 획득량 증가
	/// 6: 기본적으로 경험치 획득량 증가
	/// 7: 쿨타임 감소
	/// </summary>
	public enum TacticsType{ energyCharge, maxEnergy, hitPoint, attack, leadership, gatherGold, gatherExp, coolTime, OutOfIndex, Max = OutOfIndex }

	public TacticsObjectData(TacticsType tacticsType)
	{
		this.tacticsType = tacticsType;
	}

	public TacticsType tacticsType { get; private set; }
}
