using UnityEngine;

// 화상: 1초마다 value(스킬 적중 시 공격력 x power%) 만큼 방어 무시 데미지.
public class EKBurn : EKUnitStatus
{
	const float TICK_TIME = 1f;
	float m_tickTimer = 0f;

	public override EKUnitStatusType statusType
	{
		get { return EKUnitStatusType.Burn; }
	}

	protected override void OnStart()
	{
		m_tickTimer = 0f;
		m_owner.ShowBurnEffect();
	}

	protected override void OnEnd()
	{
		m_owner.HideBurnEffect();
	}

	protected override void OnUpdate(float deltaTime)
	{
		m_tickTimer += deltaTime;
		if (m_tickTimer >= TICK_TIME)
		{
			m_tickTimer -= TICK_TIME;

			int damage = Mathf.FloorToInt(GetMaxValue());
			if (damage > 0 && m_owner.isLive)
			{
				m_owner.OnDamage(damage, false, true);
			}
		}
	}
}
