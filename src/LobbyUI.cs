using UnityEngine;

// 로비 화면의 기본 클래스 (UI_Singleton<T> 와 같은 UI 인터페이스, 싱글톤 아님)
public class LobbyUI : MonoBehaviour
{
	protected Transform m_cachedTransform;
	public Transform cachedTransform
	{
		get
		{
			if(m_cachedTransform == null)
			{
				m_cachedTransform = transform;
			}
			return m_cachedTransform;
		}
	}

	#region UI interface define

	public virtual void ShowUI(params object[] datas)
	{
		gameObject.SetActive(true);
	}

	public virtual void HideUI()
	{
		gameObject.SetActive(false);
	}

	public virtual void Refresh()
	{

	}

	#endregion
}
