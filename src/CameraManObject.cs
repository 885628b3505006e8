using UnityEngine;

// 인게임 카메라맨: 조종하는 영웅이나 지정한 대상(아이템, 결과 시 기지)을 따라 좌우로 움직인다.
public class CameraManObject : MonoBehaviour
{
	// 인게임 화면 카메라
	public class IngameCamera : MonoBehaviour
	{
		public Camera ScreenCamera;
	}

	static CameraManObject s_instance;
	public static CameraManObject Instance
	{
		get { return s_instance; }
	}

	public IngameCamera ingameCamera;
	public Transform nuclearAppearRoot;

	private StageData m_stageData;
	private Transform m_nearObj;
	private Transform m_farObj;
	private HeroObject m_controllerHero;
	private Transform m_followTarget;
	private float m_followSpeed = 8f;
	private float m_releaseTimer = -1f;
	private bool m_isStart = false;

	Transform m_cachedTransform;
	public Transform cachedTransform
	{
		get
		{
			if (m_cachedTransform == null)
			{
				m_cachedTransform = transform;
			}
			return m_cachedTransform;
		}
	}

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

	public void InitCameraman(StageData stageData, Transform nearObj, Transform farObj)
	{
		m_stageData = stageData;
		m_nearObj = nearObj;
		m_farObj = farObj;
		m_followTarget = null;
		m_releaseTimer = -1f;
		m_isStart = false;

		Vector3 position = cachedTransform.position;
		position.x = stageData.startXPos;
		cachedTransform.position = _Clamp(position);
	}

	public void StartCameraman()
	{
		m_isStart = true;
	}

	public void EndCameraman()
	{
		m_isStart = false;
		m_followTarget = null;
		m_releaseTimer = -1f;
	}

	public void SetControllerHero(HeroObject hero)
	{
		m_controllerHero = hero;
	}

	// TODO [battle] 줌(size, minSize)과 최대 거리(maxDistance), lock 인자의 원래 의미
	public void AttachFollowTarget(Transform target, float size, float minSize, float speed, float maxDistance, bool isLock, float releaseTime = -1f)
	{
		m_followTarget = target;
		m_followSpeed = speed;
		m_releaseTimer = releaseTime;
	}

	public void ReleaseFollowTarget(Transform target)
	{
		if (m_followTarget == target)
		{
			m_followTarget = null;
			m_releaseTimer = -1f;
		}
	}

	// TODO [battle] 아이템 화면 이펙트 (ItemAura, WindStorm) 프리팹
	public void ShowScreenEffect(EffectType effectType)
	{
	}

	public void HideScreenEffect(EffectType effectType)
	{
	}

	void LateUpdate()
	{
		if (m_stageData == null)
			return;

		if (m_releaseTimer > 0f)
		{
			m_releaseTimer -= Time.deltaTime;
			if (m_releaseTimer <= 0f)
			{
				m_followTarget = null;
			}
		}

		Transform target = m_followTarget;
		if (target == null && m_isStart && m_controllerHero != null && m_controllerHero.isLive)
		{
			target = m_controllerHero.cachedTransform;
		}

		if (target == null)
			return;

		Vector3 position = cachedTransform.position;
		position.x = Mathf.Lerp(position.x, target.position.x, Mathf.Min(1f, m_followSpeed * Time.deltaTime));
		cachedTransform.position = _Clamp(position);

		// TODO [battle] 원경/근경(m_farObj, m_nearObj) 패럴랙스
	}

	Vector3 _Clamp(Vector3 position)
	{
		position.x = Mathf.Clamp(position.x, m_stageData.startXPos, Mathf.Max(m_stageData.startXPos, m_stageData.endXPos));
		return position;
	}
}
