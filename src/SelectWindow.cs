using UnityEngine;

// 선택 화면 (SelectGrid / SelectObject 가 참조한다)
public class SelectWindow : MonoBehaviour
{
	private ListDataBase m_selectedItem;
	public ListDataBase selectedItem { get { return m_selectedItem; } }

	// 한 줄 안의 하나 (SelectSubObject) 가 눌렸다
	public void SelectItem(ListDataBase item)
	{
		m_selectedItem = item;
	}
}
