public class EKHaste : EKUnitStatus
{
	public override EKUnitStatusType statusType
	{
		get { return EKUnitStatusType.Haste; }
	}

	protected override void ApplyPower(int delta)
	{
		m_owner.unitObjData.attackParam += delta;
	}

	protected override void OnStart()
	{
		m_owner.ShowAttackSpeedEffect();
	}

	protected override void OnEnd()
	{
		m_owner.HideAttackSpeedEffect();
	}
}
