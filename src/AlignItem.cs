using UnityEngine;

// AlignTools で並べる項目
public class AlignItem : MonoBehaviour
{
	public AlignTools alignTools;

	// 0 以下ならこのオブジェクトの UIWidget の幅を使う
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
