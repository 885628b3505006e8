using UnityEngine;
using System.Collections.Generic;

// 스크롤 리스트의 기본 클래스
// 데이터 (ListDataBase) 를 한 줄씩 ListObjectBase 셀에 할당한다.
// 셀은 화면에 들어가는 줄 수 + 1 개만 만들고, 스크롤 위치에 맞춰 재사용한다.
public class ListGridBase : MonoBehaviour
{
	public GameObject itemPrefab;		// ListObjectBase 를 가진 셀 Prefab
	public float cellHeight = 100f;

	protected List<ListDataBase> m_datas = new List<ListDataBase>();
	protected List<ListObjectBase> m_items = new List<ListObjectBase>();

	private UIPanel m_panel;
	private Transform m_panelTrans;
	private float m_panelStartY;
	private int m_firstIndex = -1;

	protected UIPanel mPanel
	{
		get
		{
			if(m_panel == null)
			{
				m_panel = NGUITools.FindInParents<UIPanel>(gameObject);
				if(m_panel == null)
				{
					m_panel = gameObject.AddComponent<UIPanel>();
				}
				m_panelTrans = m_panel.transform;
				m_panelStartY = m_panelTrans.localPosition.y;
			}
			return m_panel;
		}
	}

	protected Transform mPanelTrans
	{
		get
		{
			if(m_panel == null)
			{
				m_panel = mPanel;
			}
			return m_panelTrans;
		}
	}

	public List<ListDataBase> datas
	{
		get { return m_datas; }
	}

	public List<ListObjectBase> items
	{
		get { return m_items; }
	}

	// 현재 맨 위에 표시 중인 줄
	public int firstIndex
	{
		get { return Mathf.Max(0, m_firstIndex); }
	}

	// 한 화면에 들어가는 줄 수
	protected int visibleCount
	{
		get
		{
			if(cellHeight <= 0f || mPanel.baseClipRegion.w <= 0f)
			{
				return m_datas.Count;
			}
			return Mathf.CeilToInt(mPanel.baseClipRegion.w / cellHeight) + 1;
		}
	}

	// 리스트를 설정하고, index 줄이 맨 위에 오도록 표시한다
	public void setData(List<ListDataBase> datas, int index)
	{
		m_datas = datas != null ? new List<ListDataBase>(datas) : new List<ListDataBase>();
		CreateItems();
		m_firstIndex = -1;
		SetSelectedIndex(Mathf.Max(0, index), 0, 0f);
		setAllItemImgLoad();
	}

	// 스크롤 위치는 그대로 두고 데이터만 바꾼다 (index >= 0 이면 그 줄로 이동)
	public virtual void UpdateData(List<ListDataBase> inventoryList, int index = -1)
	{
		m_datas = inventoryList != null ? new List<ListDataBase>(inventoryList) : new List<ListDataBase>();
		CreateItems();
		int first = index >= 0 ? index : firstIndex;
		m_firstIndex = -1;
		SetSelectedIndex(first, 0, 0f);
		setAllItemImgLoad();
	}

	// index 줄이 맨 위에 오도록 패널을 이동한다
	public void SetSelectedIndex(int index, int offset, float strength)
	{
		int maxFirst = Mathf.Max(0, m_datas.Count - (visibleCount - 1));
		int first = Mathf.Clamp(index + offset, 0, maxFirst);

		Vector3 pos = mPanelTrans.localPosition;
		mPanelTrans.localPosition = new Vector3(pos.x, m_panelStartY + first * cellHeight, pos.z);

		UpdateItems(first);
	}

	// 표시 중인 셀을 전부 다시 읽는다
	public void setAllItemImgLoad()
	{
		for(int i = 0; i < m_items.Count; i++)
		{
			if(m_items[i].gameObject.activeSelf)
			{
				m_items[i].setLoad();
			}
		}
	}

	protected virtual void LateUpdate()
	{
		if(m_panelTrans == null || m_items.Count == 0 || cellHeight <= 0f)
		{
			return;
		}
		int first = Mathf.FloorToInt((m_panelTrans.localPosition.y - m_panelStartY) / cellHeight);
		first = Mathf.Clamp(first, 0, Mathf.Max(0, m_datas.Count - 1));
		if(first != m_firstIndex)
		{
			UpdateItems(first);
			setAllItemImgLoad();
		}
	}

	private void CreateItems()
	{
		int count = Mathf.Min(m_datas.Count, visibleCount);
		if(itemPrefab == null)
		{
			count = 0;
		}

		while(m_items.Count < count)
		{
			GameObject obj = Instantiate(itemPrefab);
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;
			ListObjectBase item = obj.GetComponent<ListObjectBase>();
			if(item == null)
			{
				Destroy(obj);
				break;
			}
			m_items.Add(item);
		}
		while(m_items.Count > count)
		{
			ListObjectBase item = m_items[m_items.Count - 1];
			m_items.RemoveAt(m_items.Count - 1);
			Destroy(item.gameObject);
		}
	}

	private void UpdateItems(int first)
	{
		bool changed = first != m_firstIndex;
		m_firstIndex = first;

		for(int i = 0; i < m_items.Count; i++)
		{
			int dataIndex = first + i;
			ListObjectBase item = m_items[i];
			if(dataIndex < m_datas.Count)
			{
				if(changed || item.index != dataIndex)
				{
					item.setIndex(dataIndex);
				}
				item.SetData(m_datas[dataIndex]);
				item.TransformCached.localPosition = new Vector3(0f, -dataIndex * cellHeight, 0f);
				item.Show();
			}
			else
			{
				item.SetData(null);
				item.Hide();
			}
		}
	}
}
