using UnityEngine;

// 유저 레벨업 알림 팝업
public class UserLevelupPopup : MonoBehaviour
{
	private static UserLevelupPopup m_instance = null;

	public UILabel prevLevelLabel;
	public UILabel levelLabel;

	private System.Action m_closeAction;

	public static UserLevelupPopup Instance
	{
		get { return m_instance; }
	}

	public static void Show(int prevLevel, int levelUpCount, System.Action closeAction)
	{
		if(m_instance == null)
		{
			m_instance = Instantiate(ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, "UI/UserLevelupPopup/UserLevelupPopup")).GetComponent<UserLevelupPopup>();

			Transform parent = null;
			if(UICamera.currentCamera != null)
			{
				parent = UICamera.currentCamera.transform;
			}
			else if(IngameUIManager.Instance)
			{
				parent = IngameUIManager.Instance.transform;
			}
			else if(LobbyUIManager.Instance)
			{
				parent = LobbyUIManager.Instance.transform;
			}

			if(parent != null)
			{
				m_instance.transform.parent = parent;
			}
			m_instance.transform.localScale = Vector3.one;
			m_instance.transform.localPosition = Vector3.zero;
		}

		m_instance.prevLevelLabel.text = prevLevel.ToString();
		m_instance.levelLabel.text = (prevLevel + levelUpCount).ToString();
		m_instance.m_closeAction = closeAction;
		m_instance.gameObject.SetActive(true);
	}

	public void OnClickOK()
	{
		System.Action closeAction = m_closeAction;
		m_closeAction = null;

		m_instance = null;
		Destroy(gameObject);

		if(closeAction != null)
		{
			closeAction();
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
