using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 월드맵 씬 (로비에 추가 로드된다)
public class WorldMapScript : MonoBehaviour
{
	private static WorldMapScript s_instance = null;
	public static WorldMapScript Instance
	{
		get { return s_instance; }
	}

	public Camera mapCamera;

	// 흐르는 구름 (WorldMap/map_cloud_{1..cloudTypeCount})
	public int cloudTypeCount = 3;
	public float mapSize = 30f;

	private List<CloudObject> m_clouds = new List<CloudObject>();
	private Dictionary<int, WorldMapFriendsTable> m_friendTables = new Dictionary<int, WorldMapFriendsTable>();

	void Awake()
	{
		s_instance = this;
	}

	void OnDestroy()
	{
		if(s_instance == this)
		{
			s_instance = null;
		}
	}

	// 씬 로드 직후: 스테이지 오브젝트를 현재 상태로 갱신하고, 친구와 구름을 배치한다
	public IEnumerator init()
	{
		gameObject.SetActive(true);
		RefreshStageObjects(transform);
		SetFriendTables();
		CreateClouds();
		yield return null;
	}

	// 새로 클리어한 스테이지가 있으면 그곳으로 이동하는 연출
	public void CheckMoveClearStage()
	{
		StageObject target = FindStage(User.myInfo.stage.currentWorldStageId);

		if(MainUI.userClearStage < User.myInfo.stage.clearStageId)
		{
			StageObject opened = FindStage(User.myInfo.stage.currentStageId);
			MainUI.userClearStage = User.myInfo.stage.clearStageId;
			if(opened != null)
			{
				opened.Open();
				target = opened;
			}
		}

		if(target != null)
		{
			Vector3 position = mapCamera.transform.position;
			mapCamera.transform.position = new Vector3(target.transform.position.x, position.y, position.z);
		}
	}

	public void HideUI()
	{
		gameObject.SetActive(false);
	}

	public StageObject FindStage(int stageId)
	{
		foreach(StageObject stageObject in GetComponentsInChildren<StageObject>(true))
		{
			if(stageObject.stageId == stageId)
			{
				return stageObject;
			}
		}
		return null;
	}

	private static void RefreshStageObjects(Transform parent)
	{
		foreach(Transform child in parent)
		{
			StageObjectBase stageObject = child.GetComponent<StageObjectBase>();
			if(stageObject != null)
			{
				stageObject.Refresh();
			}
			WorldMapMapIcon mapIcon = child.GetComponent<WorldMapMapIcon>();
			if(mapIcon != null)
			{
				mapIcon.Refresh();
			}
			RefreshStageObjects(child);
		}
	}

	// 친구를 지금 도전 중인 스테이지에 늘어놓는다 (스테이지별로 표 하나)
	private void SetFriendTables()
	{
		foreach(User.FriendInfo friend in User.myInfo.friends.Values)
		{
			int stageId = friend.stage.currentStageId;
			StageObject stageObject = FindStage(stageId);
			if(stageObject == null)
			{
				continue;
			}

			WorldMapFriendsTable table;
			if(!m_friendTables.TryGetValue(stageId, out table))
			{
				table = WorldMapFriendsTable.CreateFriendTable(stageId);
				if(table == null)
				{
					continue;
				}
				table.transform.parent = stageObject.transform;
				table.transform.localPosition = Vector3.zero;
				m_friendTables.Add(stageId, table);
			}
			table.AddFriend(friend);
		}

		foreach(WorldMapFriendsTable table in m_friendTables.Values)
		{
			table.SetAlign();
		}
	}

	private void CreateClouds()
	{
		for(int i = 0; i < cloudTypeCount; i++)
		{
			CloudObject cloud = CloudObject.CreateWorldMapCloudObject(i + 1);
			if(cloud == null)
			{
				continue;
			}
			cloud.transform.parent = transform;
			cloud.transform.localPosition = new Vector3(mapSize * i / cloudTypeCount, 0f, 0f);
			cloud.StartMove(mapSize, 0.2f * (i + 1));
			m_clouds.Add(cloud);
		}
	}
}
