/*
 * Lobby panel that lists the player's friends in a scrolling grid. ShowUI and Refresh both fetch
 * the list through GetFriendList, which copies the friends dictionary, sorts it and updates the
 * friend-count label as a side effect. Refresh only updates the grid's data in place when the
 * scroll view is already visible; otherwise it rebuilds the grid the same way ShowUI does.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendViewUI : LobbyUI 
{
	public GameObject scrollView;
	public FriendGrid friendGrid;
    public UILabel friendCountText;

    public override void ShowUI(params object[] datas)
    {
        gameObject.SetActive(true);

		scrollView.SetActive(true);
		friendGrid.UpdateList(GetFriendList(), 0, false);
    }

    public override void HideUI()
    {
        gameObject.SetActive(false);
    }

    public override void Refresh()
    {
		if(scrollView.activeSelf) {
			// Passes -1 here, where ShowUI and the else branch pass 0 to UpdateList.
			friendGrid.UpdateData(GetFriendList(), -1);
		} else {
			scrollView.SetActive(true);
			friendGrid.UpdateList(GetFriendList(), 0, false);
		}
    }

	public virtual List<User.FriendInfo> GetFriendList()
	{
		List<User.FriendInfo> sortedList = new List<User.FriendInfo>(User.myInfo.friends.Values);

		if(sortedList!=null)
		{
			// Ascending order: older lastUpdated first, ties broken by lower level, e.g. (5, level
			// 3) and (5, level 1) sort as level 1 then level 3.
			sortedList.Sort( 
				(x,y) => 
				{
					if (x.lastUpdated < y.lastUpdated) return -1;
					if (x.lastUpdated > y.lastUpdated) return 1;
					if (x.level < y.level) return -1;
					if (x.level > y.level) return 1;
					return 0;
				} 
            ); 
		}

        // Wraps the count in an NGUI colour tag.
        friendCountText.text = string.Format(LangPack.Get("FriendCount"), string.Format("[00fd11]{0}[-]", sortedList.Count));

		return sortedList;
	}
}
