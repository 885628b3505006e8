using UnityEngine;

// 소환수 (UnitType.Summon): 멈춰 선(Idle/Defense) 뒤로 LIFE_TIME 초 동안 다시 싸우지 못하면 사라진다.
public class SummonUnitObject : UnitObject
{
	const float LIFE_TIME = 5f;

	private float m_lifeTimer = -1f;
	private EffectObject m_defenceEffect;

	public void StartLifeCheck()
	{
		if (m_lifeTimer < 0f)
		{
			m_lifeTimer = 0f;
		}
	}

	protected override bool _Update()
	{
		if (!base._Update())
			return false;

		if (m_lifeTimer >= 0f && isLive)
		{
			if (currentState == FSM_STATE.FSM_STATE_ID_ATTACK || currentState == FSM_STATE.FSM_STATE_ID_SPECIAL_ATTACK || currentState == FSM_STATE.FSM_STATE_ID_MOVE)
			{
				m_lifeTimer = -1f;
			}
			else
			{
				m_lifeTimer += Time.deltaTime;
				if (m_lifeTimer >= LIFE_TIME)
				{
					m_lifeTimer = -1f;
					CFSM.SendFSMMessage(this, FSM_INPUT.FSM_INPUT_ID_DIE, 0f);
				}
			}
		}
		return true;
	}

	// 방어 중에는 방어 오라 이펙트
	public void ShowDefenceEffect()
	{
		HideDefenceEffect();
		m_defenceEffect = EffectObjectPool.Instance.ShowObject(EffectType.DefenseAura, cachedTransform, modelCenter.localPosition, true, delegate() {
			m_defenceEffect = null;
		});
	}

	public void HideDefenceEffect()
	{
		if (m_defenceEffect != null)
		{
			m_defenceEffect.HideObject();
			m_defenceEffect = null;
		}
	}
}
