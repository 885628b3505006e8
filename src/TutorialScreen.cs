using UnityEngine;

// 튜토리얼 화면: 처음 한 번(또는 도움말 버튼으로 강제로) parent 아래에 띄우고, 닫히면(OnClickClose) 콜백을 부른다.
public class TutorialScreen : MonoBehaviour
{
	public enum TutorialType
	{
		IngameTutorial,
	}

	private System.Action m_onClose;

	public static void ShowTutorial(TutorialType tutorialType, Transform parent, bool isForce, System.Action onClose)
	{
		string key = string.Format("Tutorial_{0}", tutorialType);
		if (!isForce && PlayerPrefs.GetInt(key, 0) == 1)
			return;

		PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.Save();

		GameObject prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.None, string.Format("UI/Tutorial/{0}", tutorialType));
		GameObject screen = Instantiate(prefab);
		screen.transform.parent = parent;
		screen.transform.localPosition = Vector3.zero;
		screen.transform.localScale = Vector3.one;
		screen.GetComponent<TutorialScreen>().m_onClose = onClose;
	}

	/// <summary>
	/// 닫기 버튼
	/// </summary>
	public void OnClickClose()
	{
		Destroy(gameObject);

		if (m_onClose != null)
		{
			m_onClose();
		}
	}
}
