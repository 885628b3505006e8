using UnityEngine;

// 選択画面の一行の中の一個 (一行に三個)
public class SelectSubObject : MonoBehaviour
{
	public UILabel nameLabel;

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

		if(item is Unit)
		{
			nameLabel.text = ((Unit)item).GetUnitName();
		}
		else if(item is Item)
		{
			nameLabel.text = ((Item)item).itemData.name;
		}
		else if(item is Rune)
		{
			nameLabel.text = ((Rune)item).name;
		}
	}

	// 押されたら選択画面に知らせる
	public void OnClick()
	{
		if(m_selectWindow != null && m_item != null)
		{
			m_selectWindow.SelectItem(m_item);
		}
	}
}
