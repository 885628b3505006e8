/*
 * Wraps each User.FriendInfo in a RankingData, one per grid cell, and pushes the list to the
 * ListGridBase grid through setData. With refresh set, the list is left as it is and only the
 * selection and item images are updated. SetIndex changes the selection without reloading images.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingGrid : ListGridBase {

	private List<ListDataBase> rankingItems; 
	
	public GameObject  scrollItem;
	
	public	int lineCount = 5;
		
	public void UpdateList(List<User.FriendInfo> rankingList, int index, bool refresh )
 	{
		if (rankingItems==null)
			rankingItems = new List<ListDataBase>();
		
		if (!refresh){
			if (rankingList!=null)
			{
				rankingItems.Clear();
				for (int i=0; i < rankingList.Count; i++)
				{
					rankingItems.Add(new RankingData(rankingList[i]));
				}
			}else{
				rankingItems.Clear();
			}
		
			if ( index == -1 )
			{
				int upperYCellIndex = Mathf.CeilToInt( mPanel.baseClipRegion.w / cellHeight ) + 1;
				if ( index <= upperYCellIndex )
				{
					index = 0;
				}
			}
			
			// scrollItem is scaled to zero unless there are more than lineCount entries, which is
			// five by default.
			if (scrollItem)
				scrollItem.transform.localScale = rankingItems.Count > lineCount ? Vector3.one : Vector3.zero;
		
			SpringPanel spStop = mPanelTrans.GetComponent<SpringPanel>();
	
			setData(rankingItems, index);
		}else{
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
	
	
	public void SetIndex(int index=-1)
	{
		if (index !=-1)
		{
			SetSelectedIndex(index,0,13);
		}
	}
}
