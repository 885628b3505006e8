using UnityEngine;

// 選択画面 (SelectGrid / SelectObject が参照する)
public class SelectWindow : MonoBehaviour
{
	private ListDataBase m_selectedItem;
	public ListDataBase selectedItem { get { return m_selectedItem; } }

	// 一行の中の一個 (SelectSubObject) が押された
	public void SelectItem(ListDataBase item)
	{
		m_selectedItem = item;
	}
}
