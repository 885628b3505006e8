using UnityEngine;

// 選択画面の一行の中の一個 (一行に三個)
public class SelectSubObject : MonoBehaviour
{
	private SelectWindow m_selectWindow;
	public SelectWindow selectWindow { get { return m_selectWindow; } }

	private ListDataBase m_item;
	public ListDataBase item { get { return m_item; } }

	public void SetData(SelectWindow selectWindow, ListDataBase item)
	{
		m_selectWindow = selectWindow;
		m_item = item;

		// 空のマスは表示しない
		gameObject.SetActive(item != null);

		// TODO [lobby]: アイテムの表示と選択 (SelectWindow へ通知)
	}
}
