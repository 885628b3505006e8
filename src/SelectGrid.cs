/*
 * Packs selectable items three to a row as SelectObjectData that all share one selectWindow. It
 * then either rebuilds the rows for setData or keeps them and reselects through Refresh.
 */
using UnityEngine;
using System.Collections.Generic;

// 2016/12/27: 選択画面の一覧表示用クラス

public class SelectGrid : ListGridBase
{
	private List<ListDataBase> inventoryItems;
	public SelectWindow selectWindow;
	public GameObject scrollItem;
	public int lineCount = 2;

	public SelectGrid() {}

	public void UpdateList(List<ListDataBase> inventoryList, int index, bool refresh)
	{
		if(inventoryItems == null) {inventoryItems = new List<ListDataBase>();}

		if(!refresh)
		{
			if(inventoryList != null) 
			{
				inventoryItems.Clear();
				// Rows are padded with null, so 7 items give (0,1,2), (3,4,5) and (6,null,null),
				// which is three rows.
				for(int i=0; i<inventoryList.Count; i+=3)
				{
					ListDataBase item1 = inventoryList[i];
					ListDataBase item2 = (inventoryList.Count > i+1) ? inventoryList[i+1] : null;
					ListDataBase item3 = (inventoryList.Count > i+2) ? inventoryList[i+2] : null;

					inventoryItems.Add(new SelectObjectData(selectWindow, item1, item2, item3));
				}
			}
			else					   {inventoryItems.Clear();}

			if(index == -1)
			{
				// Since -1 is below this count for any positive clip height, it becomes 0.
				int maxCell = Mathf.CeilToInt(mPanel.baseClipRegion.w / cellHeight)+1;
				if(index <= maxCell)
				{
					index = 0;
				}
			}
			
			if(scrollItem)
				scrollItem.transform.localScale = inventoryItems.Count > lineCount ? Vector3.one : Vector3.zero;
			setData(inventoryItems, index);
		}
		else
		{
			int maxCell = Mathf.CeilToInt(mPanel.baseClipRegion.w / cellHeight)+1;
			if(index <= maxCell)
			{
				index = 0;
			}
			
			// 選択位置になければ補正する
			Refresh(index);
		}
	}
	
	// 表示を最新に更新する
	public void Refresh(int index = -1)
	{
		if(index != -1)
		{
			SetSelectedIndex(index, 0, 13.0f);
		}
		setAllItemImgLoad();
	}
}
