using UnityEngine;

// 던지는 무기(WeaponObject.WeaponType.Throw)의 탄환 한 발: 출발점에서 목표까지 탄도 곡선을 따라 날아간 뒤 onArrive 를 부른다.
public class BulletObject : MonoBehaviour
{
	public enum BulletDir
	{
		Left = 0,
		Right,
	}

	public System.Action<BulletObject> onArrive;
	public TObject target;
	public Vector3 targetPosition;
	public EKSkillDataWrapper skill;

	Vector3 m_startPosition;
	AnimationCurve m_ballisticCurve;
	float m_flyTime;
	float m_timer;
	bool m_isPause;
	float m_timeScale = 1f;

	public bool isFlying { get; private set; }

	public void Fire(Vector3 startPosition, Vector3 targetPosition, AnimationCurve ballisticCurve, float speed)
	{
		m_startPosition = startPosition;
		this.targetPosition = targetPosition;
		m_ballisticCurve = ballisticCurve;
		m_flyTime = Mathf.Max(Mathf.Abs(targetPosition.x - startPosition.x) / Mathf.Max(speed, 1f), 0.05f);
		m_timer = 0f;
		isFlying = true;
		transform.position = startPosition;
	}

	public void Hide()
	{
		isFlying = false;
		target = null;
		skill = null;
		transform.position = new Vector3(9999, 9999, 0);
	}

	public void SetPause(bool pause)
	{
		m_isPause = pause;
	}

	public void SetTimeScale(float timeScale)
	{
		m_timeScale = timeScale;
	}

	void Update()
	{
		if (!isFlying || m_isPause)
			return;

		if (target != null && target.isLive)
		{
			targetPosition.x = target.centerXPos;
		}

		m_timer += Time.deltaTime * m_timeScale;
		float rate = Mathf.Min(m_timer / m_flyTime, 1f);

		Vector3 position = Vector3.Lerp(m_startPosition, targetPosition, rate);
		if (m_ballisticCurve != null && m_ballisticCurve.length > 0)
		{
			position.y += m_ballisticCurve.Evaluate(rate);
		}
		transform.position = position;

		if (rate >= 1f)
		{
			isFlying = false;
			if (onArrive != null)
			{
				onArrive(this);
			}
			Hide();
		}
	}
}
