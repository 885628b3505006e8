/*
 * Builds a world-map friends table for one stage: CreateFriendTable instantiates the prefab and
 * stores the stage id, callers then add friends, and SetAlign sorts them and fills the photo
 * slots. Touching the table plays a button sound and opens a popup with the whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WorldMapFriendsTable : MonoBehaviour
{
	public int currentStageId{ get; private set; }
	public FBPhoto[] fbPhotos;
	public AlignTools friendItems;

	private List<User.FriendInfo> m_friendList = new List<User.FriendInfo>();

	public static WorldMapFriendsTable CreateFriendTable(int stageId)
	{
		GameObject assets = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.None, "WorldMap/FriendsTable");
		WorldMapFriendsTable table = null;
		if( assets )
		{
			var obj = (GameObject)UnityEngine.Object.Instantiate(assets);
			table = obj.GetComponent<WorldMapFriendsTable>();
			table.currentStageId = stageId;
		}
		return table;
	}

	public void AddFriend(User.FriendInfo friend)
	{
		m_friendList.Add(friend);
	}

	public void SetAlign()
	{
		// Sorts by ascending level; equal levels compare as 0, so List.Sort does not keep their
		// relative order.
		m_friendList.Sort(delegate(User.FriendInfo x, User.FriendInfo y) {
			int result = 0;
			if(x.level < y.level)
				result = -1;
			else if(x.level > y.level)
				result = 1;

			return result;
		});

		// Each photo is paired with the align item at the same index, so AlignItems needs at least
		// fbPhotos.Length entries; friends beyond that count get no slot but still reach the
		// popup.
		for(int i = 0; i < fbPhotos.Length; i ++)
		{
			if(i < m_friendList.Count)
			{
				friendItems.AlignItems[i].gameObject.SetActive(true);
				fbPhotos[i].SetUserInfo(m_friendList[i]);
			}
			else
			{
				friendItems.AlignItems[i].gameObject.SetActive(false);
				
			}
		}	
		friendItems.SetAllign();
	}


	public void TouchEnd() {
		SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString(), false);
		EarthKeeperPopupUI.ShowFriendListPopup(LobbyUIManager.Instance.uiCamera.transform,m_friendList);

	}
}
