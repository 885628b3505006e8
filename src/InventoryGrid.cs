/*
 * Groups a flat inventory list into rows of rowCount cells for the ListGridBase grid. Each row is
 * an InventoryData that carries its cell array and the owning InventoryScrollWindow. UpdateList
 * and UpdateData rebuild the rows the same way, then hand off to setData or to base.UpdateData.
 * UpdateList with refresh set keeps the current rows and only reselects and reloads images.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryData : ListDataBase {
	
	public ListDataBase[] InventoryItems;
	
	private InventoryScrollWindow m_inventoryScrollWindow;
	
	public InventoryData(InventoryScrollWindow inventoryScrollWindow, params ListDataBase[] items)
	{
		m_inventoryScrollWindow = inventoryScrollWindow;
		InventoryItems = items;
	}
	
	public InventoryData(params ListDataBase[] items)
	{
		m_inventoryScrollWindow = inventoryScrollWindow;
		InventoryItems = items;
	}
	
	public InventoryScrollWindow inventoryScrollWindow
	{
		get { return m_inventoryScrollWindow; }
	}
}

public class InventoryGrid : ListGridBase {
	
	List<ListDataBase> inventoryItems;

	public InventoryScrollWindow inventoryScrollWindow;
	
  	public GameObject  scrollItem;
	
	public	int rowCount = 3;
	public	int lineCount = 2;
	
	public void UpdateList(List<ListDataBase> inventoryList, int index, bool refresh)
 	{
		if (inventoryItems==null)
			inventoryItems = new List<ListDataBase>();
		
		if (!refresh){
			if (inventoryList!=null)
			{
				inventoryItems.Clear();
				// Steps j by rowCount so each pass makes one row. For example, 7 entries with
				// rowCount 3 give rows [0,1,2], [3,4,5] and [6,null,null].
				for (int j=0; j < inventoryList.Count; j += rowCount)
				{
					ListDataBase[] items = new ListDataBase[rowCount];
					for ( int i = 0; i < rowCount; i ++ )
					{
						items[i] = inventoryList.Count > j+i ? inventoryList[j+i] : null;
					}
					inventoryItems.Add(new InventoryData(inventoryScrollWindow, items));
				}
			}else{
				inventoryItems.Clear();
			}
			
			// A -1 index becomes 0 when it is at most the number of cells that fit the clip
			// height, rounded up, plus one.
			if ( index == -1 )
			{
				int upperYCellIndex = Mathf.CeilToInt( mPanel.baseClipRegion.w / cellHeight ) + 1;
				if ( index <= upperYCellIndex )
				{
					index = 0;
				}
			}
			
			// Shows scrollItem only when there are more rows than lineCount. With the default of
			// 2, three rows make it visible and two rows scale it to zero.
			if (scrollItem)
				scrollItem.transform.localScale = inventoryItems.Count > lineCount ? Vector3.one : Vector3.zero;
		
			SpringPanel spStop = mPanelTrans.GetComponent<SpringPanel>();
	
			setData(inventoryItems, index);
		}else{
			// In refresh mode the bound is checked for any index, so every index not above it, -1
			// included, becomes 0 before Refresh.
			int upperYCellIndex = Mathf.CeilToInt( mPanel.baseClipRegion.w / cellHeight ) + 1;
			if ( index <= upperYCellIndex )
			{
				index = 0;
			}
			Refresh(index);
		}
		
 	}

	public void  Refresh(int index=-1)
	{
		if (index != -1)
		{
			SetSelectedIndex(index,0,13);
		}
		
		setAllItemImgLoad();
	}
	
 	public override void UpdateData(List<ListDataBase> inventoryList, int index=0) 
 	{   	
		if (inventoryItems==null)
			inventoryItems = new List<ListDataBase>();
		
		if (inventoryList!=null)
		{
			inventoryItems.Clear();
			for (int j=0; j < inventoryList.Count; j += rowCount)
			{
				ListDataBase[] items = new ListDataBase[rowCount];
				for ( int i = 0; i < rowCount; i ++ )
				{
					items[i] = inventoryList.Count > j+i ? inventoryList[j+i] : null;
				}
				inventoryItems.Add(new InventoryData(inventoryScrollWindow, items));
			}
		}else{
			inventoryItems.Clear();
		}
		
		if (scrollItem)
			scrollItem.transform.localScale = inventoryItems.Count > lineCount ? Vector3.one : Vector3.zero;
			
		base.UpdateData(inventoryItems, index);
	}	
}
