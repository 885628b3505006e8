/*
 * Lobby panel that lists pending friend requests and a search grid of other users. ShowUI fetches
 * random users first and fills both grids only once that request calls back. Refresh rebuilds the
 * grids in full if the scroll view was hidden, and otherwise only updates their data. Search state
 * is read from the input label text: when it shows the placeholder or is empty, the grid lists
 * random users who are not yet friends; otherwise it lists the last search results.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendFindUI : LobbyUI
{
	public GameObject scrollView;
	public FriendGrid AcceptGrid;
	public FriendGrid SearchGrid;
	public UILabel acceptCountText;
	public UIInput searchText;
	public GameObject emptyLabel;
    public GameObject xBtn;
	
	public override void ShowUI(params object[] datas)
	{
		if(searchText != null)	searchText.characterLimit = 16;

		OtherUserManager.GetRandomUser(()=>{
			gameObject.SetActive(true);
			scrollView.SetActive(true);
	        searchText.defaultText = LangPack.Get("InputNickName");//"닉네임 입력";
	        searchText.label.text = LangPack.Get("InputNickName");//"닉네임 입력";
	        searchText.value = string.Empty;
			AcceptGrid.UpdateList(GetAcceptGrid(), 0, false);
			SearchGrid.UpdateList(GetSearchList(), 0, false);
        });
	}
	
	public override void HideUI()
	{
		gameObject.SetActive(false);
	}
	
	public override void Refresh()
	{
		if (scrollView.activeSelf)
		{
			AcceptGrid.UpdateData(GetAcceptGrid());
			SearchGrid.UpdateData(GetSearchList());
		}
		else
		{
			scrollView.SetActive(true);
			AcceptGrid.UpdateList(GetAcceptGrid(), 0, false);
			SearchGrid.UpdateList(GetSearchList(), 0, false);			
		}
	}
	
	public virtual List<User.FriendInfo> GetAcceptGrid()
	{
		var list = new List<User.FriendInfo>(User.myInfo.friendRequests.Values);
		
		if(list != null)
		{
			// Requests are ordered by lastUpdated ascending, with ties broken by level ascending.
			list.Sort ((User.FriendInfo x, User.FriendInfo y) => {
				if (x.lastUpdated < y.lastUpdated) {
					return -1;
				} else if (x.lastUpdated > y.lastUpdated) {
					return 1;
				} else {
					if(x.level < y.level) {
						return -1;
					} else if(x.level > y.level) {
						return 1;
					} else {
						return 0;
					}
				}
			});
		}
		
		// This also writes the request count into the header, so each call refreshes that label.
		acceptCountText.text = string.Format(LangPack.Get("AcceptListCount"), string.Format("[fbeb3b]{0}[-]",list.Count));
		
		return list;
	}

    public void OnClickXBtn()
    {
        searchText.defaultText = LangPack.Get("InputNickName");//"닉네임 입력";
        searchText.label.text = LangPack.Get("InputNickName");//"닉네임 입력";
        searchText.value = string.Empty;
        SearchGrid.UpdateData(GetSearchList());
    }
	
	public virtual List<User.FriendInfo> GetSearchList()
	{
		List<User.FriendInfo> list = null;
		
		// Comparing the label against the placeholder text treats a cleared field as no search;
		// the X button is shown only while search results are listed.
		if( searchText.label.text != LangPack.Get("InputNickName") && searchText.label.text != string.Empty )
		{
			list = new List<User.FriendInfo>(OtherUserManager.findUsers.Values);
            xBtn.SetActive(true);
        }
		else
		{
			list = new List<User.FriendInfo>();
			foreach(var info in OtherUserManager.randomUsers.Values)
			{
				if (!User.myInfo.friends.ContainsKey(info.id))
				{
					list.Add(info);
				}
			}

            xBtn.SetActive(false);
        }
		
		emptyLabel.SetActive( list.Count < 1 );
		
		return list;
	}
	
	public void SearchUser()
	{
		if (searchText.label.text != LangPack.Get("InputNickName") && searchText.label.text != string.Empty)
        {
            // Nicknames shorter than 2 or longer than 12 characters are rejected before any
            // request is sent, even though the input allows up to 16 characters.
            if( searchText.label.text.Length < 2 || searchText.label.text.Length > 12 )
            {
                InfoPopup.ShowWarningPopup( LangPack.Get("InvalidNickName"), true );	//"닉네임을 확인해 주세요!"
			}
			else
			{
				OtherUserManager.GetSearchUser(searchText.label.text, () =>
				{
					LobbyUIManager.Instance.Refresh();
				});
			}
		}
	}
}
