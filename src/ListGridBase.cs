using UnityEngine;
using System.Collections.Generic;

// スクロールリストの基底クラス
// データ (ListDataBase) を一行ずつ ListObjectBase のセルに割り当てる。
// セルは画面に入る行数 + 1 だけ作り、スクロール位置に合わせて使い回す。
public class ListGridBase : MonoBehaviour
{
	public GameObject itemPrefab;		// ListObjectBase を持つセルの Prefab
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

	// 現在一番上に表示している行
	public int firstIndex
	{
		get { return Mathf.Max(0, m_firstIndex); }
	}

	// 一画面に入る行数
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

	// リストを設定し、index の行が一番上に来るように表示する
	public void setData(List<ListDataBase> datas, int index)
	{
		m_datas = datas != null ? new List<ListDataBase>(datas) : new List<ListDataBase>();
		CreateItems();
		m_firstIndex = -1;
		SetSelectedIndex(Mathf.Max(0, index), 0, 0f);
		setAllItemImgLoad();
	}

	// スクロール位置を保ったままデータだけ差し替える (index >= 0 ならその行へ移動)
	public virtual void UpdateData(List<ListDataBase> inventoryList, int index = 0)
	{
		m_datas = inventoryList != null ? new List<ListDataBase>(inventoryList) : new List<ListDataBase>();
		CreateItems();
		int first = index >= 0 ? index : firstIndex;
		m_firstIndex = -1;
		SetSelectedIndex(first, 0, 0f);
		setAllItemImgLoad();
	}

	// index の行が一番上に来るようにパネルを移動する
	public void SetSelectedIndex(int index, int offset, float strength)
	{
		int maxFirst = Mathf.Max(0, m_datas.Count - (visibleCount - 1));
		int first = Mathf.Clamp(index + offset, 0, maxFirst);

		Vector3 pos = mPanelTrans.localPosition;
		mPanelTrans.localPosition = new Vector3(pos.x, m_panelStartY + first * cellHeight, pos.z);

		UpdateItems(first);
	}

	// 表示中のセルを全部読み直す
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
			GameObject obj = Instantiate(itemPrefab) as GameObject;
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
