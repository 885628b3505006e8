public class EKAttackDown : EKUnitStatus
{
	public override EKUnitStatusType statusType
	{
		get { return EKUnitStatusType.AttackDown; }
	}

	protected override void ApplyPower(int delta)
	{
		m_owner.unitObjData.attackRate -= delta;
	}

	protected override void OnStart()
	{
		m_owner.ShowAttackDownEffect();
	}

	protected override void OnEnd()
	{
		m_owner.HideAttackDownEffect();
	}
}
