using UnityEngine;
using System.Collections.Generic;

// 유닛 상태이상의 베이스.
// 스킬(또는 아이템 오라)마다 skillId 로 따로 걸리고, 걸린 것 중 가장 센 power 가 적용된다.
// 지속시간은 attribute.applyPower (초), 0 이면 Out/Exit 로 풀릴 때까지 유지된다.
public abstract class EKUnitStatus
{
	protected class StatusInfo
	{
		public int power;
		public float value;
		public float remainTime;
	}

	protected UnitObject m_owner;
	protected Dictionary<string, StatusInfo> m_infos = new Dictionary<string, StatusInfo>();
	protected int m_appliedPower = 0;
	private bool m_isStarted = false;
	private List<string> m_removeKeys = new List<string>();

	public abstract EKUnitStatusType statusType { get; }

	public bool isActive
	{
		get { return m_infos.Count > 0; }
	}

	public void Init(UnitObject owner)
	{
		m_owner = owner;
		m_infos.Clear();
		m_appliedPower = 0;
		m_isStarted = false;
		owner.OnUpdate += Update;
	}

	public void Enter(string skillId, EKSkillDataWrapper.AttributeWrapper attribute)
	{
		if (m_owner == null || attribute == null || !m_owner.isLive)
			return;

		if (attribute.successRate < Util.Rand(1, 100))
			return;

		StatusInfo info = new StatusInfo();
		info.power = attribute.power;
		info.value = attribute.value;
		info.remainTime = attribute.applyPower > 0 ? attribute.applyPower : -1f;
		m_infos[skillId] = info;

		if (!m_isStarted)
		{
			m_isStarted = true;
			m_owner.AttatchStatus(statusType);
			OnStart();
		}

		_Apply();
	}

	public void Out(string skillId)
	{
		if (!m_infos.ContainsKey(skillId))
			return;

		m_infos.Remove(skillId);

		if (!isActive)
		{
			Exit();
		}
		else
		{
			_Apply();
		}
	}

	public void Exit()
	{
		m_infos.Clear();

		if (m_isStarted)
		{
			m_isStarted = false;
			ApplyPower(-m_appliedPower);
			m_appliedPower = 0;
			m_owner.ReleaseStatus(statusType);
			OnEnd();
		}
	}

	void Update()
	{
		if (!isActive)
			return;

		float deltaTime = GetDeltaTime();

		m_removeKeys.Clear();
		foreach (KeyValuePair<string, StatusInfo> info in m_infos)
		{
			if (info.Value.remainTime < 0f)
				continue;

			info.Value.remainTime -= deltaTime;
			if (info.Value.remainTime <= 0f)
			{
				m_removeKeys.Add(info.Key);
			}
		}

		OnUpdate(deltaTime);

		for (int i = 0; i < m_removeKeys.Count; i++)
		{
			Out(m_removeKeys[i]);
		}
	}

	void _Apply()
	{
		int power = 0;
		foreach (StatusInfo info in m_infos.Values)
		{
			power = Mathf.Max(power, info.power);
		}

		if (power != m_appliedPower)
		{
			ApplyPower(power - m_appliedPower);
			m_appliedPower = power;
		}
	}

	// 지속시간을 세는 시간 (유닛의 타임스케일을 따른다)
	protected virtual float GetDeltaTime()
	{
		return Time.deltaTime * m_owner.currentTimeScale;
	}

	protected float GetMaxValue()
	{
		float value = 0f;
		foreach (StatusInfo info in m_infos.Values)
		{
			value = Mathf.Max(value, info.value);
		}
		return value;
	}

	// 수치 보정 (delta 만큼 더하거나 뺀다)
	protected virtual void ApplyPower(int delta)
	{
	}

	protected virtual void OnStart()
	{
	}

	protected virtual void OnEnd()
	{
	}

	protected virtual void OnUpdate(float deltaTime)
	{
	}
}
