public class EKSpdUP : EKUnitStatus
{
	public override EKUnitStatusType statusType
	{
		get { return EKUnitStatusType.Spdup; }
	}

	protected override void ApplyPower(int delta)
	{
		m_owner.unitObjData.moveParam += delta;
		m_owner.ApplyAnimationSpeed();
	}

	protected override void OnStart()
	{
		m_owner.ShowMoveSpeedEffect();
	}

	protected override void OnEnd()
	{
		m_owner.HideMoveSpeedEffect();
	}
}
