/*
 * Feeds TacticsObjectData entries straight into the ListGridBase grid, since they already serve as
 * list data and need no wrapping. A rebuild copies them into the grid's own list before calling
 * setData. Refresh mode leaves the list as it is and only reselects and reloads images.
 */
using UnityEngine;
using System.Collections.Generic;

public class TacticsGrid : ListGridBase {
	
	List<ListDataBase> tacticItems;
	
	public void UpdateList(List<TacticsObjectData> tacticDatas, int index, bool refresh = false)
 	{
		if (tacticItems==null)
			tacticItems = new List<ListDataBase>();
		
		if (!refresh){
			if (tacticDatas!=null)
			{
				tacticItems.Clear();
				for(int i=0; i < tacticDatas.Count; i++)
				{
					tacticItems.Add(tacticDatas[i]);
				}
			}else{
				tacticItems.Clear();
			}
			
			if ( index == -1 )
			{
				int upperYCellIndex = Mathf.CeilToInt( mPanel.baseClipRegion.w / cellHeight ) + 1;
				if ( index <= upperYCellIndex )
				{
					index = 0;
				}
			}
			
			setData(tacticItems,index);
			
		}else{
			int upperYCellIndex = Mathf.CeilToInt( mPanel.baseClipRegion.w / cellHeight ) + 1;
			if ( index <= upperYCellIndex )
			{
				index = 0;
			}
			Refresh(index);
		}
		
 	}

	/// <summary>
	/// Reselects only when index is not -1; images are reloaded either way.
	/// </summary>
	public void  Refresh(int index=-1)
	{
		if (index != -1)
		{
			SetSelectedIndex(index,0,13);
		}
		
		setAllItemImgLoad();
	}
}
