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

	// TODO [lobby]: ドラッグ操作 (OnPress / OnDrag で dragTarget を動かし、スロットに落とす)
}
