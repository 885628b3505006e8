using UnityEngine;

// 文字だけのお知らせ/警告ポップアップ
public class InfoPopup : MonoBehaviour
{
	private static InfoPopup m_instance = null;

	public UILabel titleLabel;
	public UILabel descLabel;
	public GameObject warningIcon;

	public float showTime = 2.0f;		// 警告はこの時間で自動的に閉じる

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

	// flag: 呼び出し側はサーバーの応答エラーなどで true を渡す (同じ文言でも渡さない所があり、表示は変えない)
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
