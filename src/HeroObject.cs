using UnityEngine;

// 영웅: 플레이어가 좌우로 조작하거나(isAuto == false) AI 가 움직인다. 룬 스킬을 가진다.
public class HeroObject : UnitObject
{
	// 위험 판단: 남은 체력 비율(%)
	const float DANGEROUS_HP_PERCENT = 30f;

	private float m_axisX = 0f;
	private bool m_isAuto = true;

	/// <summary>
	/// 좌우 입력 (-1 ~ 1). 0 이면 정지.
	/// </summary>
	public float AxisX
	{
		get { return m_axisX; }
		set { m_axisX = Mathf.Clamp(value, -1f, 1f); }
	}

	public bool isAuto
	{
		get { return m_isAuto; }
	}

	protected override void _Init()
	{
		base._Init();

		m_objType = ObjectType.Hero;
		m_fsm = new CFSM_Hero();
		m_fsm.ownerObject = this;
	}

	public override void SetUnitData(Unit unit)
	{
		base.SetUnitData(unit);

		skills.Clear();
		if (unit is Hero)
		{
			skills = ((Hero)unit).GetActiveSkillDic();
		}
	}

	public void SetAuto(bool isAuto)
	{
		m_isAuto = isAuto;
		m_axisX = 0f;
	}

	public void Left()
	{
		m_axisX = -1f;
	}

	public void Right()
	{
		m_axisX = 1f;
	}

	public void Stop()
	{
		m_axisX = 0f;
	}

	/// <summary>
	/// 입력 방향으로 바라보게 한다.
	/// </summary>
	public void ApplyMoveDir()
	{
		if (m_axisX > 0f)
		{
			SetMoveDir(MoveDir.Right, true);
		}
		else if (m_axisX < 0f)
		{
			SetMoveDir(MoveDir.Left, true);
		}
	}

	// 남은 체력이 DANGEROUS_HP_PERCENT 미만이면 위험 (룬의 도주/회복 판단)
	public bool isDangerous()
	{
		return isLive && objectData.remainHPPercent < DANGEROUS_HP_PERCENT;
	}

	public override bool Move()
	{
		float movePos = (currentMoveDir == MoveDir.Right ? 1 : -1) * unitObjData.moveSpeed * Time.deltaTime * currentTimeScale;
		if (!isAuto)
		{
			movePos *= Mathf.Abs(m_axisX);
		}

		Vector3 position = cachedTransform.position;
		position.x = Mathf.Clamp(position.x + movePos, ObjectManager.Instance.limitMinXPos, ObjectManager.Instance.limitMaxXPos);
		cachedTransform.position = position;
		return true;
	}

	protected override void _UpdateSkillCoolTime()
	{
		foreach (EKSkillDataWrapper skill in skills.Values)
		{
			skill.UpdateCoolTime(Time.deltaTime * currentTimeScale);
		}
	}
}
