public class EKAtkUP : EKUnitStatus
{
	public override EKUnitStatusType statusType
	{
		get { return EKUnitStatusType.Atkup; }
	}

	protected override void ApplyPower(int delta)
	{
		m_owner.unitObjData.attackRate += delta;
	}

	protected override void OnStart()
	{
		m_owner.ShowAttackAura();
	}

	protected override void OnEnd()
	{
		m_owner.HideAttackAura();
	}
}
