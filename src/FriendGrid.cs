/*
 * Feeds friend entries into a list grid by wrapping each FriendInfo in a FriendData row.
 * UpdateList either rebuilds the rows for setData or only reselects through Refresh. UpdateData
 * rebuilds the rows for the base UpdateData. Both methods show scrollObj only when there are more
 * than five rows.
 */
using UnityEngine;
using System.Collections.Generic;

// 2016/12/09: フレンドの一覧表示表示用クラス

public class FriendData : ListDataBase
{
	public User.FriendInfo friendItem;
	public FriendData(User.FriendInfo friendItem)
	{
		this.friendItem = friendItem;
	}
}

public class FriendGrid : ListGridBase
{
	private List<ListDataBase> friendItems;
	public  GameObject scrollObj;

	public FriendGrid() {}

	public void UpdateList(List<User.FriendInfo> friendItemList, int index, bool refresh)
	{
		if(friendItems == null) {friendItems = new List<ListDataBase>();}

		if(!refresh)
		{
			// A null list clears the rows and leaves an empty grid.
			if(friendItemList != null) {friendItems.Clear();for(int i=0;i<friendItemList.Count;i++){friendItems.Add(new FriendData(friendItemList[i]));}}
			else					   {friendItems.Clear();}

			setData(friendItems, index);
		}
		else
		{
			// 選択位置になければ補正する
			Refresh(index);
		}

		// This also runs on the refresh path, where the count is still that of the rows kept from
		// the last rebuild.
		if(scrollObj != null)
		{
			scrollObj.SetActive(friendItems.Count > 5);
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

	public void UpdateData(List<User.FriendInfo> friendItemList, int index = -1)
	{
		if(friendItems == null) {friendItems = new List<ListDataBase>();}

        if (friendItemList != null) {friendItems.Clear();for(int i=0;i<friendItemList.Count;i++){friendItems.Add(new FriendData(friendItemList[i]));}}
		else					    {friendItems.Clear();}

		if(scrollObj != null)
		{
			scrollObj.SetActive(friendItems.Count > 5);
		}

        base.UpdateData(friendItems, index);
	}
}
