using UnityEngine;

// インベントリのアイテムをドラッグするための UI
public class LobbyDragUI : MonoBehaviour
{
	private GameObject m_dragTarget;
	public GameObject dragTarget { get { return m_dragTarget; } }

	private ListDataBase m_inventoryItem;
	public ListDataBase inventoryItem { get { return m_inventoryItem; } }

	public void SetDragTarget(GameObject dragTarget)
	{
		m_dragTarget = dragTarget;
	}

	public void SetInventoryItem(ListDataBase inventoryItem)
	{
		m_inventoryItem = inventoryItem;
	}

	// 押している間は dragTarget をこのアイテムの位置に出し、指に合わせて動かす (NGUI の OnPress / OnDrag)
	void OnPress(bool isPressed)
	{
		if(m_dragTarget == null)
		{
			return;
		}
		m_dragTarget.SetActive(isPressed);
		if(isPressed)
		{
			m_dragTarget.transform.position = transform.position;
		}
	}

	void OnDrag(Vector2 delta)
	{
		if(m_dragTarget == null)
		{
			return;
		}
		m_dragTarget.transform.localPosition += new Vector3(delta.x, delta.y, 0f);
	}
}
