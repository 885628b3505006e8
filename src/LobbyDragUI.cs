using UnityEngine;

// 인벤토리 아이템을 드래그하기 위한 UI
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

	// 누르고 있는 동안 dragTarget 을 이 아이템 위치에 띄우고, 손가락을 따라 움직인다 (NGUI 의 OnPress / OnDrag)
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
