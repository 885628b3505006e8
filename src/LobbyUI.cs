using UnityEngine;

// ロビー画面の基底クラス (UI_Singleton<T> と同じ UI インターフェース、非シングルトン)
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
