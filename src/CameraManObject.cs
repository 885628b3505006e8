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
	private bool m_isLock = false;
	private float m_defaultSize = -1f;
	private float m_targetSize = -1f;
	private float m_maxDistance = 999f;
	private System.Collections.Generic.Dictionary<EffectType, EffectObject> m_screenEffects = new System.Collections.Generic.Dictionary<EffectType, EffectObject>();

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
		m_isLock = false;
		m_defaultSize = ingameCamera.ScreenCamera.orthographicSize;
		m_targetSize = m_defaultSize;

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
		m_isLock = false;
		m_targetSize = m_defaultSize;
	}

	public void SetControllerHero(HeroObject hero)
	{
		m_controllerHero = hero;
	}

	/// <summary>
	/// 대상을 따라간다: 화면 크기(size, minSize 보다 작아지지 않는다)로 줌하고 speed 로 따라가며, maxDistance 보다 멀면 바로 옮긴다.
	/// isLock 이면 풀릴 때까지(ReleaseFollowTarget, releaseTime) 잠기지 않은 다른 대상이 끼어들지 못한다.
	/// </summary>
	public void AttachFollowTarget(Transform target, float size, float minSize, float speed, float maxDistance, bool isLock, float releaseTime = -1f)
	{
		if (m_isLock && !isLock && m_followTarget != null)
			return;

		m_followTarget = target;
		m_followSpeed = speed;
		m_maxDistance = maxDistance;
		m_targetSize = Mathf.Max(size, minSize);
		m_isLock = isLock;
		m_releaseTimer = releaseTime;
	}

	public void ReleaseFollowTarget(Transform target)
	{
		if (m_followTarget == target)
		{
			m_followTarget = null;
			m_releaseTimer = -1f;
			m_isLock = false;
			m_targetSize = m_defaultSize;
		}
	}

	// 아이템의 화면 이펙트 (ItemAura, WindStorm): 카메라에 붙여 보이고 숨긴다
	public void ShowScreenEffect(EffectType effectType)
	{
		if (m_screenEffects.ContainsKey(effectType))
			return;

		EffectObject effect = EffectObjectPool.Instance.ShowObject(effectType, cachedTransform, Vector3.zero, true, delegate() {
			m_screenEffects.Remove(effectType);
		});
		if (effect != null)
		{
			m_screenEffects[effectType] = effect;
		}
	}

	public void HideScreenEffect(EffectType effectType)
	{
		EffectObject effect;
		if (m_screenEffects.TryGetValue(effectType, out effect))
		{
			m_screenEffects.Remove(effectType);
			effect.HideObject();
		}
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
				ReleaseFollowTarget(m_followTarget);
			}
		}

		Transform target = m_followTarget;
		if (target == null && m_isStart && m_controllerHero != null && m_controllerHero.isLive)
		{
			target = m_controllerHero.cachedTransform;
		}

		Camera screenCamera = ingameCamera.ScreenCamera;
		screenCamera.orthographicSize = Mathf.Lerp(screenCamera.orthographicSize, m_targetSize, Mathf.Min(1f, 4f * Time.deltaTime));

		if (target == null)
			return;

		Vector3 position = cachedTransform.position;
		if (Mathf.Abs(target.position.x - position.x) > m_maxDistance)
			position.x = target.position.x;
		else
			position.x = Mathf.Lerp(position.x, target.position.x, Mathf.Min(1f, m_followSpeed * Time.deltaTime));
		cachedTransform.position = _Clamp(position);

		// 원경은 카메라의 절반 속도로, 근경은 카메라보다 빨리 지나간다
		if (m_farObj != null)
			m_farObj.position = new Vector3(cachedTransform.position.x * 0.5f, m_farObj.position.y, m_farObj.position.z);
		if (m_nearObj != null)
			m_nearObj.position = new Vector3(-cachedTransform.position.x * 0.2f, m_nearObj.position.y, m_nearObj.position.z);
	}

	Vector3 _Clamp(Vector3 position)
	{
		position.x = Mathf.Clamp(position.x, m_stageData.startXPos, Mathf.Max(m_stageData.startXPos, m_stageData.endXPos));
		return position;
	}
}
