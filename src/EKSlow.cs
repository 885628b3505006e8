public class EKSlow : EKUnitStatus
{
	public override EKUnitStatusType statusType
	{
		get { return EKUnitStatusType.Slow; }
	}

	protected override void ApplyPower(int delta)
	{
		m_owner.unitObjData.moveParam -= delta;
		m_owner.ApplyAnimationSpeed();
	}

	protected override void OnStart()
	{
		m_owner.ShowMoveSpeedDownEffect();
	}

	protected override void OnEnd()
	{
		m_owner.HideMoveSpeedDownEffect();
	}
}
