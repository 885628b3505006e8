public class EKReduceDamage : EKUnitStatus
{
	public override EKUnitStatusType statusType
	{
		get { return EKUnitStatusType.ReduceDamage; }
	}

	protected override void ApplyPower(int delta)
	{
		m_owner.unitObjData.reduceDamage += delta;
	}

	protected override void OnStart()
	{
		m_owner.ShowDefenceAura();
	}

	protected override void OnEnd()
	{
		m_owner.HideDefenceAura();
	}
}
