using UnityEngine;

// AlignTools 로 정렬하는 항목
public class AlignItem : MonoBehaviour
{
	public AlignTools alignTools;

	// 0 이하면 이 오브젝트의 UIWidget 너비를 쓴다
	public float width = 0f;

	private Transform m_cachedTransform;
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

	public bool IsActive
	{
		get { return gameObject.activeSelf; }
	}

	public float Width
	{
		get
		{
			if(width > 0f)
			{
				return width;
			}
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.width * cachedTransform.localScale.x : 0f;
		}
	}
}
