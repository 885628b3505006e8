using UnityEngine;

// 인게임 오브젝트(TObject, SpineAnimationManager)의 공통 베이스: 활성/일시정지 상태와 개별 타임스케일.
public class baseObject : MonoBehaviour
{
	protected bool m_isActive = false;
	protected bool m_isPause = false;
	protected float m_timeScale = 1f;

	public float timeScale
	{
		get { return m_timeScale; }
	}

	public float currentTimeScale
	{
		get { return m_timeScale; }
	}

	public virtual void SetTimeScale(float timeScale)
	{
		m_timeScale = timeScale;
	}
}
