using UnityEngine;

// 선택 화면 한 줄 안의 하나 (한 줄에 세 개)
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

		// 빈 칸은 표시하지 않는다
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

	// 눌리면 선택 화면에 알린다
	public void OnClick()
	{
		if(m_selectWindow != null && m_item != null)
		{
			m_selectWindow.SelectItem(m_item);
		}
	}
}
