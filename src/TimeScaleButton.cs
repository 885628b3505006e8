using UnityEngine;

// 인게임 배속 버튼: 일시정지 중에는 시간을 멈추고, 풀리면 고른 배속으로 돌린다.
public class TimeScaleButton : MonoBehaviour
{
	static TimeScaleButton s_instance;
	public static TimeScaleButton Instance
	{
		get { return s_instance; }
	}

	private float m_timeScale = 1f;

	void Awake()
	{
		s_instance = this;
	}

	void OnDestroy()
	{
		if (s_instance == this)
		{
			s_instance = null;
		}
	}

	public void SetPause(bool isPause)
	{
		Time.timeScale = isPause ? 0f : m_timeScale;
	}

	public void HideButton()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 배속 버튼 (NGUI OnClick): 플레이 중이면 x1 과 x2 를 오간다.
	/// </summary>
	void OnClick()
	{
		if (StageManager.Instance == null || StageManager.Instance.currentState != StageManager.StageState.Play)
			return;

		m_timeScale = m_timeScale > 1f ? 1f : 2f;
		Time.timeScale = m_timeScale;
	}
}
