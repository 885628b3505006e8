using UnityEngine;

// 빙결: 걸려 있는 동안 유닛의 시간이 멈춘다.
public class EKCold : EKUnitStatus
{
	public override EKUnitStatusType statusType
	{
		get { return EKUnitStatusType.Cold; }
	}

	protected override void OnStart()
	{
		m_owner.Cold();
	}

	protected override void OnEnd()
	{
		m_owner.EndCold();
	}

	// 빙결 중에는 유닛의 타임스케일이 0 이므로 지속시간은 게임 시간으로 센다.
	protected override float GetDeltaTime()
	{
		return Time.deltaTime;
	}
}
