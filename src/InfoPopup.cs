using UnityEngine;

// 글자만 있는 알림/경고 팝업
public class InfoPopup : MonoBehaviour
{
	private static InfoPopup m_instance = null;

	public UILabel titleLabel;
	public UILabel descLabel;
	public GameObject warningIcon;

	public float showTime = 2.0f;		// 경고는 이 시간이 지나면 자동으로 닫힌다

	private bool m_autoHide = false;
	private float m_timer = 0f;

	public static InfoPopup Instance
	{
		get { return m_instance; }
	}

	private static InfoPopup CheckInstance()
	{
		if(m_instance == null)
		{
			m_instance = Instantiate(ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, "UI/InfoPopup/InfoPopup")).GetComponent<InfoPopup>();

			Transform parent = null;
			if(UICamera.currentCamera != null)
			{
				parent = UICamera.currentCamera.transform;
			}
			else if(LobbyUIManager.Instance)
			{
				parent = LobbyUIManager.Instance.transform;
			}
			else if(IngameUIManager.Instance)
			{
				parent = IngameUIManager.Instance.transform;
			}

			if(parent != null)
			{
				m_instance.transform.parent = parent;
			}
			m_instance.transform.localScale = Vector3.one;
			m_instance.transform.localPosition = Vector3.zero;
		}
		return m_instance;
	}

	public static void ShowMessagePopup(string title, string desc)
	{
		Debug.Log(string.Format("InfoPopup: {0} / {1}", title, desc));

		var p = CheckInstance();
		p.titleLabel.text = title;
		p.descLabel.text = desc;
		p.warningIcon.SetActive(false);
		p.m_autoHide = false;
		p.gameObject.SetActive(true);
	}

	// flag: 호출하는 쪽은 서버 응답 에러 등에서 true 를 넘긴다 (같은 문구인데 안 넘기는 곳도 있어서, 표시는 바꾸지 않는다)
	public static void ShowWarningPopup(string desc, bool flag = false)
	{
		Debug.LogWarning("InfoPopup: " + desc);

		var p = CheckInstance();
		p.titleLabel.text = string.Empty;
		p.descLabel.text = desc;
		p.warningIcon.SetActive(true);
		p.m_autoHide = true;
		p.m_timer = 0f;
		p.gameObject.SetActive(true);
	}

	public void OnClickClose()
	{
		Hide();
	}

	public void Hide()
	{
		m_instance = null;
		Destroy(gameObject);
	}

	void Update()
	{
		if(m_autoHide)
		{
			m_timer += Time.deltaTime;
			if(m_timer >= showTime)
			{
				m_autoHide = false;
				Hide();
			}
		}
	}

	void OnDestroy()
	{
		if(m_instance == this)
		{
			m_instance = null;
		}
	}
}
