/*
 * Wraps each collection entry in a CollectionPageData row, then either rebuilds the rows for
 * setData or keeps them and reselects through Refresh.
 */
using UnityEngine;
using System.Collections.Generic;

// 2016/12/09: コレクションページの一覧表示表示用クラス

public class CollectionPageGrid : ListGridBase
{
	private List<ListDataBase> collectionPageItems;

	public CollectionPageGrid() {}

	public void UpdateList(List<CollectData> collectionDatas, int index, bool refresh)
	{
		if(collectionPageItems == null) {collectionPageItems = new List<ListDataBase>();}

		if(!refresh)
		{
			if(collectionDatas != null) {collectionPageItems.Clear();for(int i=0;i<collectionDatas.Count;i++){collectionPageItems.Add(new CollectionPageData(collectionDatas[i]));}}
			else					    {collectionPageItems.Clear();}

			// A -1 index starts the list at the first row.
			if(index == -1) {index = 0;}
			SpringPanel springpat = mPanelTrans.GetComponent<SpringPanel>();
			setData(collectionPageItems, index);
		}
		else
		{
			// This is the visible row count plus one. With w 400 and cellHeight 120, ceil(3.33)+1
			// = 5, so indices 0 to 5 and -1 all snap to 0.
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

		// 現在の位置（行）を見て画像制御を更新
		setAllItemImgLoad();
	}

}
